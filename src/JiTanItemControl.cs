using UnityEngine;

/// <summary>
/// One item slot of the altar dialog.
/// </summary>
public class JiTanItemControl : MonoBehaviour {
	public UISprite _icon;
	public UILabel _price;

	public void Setup(ItemBase item, int price){
		_icon.spriteName= item._iconName;
		_price.text= price.ToString();
	}
}
