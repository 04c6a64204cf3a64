using UnityEngine;

/// <summary>
/// Plays the attack sound as soon as the object starts.
/// </summary>
public class MapKillControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SoundManager.Instance.PlaySound("normal_attack");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
