/*
 * A map door that opens anywhere, from one required adjacent side, or not at all for the key
 * types. Failed attempts show a localized tip. Opening swaps the sprite and marks the door Opened.
 * When saving, it also plays a sound and records _index through DataControl.
 */
using UnityEngine;

public class MapDoorControl : MonoBehaviour {
	public UISprite _draw;
	public string _index;
	public Vector2 _pos= Vector2.zero; //门当前位置
	public DoorType _type= DoorType.OpenAnywhere;   //门打开类型

	private string _dirwrong_tip="看起来这扇门从背面反锁着";
	private string _needkey_tip="我没有对应的钥匙打开这扇门";

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// With bSave false only the sprite and type change; no sound plays and nothing is saved.
	/// </summary>
	public void SetOpen(bool bSave){
		_draw.spriteName="tile_door_open";
		_type=DoorType.Opened;
		if(bSave){
			SoundManager.Instance.PlaySound("opendoor");
			DataControl.Instance.SaveDoorState(_index);
		}
	}

	public void Open(){
		if(_type== DoorType.Opened){
			return;
		}
		switch(_type){
		case DoorType.OpenAnywhere:
			SetOpen(true);
			break;
		case DoorType.OpenFromDownward:
			// Example: a door at (5,7) that opens from below opens only when the player stands at
			// (5,6).
			if(MapControl.Instance.GetPlayerPos().x==_pos.x && MapControl.Instance.GetPlayerPos().y==_pos.y-1){
				SetOpen(true);
			}else{
				Utils.Instance.ShowTip(Localization.Get(_dirwrong_tip));
			}
			break;
		case DoorType.OpenFromUpward:
			if(MapControl.Instance.GetPlayerPos().x==_pos.x && MapControl.Instance.GetPlayerPos().y==_pos.y+1){
				SetOpen(true);
			}else{
				Utils.Instance.ShowTip(Localization.Get(_dirwrong_tip));
			}
			break;
		case DoorType.OpenFromLeft:
			if(MapControl.Instance.GetPlayerPos().x==_pos.x-1 && MapControl.Instance.GetPlayerPos().y==_pos.y){
				SetOpen(true);
			}else{
				Utils.Instance.ShowTip(Localization.Get(_dirwrong_tip));
			}
			break;
		case DoorType.OpenFromRight:
			if(MapControl.Instance.GetPlayerPos().x==_pos.x+1 && MapControl.Instance.GetPlayerPos().y==_pos.y){
				SetOpen(true);
			}else{
				Utils.Instance.ShowTip(Localization.Get(_dirwrong_tip));
			}
			break;
		// Key doors are never opened by this method; it only shows the needs-key tip for them.
		case DoorType.OpenWithKeyGold:
		case DoorType.OpenWithKeySilver:
		case DoorType.OpenWithKeyCopper:
			Utils.Instance.ShowTip(Localization.Get(_needkey_tip));
			break;
		}
	}
}
