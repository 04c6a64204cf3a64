/*
 * An item whose icon name is set to "exp_book" when it is constructed.
 */
using UnityEngine;

public class ExpBook : ItemBase {
	//绑定
	public int _count;
	
	public ExpBook():base(){
		_iconName = "exp_book";
	}
}
