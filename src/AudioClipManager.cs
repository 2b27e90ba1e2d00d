using UnityEngine;

public enum MenuSounds { BG }

/// <summary>
/// Plays the menu sounds on its AudioSource. MenuClips holds one clip per MenuSounds value.
/// </summary>
public class AudioClipManager : MonoBehaviour {

	public AudioSource _source;
	public AudioClip[] MenuClips;

	private static AudioClipManager _instance;
	public static AudioClipManager Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<AudioClipManager> ();

			return _instance;
		}
	}

	void Awake(){
		_instance = this;
	}

	public void Play(MenuSounds sound){
		_source.clip = MenuClips [(int)sound];
		_source.Play ();
	}
}
