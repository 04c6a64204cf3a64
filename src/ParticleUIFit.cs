using UnityEngine;

/// <summary>
/// Shifts the effect sideways for screens wider than 9:16 (0.5625).
/// </summary>
public class ParticleUIFit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float width= (float)Screen.width/(float)Screen.height-0.5625f;
		// e.g. a 1080x1920 screen gives 0, while 3:4 gives (0.75-0.5625)*580 = 108.75.
		width = (width)*580;
		transform.localPosition= new Vector3(transform.localPosition.x+width, transform.localPosition.y, transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
