/*
 * A singleton dialog for an altar chest. Show fills three item slots with the chest's random items
 * and prices, lowered by the pet's KanJia skill value as a percentage. While the dialog is open
 * the map move buttons are hidden; closing it restores them. Using it opens the stored chest.
 */
using UnityEngine;

public class OpenJiTanControl : MonoBehaviour {
	public static OpenJiTanControl Instance;

	public GameObject _open_jitan_dlg;
	public JiTanItemControl[] _items;

	
	private bool _inited=false;
	private MapChestControl _jitan;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Sets the static Instance when Unity constructs the component, so the last one constructed is
	/// kept.
	/// </summary>
	public OpenJiTanControl(){
		Instance= this;
	}

	public bool IsShowing(){
		return _open_jitan_dlg.activeInHierarchy;
	}

	public void Show(MapChestControl jitan){
		if(jitan._is_opened){
			return;
		}
		
		TouchControl.Instance.ShowMapMoveBtns(false);
		

		_jitan= jitan;
		for(int i=0; i<3; i++){
			float finalPrice= jitan._random_prices[i];
			// Example: price 200 with a skill value of 25 becomes 200 * 75 / 100 = 150, truncated
			// to an int.
			if(MapControl.Instance.GetPetSkillCurrentValue(PetSkill.SkillType.KanJia) > 0){
				finalPrice = finalPrice * (100.0f-MapControl.Instance.GetPetSkillCurrentValue(PetSkill.SkillType.KanJia))/100.0f;
			}
			_items[i].Setup(_jitan._random_items[i], (int)finalPrice);
		}

		_open_jitan_dlg.SetActive(true);
	}

	public void OnClickClose(){
		_open_jitan_dlg.SetActive(false);
		TouchControl.Instance.ShowMapMoveBtns(true);
	}

	public void UseJiTan(){
		// Uses the chest stored by Show, so Show must have run first.
		_jitan.Open();
		OnClickClose();
	}

}
