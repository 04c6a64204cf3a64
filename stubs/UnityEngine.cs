// Stand-in for the UnityEngine engine: only the members the game's scripts and the example host
// call. Time does not pass: a delayed Destroy takes effect at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using StbImageSharp;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool _destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b){
			if(a is null || a._destroyed){
				return b is null || b._destroyed;
			}
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b){ return !(a==b); }

		public static void Destroy(Object obj, float t= 0){
			DestroyImmediate(obj);
		}

		public static void DestroyImmediate(Object obj){
			if(obj is GameObject go){
				foreach(Transform child in go.transform._children.ToArray()){
					DestroyImmediate(child.gameObject);
				}
				go.transform.parent= null;
				go._components.ForEach(c => c._destroyed= true);
				GameObject._all.Remove(go);
			}else if(obj is Component c){
				c.gameObject._components.Remove(c);
			}
			obj._destroyed= true;
		}

		// Copies the object, its components and children; references are not remapped.
		public static T Instantiate<T>(T original) where T : Object{
			GameObject src= original as GameObject;
			GameObject copy= new GameObject(src.name+"(Clone)");
			copy._active= src._active;
			copy._components.Clear();
			foreach(Component c in src._components){
				Component k= (Component)c.MemberwiseClone();
				k.gameObject= copy;
				copy._components.Add(k);
				if(c==src.transform){
					Transform t= (Transform)k;
					t._children= new List<Transform>();
					t._parent= null;
					copy.transform= t;
				}
			}
			foreach(Transform child in src.transform._children){
				Instantiate(child.gameObject).transform.parent= copy.transform;
			}
			return copy as T;
		}

		// Like the engine, finds only objects active in the hierarchy.
		public static Object[] FindObjectsOfType(Type type){
			return GameObject._all.Where(g => g.activeInHierarchy && type.IsInstanceOfType(g)).ToArray<Object>();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> _all= new List<GameObject>();
		internal List<Component> _components= new List<Component>();
		internal bool _active= true;
		public Transform transform;

		public GameObject(string name= "GameObject"){
			this.name= name;
			transform= AddComponent<Transform>();
			_all.Add(this);
		}

		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (transform.parent==null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value){ _active= value; }

		public T GetComponent<T>(){
			return _components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Includes components on inactive children, unlike Unity, whose default skips inactive
		/// objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>(){
			return _components.OfType<T>().Concat(transform._children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public T AddComponent<T>() where T : Component, new(){
			T c= new T();
			c.gameObject= this;
			_components.Add(c);
			return c;
		}

		// For the host: calls the method on every component that has it, as the engine's buttons
		// do; a GameObject value is handed on as the component the method takes, a string is
		// converted to its type, and a coroutine is run.
		public void SendMessage(string methodName, object value= null){
			foreach(Component c in _components.ToArray()){
				MethodInfo m= c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				// A component without the method is passed over silently; Unity's default
				// RequireReceiver option logs an error when no component has it.
				if(m==null){
					continue;
				}
				object[] args= null;
				if(m.GetParameters().Length>0){
					Type p= m.GetParameters()[0].ParameterType;
					args= new object[]{ value is GameObject g ? g._components.Find(p.IsInstanceOfType) : Convert.ChangeType(value, p) };
				}
				if(m.Invoke(c, args) is IEnumerator e){
					((MonoBehaviour)c).StartCoroutine(e);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(){ return gameObject.GetComponentsInChildren<T>(); }
	}

	public class MonoBehaviour : Component {
		// Runs the enumerator, and every one it yields, to the end at once.
		public object StartCoroutine(IEnumerator routine){
			while(routine.MoveNext()){
				if(routine.Current is IEnumerator inner){
					StartCoroutine(inner);
				}
			}
			return null;
		}
	}

	public class Transform : Component {
		internal Transform _parent;
		internal List<Transform> _children= new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale= Vector3.one;

		public Transform parent {
			get { return _parent; }
			// localPosition is left unchanged here, unlike Unity, which keeps the world position
			// and recomputes the local one.
			set {
				if(_parent!=null){
					_parent._children.Remove(this);
				}
				_parent= value;
				if(value!=null){
					value._children.Add(this);
				}
			}
		}
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index){ return _children[index]; }
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public struct Vector2 {
		public float x, y;
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public Vector2(float x, float y){ this.x= x; this.y= y; }
		public float magnitude { get { return (float)Math.Sqrt(x*x+y*y); } }
		public static Vector2 operator -(Vector2 a, Vector2 b){ return new Vector2(a.x-b.x, a.y-b.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public Vector3(float x, float y, float z){ this.x= x; this.y= y; this.z= z; }
	}

	public struct Color {
		public float r, g, b, a;
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public Color(float r, float g, float b, float a= 1){ this.r= r; this.g= g; this.b= b; this.a= a; }
		public static bool operator ==(Color x, Color y){ return x.r==y.r && x.g==y.g && x.b==y.b && x.a==y.a; }
		public static bool operator !=(Color x, Color y){ return !(x==y); }
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		private Color[] _pixels;

		public Texture2D(int width, int height){
			this.width= width;
			this.height= height;
			_pixels= new Color[width*height];
		}
		/// <summary>
		/// An out-of-range coordinate throws here; Unity clamps or wraps it.
		/// </summary>
		public Color GetPixel(int x, int y){ return _pixels[y*width+x]; }
		public void SetPixel(int x, int y, Color color){ _pixels[y*width+x]= color; }

		// Decodes a PNG; y = 0 is the bottom row, as in the engine.
		public bool LoadImage(byte[] data){
			ImageResult img= ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
			width= img.Width;
			height= img.Height;
			_pixels= new Color[width*height];
			for(int y=0; y<height; y++){
				for(int x=0; x<width; x++){
					int i= ((height-1-y)*width+x)*4;
					SetPixel(x, y, new Color(img.Data[i]/255f, img.Data[i+1]/255f, img.Data[i+2]/255f, img.Data[i+3]/255f));
				}
			}
			// Always true here; Unity returns false for data it cannot decode.
			return true;
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		// Reads Resources/<path>.* beside the program; null when absent.
		public static T Load<T>(string path) where T : Object {
			string dir= Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file= Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path)+".*").FirstOrDefault() : null;
			if(file==null){
				return null;
			}
			Object asset;
			if(typeof(T)==typeof(TextAsset)){
				asset= new TextAsset{ text= File.ReadAllText(file) };
			}else{
				Texture2D tex= new Texture2D(0, 0);
				tex.LoadImage(File.ReadAllBytes(file));
				asset= tex;
			}
			asset.name= Path.GetFileNameWithoutExtension(file);
			return (T)asset;
		}
	}

	public static class Random {
		private static readonly System.Random _random= new System.Random();
		public static int Range(int min, int max){ return _random.Next(min, max); }
		public static float Range(float min, float max){ return min+(float)_random.NextDouble()*(max-min); }
	}

	public static class Screen {
		public static int width= 1080;
		public static int height= 1920;
		public static void SetResolution(int w, int h, bool fullscreen){
			width= w;
			height= h;
		}
	}

	public static class Application {
		public static string loadedLevelName= "";
		/// <summary>
		/// Only records and prints the name; no scene is loaded, unlike Unity.
		/// </summary>
		public static void LoadLevel(string name){
			loadedLevelName= name;
			Console.WriteLine("load level: "+name);
		}
		public static void OpenURL(string url){ Console.WriteLine("open url: "+url); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		private static Dictionary<string, object> _prefs= new Dictionary<string, object>();
		public static bool HasKey(string key){ return _prefs.ContainsKey(key); }
		/// <summary>
		/// A key stored as a string makes this cast throw, while Unity returns the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue= 0){ return HasKey(key) ? (int)_prefs[key] : defaultValue; }
		public static void SetInt(string key, int value){ _prefs[key]= value; }
		public static string GetString(string key, string defaultValue= ""){ return HasKey(key) ? (string)_prefs[key] : defaultValue; }
		public static void SetString(string key, string value){ _prefs[key]= value; }
		public static void DeleteAll(){ _prefs.Clear(); }
	}

	public class ContextMenuAttribute : Attribute {
		public ContextMenuAttribute(string itemName){ }
	}

	public class AudioClip : Object {
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream){
			return new AudioClip{ name= name };
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;
		public void Play(){ isPlaying= true; }
		public void Stop(){ isPlaying= false; }
	}

	// Fetches the address over HTTP when made.
	public class WWW {
		public string text;
		public string error;

		public WWW(string url){
			try{
				using(HttpClient client= new HttpClient()){
					HttpResponseMessage response= client.GetAsync(url).Result;
					text= response.Content.ReadAsStringAsync().Result;
					if(!response.IsSuccessStatusCode){
						error= (int)response.StatusCode+" "+response.ReasonPhrase;
					}
				}
			}catch(Exception e){
				error= e.Message;
			}
		}
	}
}
