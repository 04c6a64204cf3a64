using UnityEngine;

/// <summary>
/// The map's move buttons.
/// </summary>
public class TouchControl : MonoBehaviour {
	public static TouchControl Instance;

	public GameObject _map_move_btns;

	public TouchControl(){
		Instance= this;
	}

	public void ShowMapMoveBtns(bool show){
		_map_move_btns.SetActive(show);
	}
}
