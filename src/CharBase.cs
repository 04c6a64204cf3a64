using UnityEngine;

/// <summary>
/// A character; _name is a localization key.
/// </summary>
public class CharBase : MonoBehaviour {
	public string _name;

	public string GetName(){
		return Localization.Get(_name);
	}
}
