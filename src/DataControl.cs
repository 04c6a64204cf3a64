/*
 * Wraps PlayerPrefs keys in typed getters and setters, storing booleans as 1 or 0. The constructor
 * publishes the newest instance through Instance, while heroes and progress are plain fields other
 * code fills.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's data: heroes, story progress, and the settings, door states and diamonds saved in
/// PlayerPrefs.
/// </summary>
public class DataControl : MonoBehaviour {
	public class HeroState {
		public bool _unlocked;
	}

	public class Hero {
		public HeroState _state= new HeroState();
	}

	public static DataControl Instance;

	public List<Hero> _heros= new List<Hero>();
	public GameProgress _game_progress;

	public DataControl(){
		Instance= this;
	}

	public void SaveDoorState(string index){
		PlayerPrefs.SetInt("door_"+index, 1);
	}

	public bool IsSoundOn(){
		return PlayerPrefs.GetInt("sound_on", 1)==1;
	}

	public void SetSoundOn(bool on){
		PlayerPrefs.SetInt("sound_on", on?1:0);
	}

	public bool IsMusicOn(){
		return PlayerPrefs.GetInt("music_on", 1)==1;
	}

	public void SetMusicOn(bool on){
		PlayerPrefs.SetInt("music_on", on?1:0);
	}

	public bool IsNeverShowFreeDiamondSetting(){
		return PlayerPrefs.GetInt("never_show_free_diamond", 0)==1;
	}

	public void SetNeverShowFreeDiamond(bool never){
		PlayerPrefs.SetInt("never_show_free_diamond", never?1:0);
	}

	public bool HasControlSetting(){
		return PlayerPrefs.HasKey("control_setting");
	}

	public int GetControlSetting(){
		// Falls back to 3 when unset; HasControlSetting tells that case apart from a stored 3.
		return PlayerPrefs.GetInt("control_setting", 3);
	}

	public void SetControlSetting(int setting){
		PlayerPrefs.SetInt("control_setting", setting);
	}

	public void AddDiamond(int count){
		// An unset balance counts as 0, so the first AddDiamond(20) stores 20.
		PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond")+count);
	}
}
