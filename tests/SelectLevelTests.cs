/*
 * Checks the level grid of the LEVELSELECTION scene, and the settings page, on freshly loaded
 * scenes. The tests assert the per-world LEVELS keys, which buttons are open, the loaded scene's
 * name and the mute state kept in PlayerPrefs across a second Load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SelectLevelTests : FreshStart {
	/// <summary>
	/// A level counts as open only if its button is interactable and its Lock child is hidden.
	/// </summary>
	static bool[] Open (SelectLevel grid) {
		return grid.AllLevels.Select (l => l.GetComponent<Button> ().interactable && !l.transform.Find ("Lock").gameObject.activeSelf).ToArray ();
	}

	[Fact]
	public void FirstVisitOpensLevelOneOfTheWorld () {
		PlayerPrefs.SetInt (StoreManager.KEY_COINS, 700);
		Scene scene = null;
		// Loading is expected to start BG on the shared source at volume 0.6 and to leave the grid
		// hidden until open is called.
		Assert.Contains ("RunActions LvlSelection 1 0", Printed (() => scene = Scene.Load ()));
		SelectLevel grid = scene.SelectLevel;
		Assert.Equal ("BG", scene.Audio._source.clip.name);
		Assert.True (scene.Audio._source.isPlaying);
		Assert.Equal (0.6f, scene.Audio._source.volume);
		Assert.False (grid.gameObject.activeSelf);

		// The first visit to world 2 stores 1 under LEVELS_UNLOCK_DATA [1], opens only level 1 and
		// shows the Wold2 sprites.
		scene.Run ("SelectLevel.open 2");
		Assert.Equal (1, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK_DATA [1]));
		Assert.Equal (new[] { true }.Concat (Enumerable.Repeat (false, 9)), Open (grid));
		Assert.Equal (grid.Wold2, grid.AllLevels.Select (l => l.GetComponent<Image> ().sprite));
		Assert.Equal ("700", grid.TotalCoins.text);
		Assert.True (grid.UnlockAllBtn.activeSelf);
	}

	[Fact]
	public void RestoreFlagOpensOnlyItsOwnWorld () {
		// Only world 1's restore flag is set, so world 1 opens all ten levels while world 2 still
		// stores 1.
		PlayerPrefs.SetString (StoreManager.RESTORE_LEVELS_DATA [0], "true");
		SelectLevel grid = Scene.Load ().SelectLevel;
		grid.open (1);
		Assert.Equal (10, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK_DATA [0]));
		Assert.All (Open (grid), Assert.True);
		Assert.False (grid.UnlockAllBtn.activeSelf);
		grid.open (2);
		Assert.Equal (1, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK_DATA [1]));
	}

	[Fact]
	public void ChoosingALevelLoadsTheWorldsScene () {
		Scene scene = Scene.Load ();
		scene.Run ("SelectLevel.open 2");
		// Level 3 of world 2 loads the scene "Level2", named by the world, and sets both
		// CurrentLevel statics to 3.
		scene.Run ("SelectLevel.ChoosetLevel 3");
		Assert.Equal ((3, 3), (SelectLevel.CurrentLevel, LevelSelection.CurrentLevel));
		Assert.True (scene.SelectLevel._loading.gameObject.activeSelf);
		Assert.Equal ("Level2", SceneManager.loadedScene);
	}

	[Fact]
	public void UnlockAllLevelsNeedsAPaidStore () {
		PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK_DATA [0], 2);
		SelectLevel grid = Scene.Load ().SelectLevel;
		grid.open (2);
		// In world 2 the store item is 4, because items 3 to 5 cover worlds 1 to 3. Paid, only
		// world 2 goes to 10 and world 1 keeps its 2.
		Assert.Contains ("BuyItem 4: unpaid", Printed (grid.UnlockAllLevels));
		Assert.Equal (1, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK_DATA [1]));

		AdManager.paid = true;
		grid.UnlockAllLevels ();
		Assert.Equal (10, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK_DATA [1]));
		Assert.All (Open (grid), Assert.True);
		Assert.Equal (2, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK_DATA [0]));
	}
}

public class SettingPageTests : FreshStart {
	[Fact]
	public void MuteIsSwitchedAndKeptForTheNextStart () {
		// The page is built active, yet after Load it is expected hidden with the menu shown. Each
		// updateMusicStatus flips the text, AudioListener.volume and isMute together.
		SettingPage settings = Scene.Load ().SettingPage;
		Assert.Equal (("Sound off", 1f, "false"), (settings.Soundtext.text, AudioListener.volume, PlayerPrefs.GetString (StoreManager.isMute)));
		Assert.False (settings.gameObject.activeSelf);
		Assert.True (settings._menupage.gameObject.activeSelf);

		settings.updateMusicStatus ();
		Assert.Equal (("Sound On", 0f, "true"), (settings.Soundtext.text, AudioListener.volume, PlayerPrefs.GetString (StoreManager.isMute)));
		settings.updateMusicStatus ();
		Assert.Equal (("Sound off", 1f, "false"), (settings.Soundtext.text, AudioListener.volume, PlayerPrefs.GetString (StoreManager.isMute)));

		settings.updateMusicStatus ();
		// A new Load reads the stored mute back and applies volume 0.
		settings = Scene.Load ().SettingPage;
		Assert.Equal (("Sound On", 0f), (settings.Soundtext.text, AudioListener.volume));
	}

	[Fact]
	public void HelpStartsTheHelpLevelUntilAGridOpens () {
		Scene scene = Scene.Load ();
		scene.SettingPage.open ();
		// Help is expected to close the settings page, set isHelpLevel, show the menu's loading
		// page and load Level1. Opening any grid clears the flag.
		scene.Run ("SettingPage.Help");
		Assert.True (MenuPage.isHelpLevel);
		Assert.True (scene.SettingPage._menupage._loadingpage.gameObject.activeSelf);
		Assert.Equal ("Level1", SceneManager.loadedScene);
		Assert.False (scene.SettingPage.gameObject.activeSelf);

		scene.SelectLevel.open (1);
		Assert.False (MenuPage.isHelpLevel);
	}
}
