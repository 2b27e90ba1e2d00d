/*
 * Shows the loading screen by making its game object active.
 */
using UnityEngine;

public class LoadingPage : MonoBehaviour {

	public void open(){
		this.gameObject.SetActive (true);
	}
}
