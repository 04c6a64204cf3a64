using UnityEngine;

/// <summary>
/// The battle screen; _battle_all is active while a battle shows.
/// </summary>
public class BattleControl : MonoBehaviour {
	public static BattleControl Instance;

	public GameObject _battle_all;

	public BattleControl(){
		Instance= this;
	}
}
