/*
 * Shows the store page by making its game object active.
 */
using UnityEngine;

public class StorePage : MonoBehaviour {

	public void open(){
		this.gameObject.SetActive (true);
	}
}
