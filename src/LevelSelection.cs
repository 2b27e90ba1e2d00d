using UnityEngine;

public class LevelSelection : MonoBehaviour {

	/// <summary>
	/// The level chosen on the grid. Static so the level scene can read it.
	/// </summary>
	public static int CurrentLevel = 1;
}
