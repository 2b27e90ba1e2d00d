using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scenes share the engine's statics and the PlayerPrefs file, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new player on a new launch: no PlayerPrefs file and the statics as the
/// game sets them.
/// </summary>
public abstract class FreshStart {
	protected FreshStart () {
		File.Delete ("PlayerPrefs.txt");
		WorldSelection.isMenuNavigation = false;
		SelectLevel.CurrentLevel = SelectLevel.WorldNum = LevelSelection.CurrentLevel = 1;
		SelectGun.SelectedGunIndex = 0;
		SelectGun.SelectedGunIndex2 = 1;
		MenuPage.isHelpLevel = false;
		AdManager.paid = false;
		AudioListener.volume = 1;
	}

	protected static string Printed (Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	protected static string[] Stored (string[] keys) {
		return keys.Select (PlayerPrefs.GetString).ToArray ();
	}
}
