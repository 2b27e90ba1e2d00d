// Stand-in for AdManager, the game's front to the ad network, in-app billing and the Facebook
// share, none of which is here. It shows no ad and shares nothing, and billing answers unpaid.
using UnityEngine;

public class AdManager {
	public enum PageType { LvlSelection }

	public static AdManager instance = new AdManager ();

	// Only a test's own call sets this; nothing in the program does.
	public static bool paid = false;

	public void RunActions (PageType page, int a, int b) {
		Debug.Log ("AdManager.RunActions " + page + " " + a + " " + b);
	}

	public void fbShare () {
		Debug.Log ("AdManager.fbShare: a share was asked for");
	}

	// Paid, it grants the item as the store's purchase callback does: item 1 is every gun, items
	// 3 to 5 every level of worlds 1 to 3.
	public void BuyItem (int item, bool consumable) {
		if (!paid) {
			Debug.Log ("AdManager.BuyItem " + item + ": unpaid, nothing granted");
			return;
		}
		Debug.Log ("AdManager.BuyItem " + item + ": paid");
		if (item == 1)
			SelectGun.Instance.UNLOCK_ALL_GUNS ();
		else if (item >= 3 && item <= 5)
			SelectLevel.Instance.UNLOCK_ALL_LEVELS ();
	}
}
