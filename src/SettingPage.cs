/*
 * Keeps a mute flag in PlayerPrefs under StoreManager.isMute as "true" or "false", mirrors it in
 * the static IsMute, and applies it through AudioListener.volume 0 or 1. Awake loads the flag and
 * then closes the page, which reopens the menu page.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPage : MonoBehaviour {

	public MenuPage _menupage;
	public static bool IsMute=false;
	public Text Soundtext;


	private static SettingPage _instance;
	public static SettingPage Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<SettingPage> ();

			return _instance;
		}
	}
	void Awake(){
		_instance = this;
		Init ();
		close ();
	}

	public void open(){
		this.gameObject.SetActive (true);
	}
	public void close(){
		this.gameObject.SetActive (false);
		_menupage.Open ();

	}



	/// <summary>
	/// A missing key is seeded as "false". Any other stored value leaves the volume and label
	/// untouched. The label names the action the button will take, so it reads "Sound off" while
	/// sound is on.
	/// </summary>
	void Init(){
		if (!PlayerPrefs.HasKey (StoreManager.isMute)) {
			PlayerPrefs.SetString (StoreManager.isMute, "false");
			IsMute = false;
		}
		if (PlayerPrefs.GetString (StoreManager.isMute) == "false") {
			IsMute = false;
			AudioListener.volume = 1;
			Soundtext.text = "Sound off";
	
		} else 
		if (PlayerPrefs.GetString (StoreManager.isMute) == "true") {
			IsMute = true;
			AudioListener.volume = 0;

			Soundtext.text = "Sound On";
			
		
		}
		Debug.Log("isMute:="+IsMute);


	}

	public void updateMusicStatus(){
		// The flag is flipped first and then applied and saved. Starting unmuted gives IsMute
		// true, volume 0 and the label "Sound On".
		IsMute = !IsMute;
		if (IsMute) {
			AudioListener.volume = 0;
			Soundtext.text = "Sound On";
			PlayerPrefs.SetString (StoreManager.isMute, "true");
        } else {
			AudioListener.volume = 1;
			Soundtext.text = "Sound off";
			PlayerPrefs.SetString (StoreManager.isMute, "false");
        }

		Debug.Log("isMute:="+IsMute);
	}

	void Update () {
	
	}

	/// <summary>
	/// Closing afterwards also calls _menupage.Open, right after HelpLevel.
	/// </summary>
	public void Help(){
		_menupage.HelpLevel ();
		close ();
	}

	public void PromoCode(){
	
	
	}
}
