/*
 * A map chest whose lid animates open. Open ignores calls once the chest is opened, while SetState
 * can set the opened flag either way.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapDreamChestControl : MonoBehaviour {
	public bool _is_opened = false;
	public Transform _chest_top;
	public List<Equipment> _award_equips;
	public GuardianSpirit _guard;
	public float _gold;
	public int _diamond;
	public int _expBook;

	//map数据
	public Vector2 _pos= Vector2.zero;	 //宝箱当前位置


	// Use this for initialization
	void Start () {
		// Converts local position to a grid cell of 100 units with a 10-unit margin, e.g. x 490
		// gives 500/100 = 5.
		_pos= new Vector2((int)(transform.localPosition.x+10)/100, ((int)transform.localPosition.y+10)/100);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetState(bool bOpened){
		if(bOpened){
			_is_opened=true;
			// Lifts the lid to local y 25 in 0.3 s, then after a 0.4 s delay slides it to x 30
			// over 0.5 s.
			iTween.MoveTo(_chest_top.gameObject, iTween.Hash("y", 25, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(_chest_top.gameObject, iTween.Hash("x", 30, "islocal", true, "time", 0.5f, "delay", 0.4f, "easetype", iTween.EaseType.easeInOutSine));
		}else{
			_is_opened=false;
		}
	}

	public void Open(){
		if(_is_opened){
			return;
		}
		
		SetState(true);
	}
}
