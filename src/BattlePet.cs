/*
 * Shows a pet icon that fades out, drifts upward unless disabled, and shows a message only when
 * one is given. It then destroys itself after _show_duration seconds. Setup has to run before
 * Start, because Start reads _moveUp only once.
 */
using UnityEngine;

public class BattlePet : MonoBehaviour {
	public UITexture _pet_tex;
	public GameObject _pet_label;
	
	public float _show_duration = 4.0f; 
	
	private bool _moveUp = true;

	// Use this for initialization
	void Start () {
		UITexture[] textures = GetComponentsInChildren<UITexture>();
		foreach( var tex in textures)
		{
			// Every UITexture in the hierarchy fades to alpha 0 over the same time as the
			// movement.
			TweenAlpha.Begin( tex.gameObject, _show_duration, 0.0f);
		}
		if(_moveUp)
		{
			iTween.MoveTo(gameObject, iTween.Hash("y", transform.localPosition.y+200, "islocal", true, "time", _show_duration));
		}
		// The destroy delay matches the fade and move time, so the object is removed as the
		// animation ends.
		Destroy (gameObject, _show_duration);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Setup(string pet_iconname, bool moveUp, string message)
	{
		_moveUp = moveUp;
		_pet_tex.mainTexture = Resources.Load<Texture2D>("Pet/" + pet_iconname);
		if(message != null && message.Length > 0)
		{
			_pet_label.SetActive(true);
			_pet_label.GetComponent<UILabel>().text = message;
		}
		else
			_pet_label.SetActive(false);
	}
}
