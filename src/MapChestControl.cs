using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A chest, or an altar, with the items and prices it offers; it opens once.
/// </summary>
public class MapChestControl : MonoBehaviour {
	public bool _is_opened= false;
	public List<int> _random_prices= new List<int>();
	public List<ItemBase> _random_items= new List<ItemBase>();

	public void Open(){
		_is_opened= true;
	}
}
