/*
 * An item whose icon name is set to "bread" when it is constructed.
 */
using UnityEngine;

public class Bread : ItemBase {
	//绑定
	public int _count;

	public Bread():base(){
		_iconName = "bread";
	}
}
