using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The game keeps static singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the example's scene anew, with fresh saved data, and catches what the game prints.
public static class Game {
	public static StringWriter Output;

	public static void Build(params string[] args){
		foreach(GameObject go in Object.FindObjectsOfType(typeof(GameObject))){
			if(go.transform.parent==null){
				Object.DestroyImmediate(go);
			}
		}
		PlayerPrefs.DeleteAll();
		NGUITools.soundVolume= 1;
		Localization.language= "English";
		Output= new StringWriter();
		Console.SetOut(Output);
		Scene.Build(args);
	}

	public static T Get<T>(string name){
		return Scene.Find(name).GetComponent<T>();
	}

	public static void Send(string name, string method, object value= null){
		Scene.Find(name).SendMessage(method, value);
	}
}
