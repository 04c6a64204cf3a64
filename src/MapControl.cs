using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The map's player: where it stands, the hufu it holds and its current pet's skills.
/// </summary>
public class MapControl : MonoBehaviour {
	public static MapControl Instance;

	public GameObject _player;
	public List<HuFu> _hufus= new List<HuFu>();
	public List<PetSkill> _pet_skills= new List<PetSkill>(); //当前宠物技能

	public MapControl(){
		Instance= this;
	}

	public Vector2 GetPlayerPos(){
		Vector3 pos= _player.transform.localPosition;
		return new Vector2((int)(pos.x+10)/100, (int)(pos.y+10)/100);
	}

	public bool HasHufu(HuFu.HuFuType type){
		return _hufus.Exists(h => h._type==type);
	}

	public int GetPetSkillCurrentValue(PetSkill.SkillType type){
		PetSkill skill= _pet_skills.Find(s => s._type==type);
		return skill==null ? 0 : skill._current_value;
	}
}
