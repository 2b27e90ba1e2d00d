// Stand-in for iTween, a Unity tweening asset that no registry serves. Tweens are drawn motion,
// which this host does not draw, so these calls do nothing else.
using System.Collections;
using UnityEngine;

public class iTween {
	public enum EaseType { easeOutBack, easeInSine, easeInOutSine }
	public enum LoopType { pingPong }

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	public static void MoveFrom (GameObject target, Hashtable args) {
	}

	public static void ScaleFrom (GameObject target, Hashtable args) {
	}

	public static void Stop (GameObject target) {
	}
}
