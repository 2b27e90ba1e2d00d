using UnityEngine;

public class WorldSelection : MonoBehaviour {

	/// <summary>
	/// Set when the weapon screen is left for the menu. Static so it holds across scenes.
	/// </summary>
	public static bool isMenuNavigation = false;
}
