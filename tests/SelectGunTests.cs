/*
 * Checks the gun screen through SelectGun's public methods and through Run, on a scene loaded
 * fresh in each test. It asserts on the shown texts, the active objects, the coin total and the
 * WEAPON_UNLOCK states kept in PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SelectGunTests : FreshStart {
	/// <summary>
	/// Null means no price is shown, which is expected for an unlocked gun: either the price text
	/// is hidden or the coin image is disabled.
	/// </summary>
	static string Price (SelectGun screen) {
		return screen.GunsPriceText.gameObject.activeSelf && screen.buybutonimage.enabled ? screen.GunsPriceText.text : null;
	}

	[Fact]
	public void FirstStartShowsGunZero () {
		Scene scene = Scene.Load ();
		SelectGun screen = scene.SelectGun;
		string view = Printed (() => scene.Print (System.Console.Out));

		Assert.Contains ("TotalCoins: 0\n", view);
		Assert.Contains ("BulletTxt: 15\n", view);
		Assert.Contains ("ReloadTxt: 3.7Sec\n", view);
		Assert.Contains ("DamagTxt: 10\n", view);
		Assert.DoesNotContain ("GunsPriceText", view);
		Assert.Equal (new[] { screen.AllGuns [0] }, screen.AllGuns.Where (g => g.activeSelf));
		// On a fresh launch Start writes all 25 keys, with guns 0 and 1 UNLOCK and the other 23
		// LOCK.
		Assert.Equal (new[] { "UNLOCK", "UNLOCK" }.Concat (Enumerable.Repeat ("LOCK", 23)), Stored (StoreManager.WEAPON_UNLOCK));
		Assert.True (screen.UnlockAllBtn.activeSelf);
		Assert.True (screen.TipText.gameObject.activeSelf);
		// Moving the clock 5 seconds runs any Invoke due by then, and the tip is expected to be
		// hidden after that.
		scene.Run ("wait 5");
		Assert.False (screen.TipText.gameObject.activeSelf);
	}

	[Fact]
	public void BrowsingShowsEachGunAndStopsAtTheEnds () {
		// Gun 4 is unlocked before loading so the test can see that an unlocked gun shows no
		// price.
		PlayerPrefs.SetString (StoreManager.WEAPON_UNLOCK [4], "UNLOCK");
		SelectGun screen = Scene.Load ().SelectGun;
		Image buy = screen.BuyBtn.GetComponent<Image> ();

		// PrevGun on gun 0 is expected to stay on gun 0.
		screen.PrevGun ();
		Assert.True (screen.AllGuns [0].activeSelf);
		screen.NextGun ();
		Assert.Equal ("SNIPER", screen.GunName.text);
		// Gun 1 starts unlocked, so it shows the Selected sprite. Gun 2 is locked, so it shows Buy
		// and WeaponCost [2], which is 1200.
		Assert.Same (screen.BuySprite [1], buy.sprite);
		screen.NextGun ();
		Assert.Equal (new[] { "20", "3Sec", "15", "ASSAULT" }, new[] { screen.BulletTxt.text, screen.ReloadTxt.text, screen.DamagTxt.text, screen.GunName.text });
		Assert.Equal (StoreManager.WeaponCost [2].ToString (), Price (screen));
		Assert.Same (screen.BuySprite [0], buy.sprite);
		screen.NextGun ();
		Assert.Equal ("Share", Price (screen));
		Assert.Equal ("SNIPER", screen.GunName.text);
		screen.NextGun ();
		Assert.Null (Price (screen));
		// Back from the unlocked gun 4, gun 3 shows its share price again.
		screen.PrevGun ();
		Assert.Equal ("Share", Price (screen));

		// Thirty steps are more than the 24 from gun 0 to gun 24, so browsing must stop at the
		// last gun.
		for (int i = 0; i < 30; i++)
			screen.NextGun ();
		Assert.Equal (new[] { screen.AllGuns [24] }, screen.AllGuns.Where (g => g.activeSelf));
	}

	[Fact]
	public void ChooseGunSelectsPaysOrOpensTheStore () {
		PlayerPrefs.SetInt (StoreManager.KEY_COINS, 5000);
		Scene scene = Scene.Load ();
		SelectGun screen = scene.SelectGun;

		// With 5000 coins, gun 5 costs 1800 and leaves 3200.
		scene.Run ("SelectGun.ChooseGun 5");
		// The sniper bought here goes to the second slot and leaves the assault gun chosen.
		Assert.Equal ((0, 5), (SelectGun.SelectedGunIndex, SelectGun.SelectedGunIndex2));
		Assert.Equal (5000 - StoreManager.WeaponCost [5], StoreManager.GET_COINS ());
		Assert.Equal (StoreManager.GET_COINS ().ToString (), screen.TotalCoins.text);
		Assert.Equal ("UNLOCK", PlayerPrefs.GetString (StoreManager.WEAPON_UNLOCK [5]));
		screen.ChooseGun (2);
		screen.ChooseGun (1);
		// A sniper and an assault gun each keep their own slot.
		Assert.Equal ((2, 1), (SelectGun.SelectedGunIndex, SelectGun.SelectedGunIndex2));
		screen.ChooseGun (5);
		Assert.Equal ((2, 5), (SelectGun.SelectedGunIndex, SelectGun.SelectedGunIndex2));

		int coins = StoreManager.GET_COINS ();
		// With 3200 coins against gun 24's price of 5600, the store page opens and neither the
		// coins nor the key change.
		screen.ChooseGun (24);
		Assert.True (screen._storepage.gameObject.activeSelf);
		Assert.Equal (coins, StoreManager.GET_COINS ());
		Assert.Equal ("LOCK", PlayerPrefs.GetString (StoreManager.WEAPON_UNLOCK [24]));
	}

	[Fact]
	public void BuyButtonBuysSharesAsksTheStoreOrPlays () {
		PlayerPrefs.SetInt (StoreManager.KEY_COINS, 5000);
		Scene scene = Scene.Load ();
		SelectGun screen = scene.SelectGun;

		screen.NextGun ();
		screen.NextGun ();
		// Two steps reach gun 2, and 5000 less 1200 leaves the 3800 asserted.
		screen.Purchasegunnow ();
		Assert.Equal (3800, PlayerPrefs.GetInt (StoreManager.KEY_COINS));
		Assert.Equal ("UNLOCK", PlayerPrefs.GetString (StoreManager.WEAPON_UNLOCK [2]));
		Assert.Null (Price (screen));

		screen.NextGun ();
		Assert.Contains ("fbShare", Printed (screen.Purchasegunnow));
		Assert.Equal ("LOCK", PlayerPrefs.GetString (StoreManager.WEAPON_UNLOCK [3]));
		// The share unlock of gun 3 is delayed, so the key stays LOCK until the clock has moved 2
		// seconds.
		scene.Run ("wait 2");
		Assert.Equal ("UNLOCK", PlayerPrefs.GetString (StoreManager.WEAPON_UNLOCK [3]));

		// Twenty-one steps go from gun 3 to gun 24, which asks the store for item 1. Unpaid, it
		// changes nothing.
		for (int i = 0; i < 21; i++)
			screen.NextGun ();
		Assert.Contains ("BuyItem 1: unpaid", Printed (screen.Purchasegunnow));
		Assert.Equal ("LOCK", PlayerPrefs.GetString (StoreManager.WEAPON_UNLOCK [24]));
		Assert.Equal (3800, StoreManager.GET_COINS ());

		// Twenty-three steps back reach unlocked gun 1, so the button plays: gun 2, bought above,
		// keeps the first slot and gun 1 takes the second.
		for (int i = 0; i < 23; i++)
			screen.PrevGun ();
		screen.Purchasegunnow ();
		Assert.Equal ((2, 1), (SelectGun.SelectedGunIndex, SelectGun.SelectedGunIndex2));
		Assert.False (screen.GunCam.activeSelf);
		Assert.True (screen._loadingpage.gameObject.activeSelf);
		Assert.Equal ("LEVELSELECTION", SceneManager.loadedScene);
	}

	[Fact]
	public void PaidStoreUnlocksAllGuns () {
		AdManager.paid = true;
		SelectGun screen = Scene.Load ().SelectGun;
		screen.NextGun ();
		screen.NextGun ();
		screen.Purchasegunnow ();
		Assert.All (Stored (StoreManager.WEAPON_UNLOCK), state => Assert.Equal ("UNLOCK", state));
		Assert.False (screen.UnlockAllBtn.activeSelf);
	}

	[Fact]
	public void RestoreFlagUnlocksAllGuns () {
		PlayerPrefs.SetString (StoreManager.RESTORE_GUNS_DATA, "true");
		Scene.Load ();
		Assert.All (Stored (StoreManager.WEAPON_UNLOCK), state => Assert.Equal ("UNLOCK", state));
	}

	[Fact]
	public void BackOpensTheMenuAndKeepsTheScreenClosed () {
		Scene scene = Scene.Load ();
		scene.Run ("SelectGun.Back");
		Assert.False (scene.SelectGun.gameObject.activeSelf);
		Assert.True (scene.SelectGun._menupage.gameObject.activeSelf);
		Assert.True (WorldSelection.isMenuNavigation);

		scene = Scene.Load ();
		Assert.False (scene.SelectGun.gameObject.activeSelf);
		Assert.True (scene.SelectGun._menupage.gameObject.activeSelf);
		SelectLevel.CurrentLevel = 10;
		Assert.True (Scene.Load ().SelectGun.gameObject.activeSelf);
	}
}
