using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuPage : MonoBehaviour {

	public LoadingPage _loadingpage;

	/// <summary>
	/// Set when the help level is started. SelectLevel clears it when a world's grid opens.
	/// </summary>
	public static bool isHelpLevel = false;

	public void Open(){
		this.gameObject.SetActive (true);
	}

	/// <summary>
	/// The help level is world 1's scene.
	/// </summary>
	public void HelpLevel(){
		isHelpLevel = true;
		_loadingpage.open ();
		SceneManager.LoadScene ("Level1");
	}
}
