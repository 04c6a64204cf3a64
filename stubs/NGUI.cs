// Stand-in for the NGUI UI kit: widgets hold their values, nothing is drawn. Time does not pass:
// a tween reaches its end state at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int width;
	public int height;
	public int depth;
	public Color color= new Color(1, 1, 1);
	public float alpha { get { return color.a; } set { color.a= value; } }
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

public class UI2DSprite : UIWidget {
	public Texture mainTexture;
}

public class UISprite : UIWidget {
	public UIAtlas atlas;
	public string spriteName;
}

public class UILabel : UIWidget {
	public string text= "";
	public int fontSize;
}

public class UIAtlas : MonoBehaviour {
}

public class UIInput : MonoBehaviour {
	public bool isSelected;
	public UILabel label;
	public string value { get { return label.text; } set { label.text= value; } }
}

public static class NGUITools {
	public static float soundVolume= 1;

	public static T AddMissingComponent<T>(GameObject go) where T : Component, new(){
		T c= go.GetComponent<T>();
		return c!=null ? c : go.AddComponent<T>();
	}

	// Plays at soundVolume, so nothing is heard at 0.
	public static void PlaySound(AudioClip clip){
		if(clip!=null && soundVolume>0){
			Console.WriteLine("sound: "+clip.name);
		}
	}
}

public class TweenAlpha : MonoBehaviour {
	public static void Begin(GameObject go, float duration, float alpha){
		UIWidget w= go.GetComponent<UIWidget>();
		if(w!=null){
			w.alpha= alpha;
		}
	}
}

// Reads Resources/Localization.txt: a header row "KEY,<language>,..." then one row a key.
public static class Localization {
	public static string language= "English";
	private static Dictionary<string, string[]> _rows;

	public static string Get(string key){
		if(_rows==null){
			_rows= new Dictionary<string, string[]>();
			foreach(string line in Resources.Load<TextAsset>("Localization").text.Split('\n')){
				string[] cells= line.TrimEnd('\r').Split(',');
				_rows[cells[0]]= cells;
			}
		}
		int column= Array.IndexOf(_rows["KEY"], language);
		return _rows.TryGetValue(key, out string[] row) && column>0 && column<row.Length ? row[column] : key;
	}
}
