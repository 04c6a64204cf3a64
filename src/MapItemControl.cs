using UnityEngine;

/// <summary>
/// Data holder for a triggerable map item; nothing here reads the fields.
/// </summary>
public class MapItemControl : MonoBehaviour {

	public Vector2 _pos= Vector2.zero;//宝箱位置
	public string _invoke_func=string.Empty; //触发后调用函数
	public bool _use_onetime =true; //是否只能使用一次

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
