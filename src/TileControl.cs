using UnityEngine;

/// <summary>
/// One map tile: its position in tiles and its type.
/// </summary>
public class TileControl : MonoBehaviour {
	public TileType _type;
	public Vector2 _pos;

	public void SetUp(Vector2 pos, TileType type){
		_pos= pos;
		_type= type;
	}
}
