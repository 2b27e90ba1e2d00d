using UnityEngine;

/// <summary>
/// The music's volume. The settings' mute is AudioListener.volume, apart from this.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioSource _music;

	private static SoundManager _instance;
	public static SoundManager Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<SoundManager> ();

			return _instance;
		}
	}

	void Awake(){
		_instance = this;
	}

	public void SetVolume(float volume){
		_music.volume = volume;
	}
}
