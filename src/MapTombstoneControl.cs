using UnityEngine;

public class MapTombstoneControl : MonoBehaviour {
	public Tombstone _tombstone;
	
	// Use this for initialization
	void Start () {
	
	}
	
}
