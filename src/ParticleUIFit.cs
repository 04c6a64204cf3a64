using UnityEngine;

/// <summary>
/// Shifts the effect sideways for screens wider than 9:16 (0.5625).
/// </summary>
public class ParticleUIFit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float offset= (float)Screen.width/Screen.height-0.5625f;
		// e.g. a 1080x1920 screen gives 0, while 3:4 gives (0.75-0.5625)*580 = 108.75.
		offset = offset*580;
		transform.localPosition= new Vector3(transform.localPosition.x+offset, transform.localPosition.y, transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
