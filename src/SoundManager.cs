using UnityEngine;

/// <summary>
/// Plays the named sound clips and the background music.
/// </summary>
public class SoundManager : MonoBehaviour {
	public static SoundManager Instance;

	public AudioClip[] _sounds;
	public AudioSource _background;

	public SoundManager(){
		Instance= this;
	}

	// Played through NGUITools so that the sound switch governs it.
	public void PlaySound(string name){
		NGUITools.PlaySound(System.Array.Find(_sounds, s => s.name==name));
	}

	public void StopBackGround(){
		_background.Stop();
	}

	public void ResumeBackGround(){
		_background.Play();
	}
}
