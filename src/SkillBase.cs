using UnityEngine;

/// <summary>
/// A skill; _name is a localization key.
/// </summary>
public class SkillBase : MonoBehaviour {
	public string _name;

	public string GetName(){
		return Localization.Get(_name);
	}
}
