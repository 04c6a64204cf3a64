/*
 * An NPC on the map that hides itself in several cases. Two trigger functions hide it at Start,
 * and so does a random roll that misses its appearance chance. A hero unlock or game progress
 * outside its range also hides it. RefreshState re-checks only the hero and progress rules, and it
 * activates the object first.
 */
using UnityEngine;

public class MapNPCControl : MonoBehaviour {
    public GameProgress _progress_min;
    public int _disable_when_hero_unlock = -1;
	public GameProgress _progress_max= GameProgress.GuideOver;

	public Vector2 _pos= Vector2.zero;//NPC位置
	public string _invoke_func= string.Empty; //触发后调用函数
	public float _appare_percent = 1.0f; //出现的概率
	public bool _block = true;


	// Use this for initialization
	void Start () {
		if (_invoke_func == "MeetRecoverLight" || _invoke_func == "OpenShop")
		{
			gameObject.SetActive(false);
			return;
		}
		if (_appare_percent < 1.0f)
		{
			// Example: with _appare_percent 0.3, a roll of 0.5 hides the NPC; at 1 or more no roll
			// is made.
			if (Random.Range(0.0f, 1.0f) > _appare_percent)
			{
				gameObject.SetActive(false);
				return;
			}
		}
		RefreshState();
		
		for(int i= 0; i<transform.childCount; i++){
			if(transform.GetChild(i).gameObject.name=="Name"){
				UILabel label= transform.GetChild(i).gameObject.GetComponent<UILabel>();
				if(label!=null){
					label.depth=29;
				}
			}
		}
	}

	public void RefreshState()
	{
        gameObject.SetActive(true);
        // A value of -1 skips the hero check; otherwise the NPC hides once the hero at that index
        // is unlocked.
        if (_disable_when_hero_unlock != -1 && DataControl.Instance._heros[_disable_when_hero_unlock]._state._unlocked == true)
        {
            gameObject.SetActive(false);
        }
		// The progress range includes both _progress_min and _progress_max.
		if(DataControl.Instance._game_progress<_progress_min ||  DataControl.Instance._game_progress>_progress_max){
			gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
