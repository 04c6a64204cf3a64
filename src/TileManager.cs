using UnityEngine;

/// <summary>
/// Prefabs shared by the map's tiles and enemies.
/// </summary>
public class TileManager : MonoBehaviour {
	public static TileManager Instance;

	public GameObject _shader_yellow_obj;
	public GameObject _shader_purple_obj;
	public GameObject _enemy_keyshow;

	public TileManager(){
		Instance= this;
	}
}
