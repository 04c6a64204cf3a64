/*
 * A lazily created single instance keeps a list of map objects; ClearBuffer destroys each of them,
 * then empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Maps kept built between visits.
/// </summary>
public class MapBufferManager {
	private static MapBufferManager _instance;

	public List<GameObject> _maps= new List<GameObject>();

	public static MapBufferManager GetInstance(){
		if(_instance==null){
			_instance= new MapBufferManager();
		}
		return _instance;
	}

	public void ClearBuffer(){
		foreach(GameObject map in _maps){
			Object.Destroy(map);
		}
		_maps.Clear();
	}
}
