using UnityEngine;
using System.Collections;

/// <summary>
/// Tips, prefab copies and the gift code check.
/// </summary>
public class Utils : MonoBehaviour {
	public static Utils Instance;

	public UILabel _tip;
	public string _giftcard_url; //兑换码服务器地址

	public Utils(){
		Instance= this;
	}

	public void ShowTip(string text){
		_tip.text= text;
		_tip.gameObject.SetActive(true);
	}

	public GameObject QuickInstantiate(GameObject prefab, Transform parent){
		GameObject obj= Instantiate(prefab);
		obj.transform.parent= parent;
		obj.transform.localPosition= Vector3.zero;
		obj.transform.localScale= Vector3.one;
		return obj;
	}

	public static void ClearChildrenInEditor(Transform parent){
		while(parent.childCount>0){
			DestroyImmediate(parent.GetChild(0).gameObject);
		}
	}

	// The server answers the diamond count of a good code; any error leaves _success false.
	public IEnumerator CheckGiftCardCode(string code, GiftCardResult result){
		WWW www= new WWW(_giftcard_url+code);
		yield return www;
		int count;
		if(string.IsNullOrEmpty(www.error) && int.TryParse(www.text, out count)){
			result._success= true;
			result._diamond_count= count;
		}
	}
}
