using UnityEngine;

/// <summary>
/// PlayerPrefs keys and prices of the store. The coins are kept under KEY_COINS.
/// </summary>
public class StoreManager : MonoBehaviour {
	public const string KEY_COINS = "COINS";
	public const string isMute = "isMute";
	public const string RESTORE_GUNS_DATA = "RESTORE_GUNS_DATA";

	/// <summary>
	/// One key per gun, in gun order.
	/// </summary>
	public static string[] WEAPON_UNLOCK = { "GUN0", "GUN1", "GUN2", "GUN3", "GUN4", "GUN5", "GUN6", "GUN7", "GUN8", "GUN9", "GUN10", "GUN11", "GUN12", "GUN13", "GUN14", "GUN15", "GUN16", "GUN17", "GUN18", "GUN19", "GUN20", "GUN21", "GUN22", "GUN23", "GUN24" };
	public static int[] WeaponCost = { 800, 1000, 1200, 1400, 1600, 1800, 2000, 2200, 2400, 2600, 2800, 3000, 3200, 3400, 3600, 3800, 4000, 4200, 4400, 4600, 4800, 5000, 5200, 5400, 5600 };

	/// <summary>
	/// One key per world, for worlds 1 to 3.
	/// </summary>
	public static string[] LEVELS_UNLOCK_DATA = { "LEVELS1", "LEVELS2", "LEVELS3" };
	public static string[] RESTORE_LEVELS_DATA = { "RESTORE_LEVELS1", "RESTORE_LEVELS2", "RESTORE_LEVELS3" };

	public static int GET_COINS(){
		return PlayerPrefs.GetInt (KEY_COINS);
	}

	/// <summary>
	/// Takes cost from the coins when they cover it. Otherwise nothing changes.
	/// </summary>
	public static bool CHECK_AND_DEDUCTCOINS(int cost){
		int coins = GET_COINS ();
		if (coins < cost)
			return false;
		PlayerPrefs.SetInt (KEY_COINS, coins - cost);
		return true;
	}
}
