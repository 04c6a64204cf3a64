// Stand-in for the iTween tween library. Time does not pass: MoveTo puts the object at its target
// at once.
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public enum EaseType {
		linear,
		easeInOutSine,
		easeOutSine
	}

	public static Hashtable Hash(params object[] args){
		Hashtable hash= new Hashtable();
		for(int i=0; i+1<args.Length; i+=2){
			hash[args[i]]= args[i+1];
		}
		return hash;
	}

	// Moves in local space; "x" and "y" are the targets, a missing one stays.
	public static void MoveTo(GameObject target, Hashtable args){
		Vector3 pos= target.transform.localPosition;
		if(args.ContainsKey("x")){
			pos.x= Convert.ToSingle(args["x"]);
		}
		if(args.ContainsKey("y")){
			pos.y= Convert.ToSingle(args["y"]);
		}
		target.transform.localPosition= pos;
	}
}
