using UnityEngine;

/// <summary>
/// Marks an altar as used; nothing here checks the flag.
/// </summary>
public class MapJiTanControl : MonoBehaviour {
	public bool _used;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Used(){
		_used=true;
	}
}
