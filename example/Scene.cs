// The Unity player's part, as the host that is not here: builds the objects that the menu scene
// and the LEVELSELECTION scene hold, wired as the scripts' fields ask, wakes them as the engine
// does when a scene loads, delivers typed clicks and prints what a player sees.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the built scenes. Roots are the tops that Print walks, and Behaviours lists every script
/// in the order it was added, which Load wakes and Run searches. Two LoadingPage scripts exist, and
/// Run's lookup by class name reaches only the menu's one, since it was added first.
/// </summary>
public class Scene {
	public readonly List<GameObject> Roots = new List<GameObject> ();
	public readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour> ();
	public AudioClipManager Audio;
	public SelectGun SelectGun;
	public SettingPage SettingPage;
	public SelectLevel SelectLevel;

	/// <summary>
	/// A null parent makes a root. An object made inactive here never gets OnEnable, because
	/// SetActive is not called.
	/// </summary>
	static GameObject Make (string name, Transform parent, bool active = true) {
		GameObject go = new GameObject (name, active);
		go.transform.parent = parent;
		return go;
	}

	static Text MakeText (string name, Transform parent) {
		return Make (name, parent).AddComponent<Text> ();
	}

	/// <summary>
	/// Art ("World1", 10) names the sprites "World1 1" to "World1 10", and Art ("Buy", 1) gives one
	/// sprite named just "Buy".
	/// </summary>
	static Sprite[] Art (string name, int count) {
		return Enumerable.Range (0, count).Select (i => new Sprite { name = name + (count > 1 ? " " + (i + 1) : "") }).ToArray ();
	}

	/// <summary>
	/// Adding the page to Behaviours is what lets Load wake it and Run find it by its class name.
	/// </summary>
	T Page<T> (string name, Transform parent, bool active = true) where T : MonoBehaviour, new() {
		T page = Make (name, parent, active).AddComponent<T> ();
		Behaviours.Add (page);
		return page;
	}

	public static Scene Load () {
		Scene scene = new Scene ();
		scene.Build ();
		// Distinct matters because the Audio object holds two scripts. SendMessage already reaches
		// every script on an object, so a second message would run each Awake twice.
		List<GameObject> objects = scene.Behaviours.Select (b => b.gameObject).Distinct ().ToList ();
		// Every Awake, including the ones that set the Instance statics, runs before any Start.
		foreach (GameObject go in objects)
			go.SendMessage ("Awake");
		foreach (GameObject go in objects)
			go.SendMessage ("Start");
		return scene;
	}

	void Build () {
		GameObject audio = Make ("Audio", null);
		Roots.Add (audio);
		AudioSource source = audio.AddComponent<AudioSource> ();
		Audio = audio.AddComponent<AudioClipManager> ();
		// Both managers get the same AudioSource, so the menu clip and the music volume both end
		// up on Audio._source.
		Audio._source = source;
		// MenuClips is indexed by MenuSounds, so BG, value 0, plays this clip.
		Audio.MenuClips = new[] { new AudioClip { name = "BG" } };
		SoundManager music = audio.AddComponent<SoundManager> ();
		music._music = source;
		Behaviours.Add (Audio);
		Behaviours.Add (music);

		Transform menu = Make ("Menu", null).transform;
		Roots.Add (menu.gameObject);
		// The menu and loading pages start hidden. Only a script's call shows them.
		MenuPage menuPage = Page<MenuPage> ("MenuPage", menu, false);
		LoadingPage loading = Page<LoadingPage> ("LoadingPage", menu, false);
		menuPage._loadingpage = loading;

		SettingPage = Page<SettingPage> ("SettingPage", menu);
		SettingPage._menupage = menuPage;
		SettingPage.Soundtext = MakeText ("Soundtext", SettingPage.transform);

		SelectGun gun = SelectGun = Page<SelectGun> ("SelectGun", menu);
		Transform screen = gun.transform;
		gun._menupage = menuPage;
		gun._loadingpage = loading;
		gun._storepage = Page<StorePage> ("StorePage", menu, false);
		gun.GunCam = Make ("GunCam", screen);
		// There are 25 guns, one for each WEAPON_UNLOCK key and WeaponCost entry.
		gun.AllGuns = Enumerable.Range (0, 25).Select (i => Make ("Gun" + i, gun.GunCam.transform)).ToArray ();
		gun.AllButtons = Enumerable.Range (0, 4).Select (i => Make ("Button" + i, screen)).ToArray ();
		// Index 0 is the Buy sprite and index 1 the Selected sprite, and the tests compare against
		// these indices.
		gun.BuySprite = Art ("Buy", 1).Concat (Art ("Selected", 1)).ToArray ();
		gun.BuyBtn = Make ("BuyBtn", screen);
		gun.BuyBtn.AddComponent<Image> ().sprite = gun.BuySprite [0];
		gun.buybutonimage = Make ("BuyImage", gun.BuyBtn.transform).AddComponent<Image> ();
		gun.buybutonimage.sprite = Art ("Coin", 1) [0];
		gun.BuyText = MakeText ("BuyText", gun.BuyBtn.transform);
		gun.GunsPriceText = MakeText ("GunsPriceText", screen);
		gun.VideoBtn = Make ("VideoBtn", screen);
		gun.UnlockAllBtn = Make ("UnlockAllBtn", screen);
		gun.TotalCoins = MakeText ("TotalCoins", screen);
		gun.BulletTxt = MakeText ("BulletTxt", screen);
		gun.ReloadTxt = MakeText ("ReloadTxt", screen);
		gun.DamagTxt = MakeText ("DamagTxt", screen);
		gun.GunName = MakeText ("GunName", screen);
		gun.TipText = MakeText ("TipText", screen);
		gun.TipText.text = "Tip: tap a gun to buy it";

		Transform levels = Make ("LEVELSELECTION", null).transform;
		Roots.Add (levels.gameObject);
		SelectLevel = Page<SelectLevel> ("SelectLevel", levels);
		// This LEVELSELECTION copy of LoadingPage is separate from the menu's, and SelectLevel
		// opens this one.
		SelectLevel._loading = Page<LoadingPage> ("LoadingPage", levels, false);
		SelectLevel.World1 = Art ("World1", 10);
		SelectLevel.Wold2 = Art ("World2", 10);
		SelectLevel.World3 = Art ("World3", 10);
		// There are ten level buttons. Each has an Image, a Button and a child named "Lock", which
		// the tests find by that name.
		SelectLevel.AllLevels = Enumerable.Range (1, 10).Select (i => Make ("Level" + i, SelectLevel.transform)).ToArray ();
		foreach (GameObject level in SelectLevel.AllLevels) {
			level.AddComponent<Image> ();
			level.AddComponent<Button> ();
			Make ("Lock", level.transform);
		}
		SelectLevel.TotalCoins = MakeText ("TotalCoins", SelectLevel.transform);
		SelectLevel.UnlockAllBtn = Make ("UnlockAllBtn", SelectLevel.transform);
	}

	/// <summary>
	/// "Class.Method" or "Class.Method N" calls that public method, as a button's OnClick does;
	/// "wait S" moves the clock S seconds.
	/// </summary>
	public void Run (string line) {
		// Removing empty entries makes repeated spaces harmless.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		// "wait 2.5" runs only as two words with a number that parses as a float. Anything else
		// falls through to the method call.
		if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], out seconds)) {
			Time.Advance (seconds);
			return;
		}
		string[] call = words.Length > 0 ? words [0].Split ('.') : new string[0];
		// The first word must hold exactly one dot, and only the first behaviour with that class
		// name is used.
		MonoBehaviour target = call.Length == 2 ? Behaviours.FirstOrDefault (b => b.GetType ().Name == call [0]) : null;
		MethodInfo method = target == null ? null : target.GetType ().GetMethod (call [1]);
		// Each word after the first becomes an int if it parses and stays a string otherwise, so
		// "SelectLevel.open 2" passes a boxed 2.
		object[] args = words.Skip (1).Select (w => { int n; return int.TryParse (w, out n) ? (object)n : w; }).ToArray ();
		// The argument types must match the parameter types exactly and in order. A float
		// parameter never matches, and a bare "Class.Method" matches only a method without
		// parameters.
		if (method == null || !method.GetParameters ().Select (p => p.ParameterType).SequenceEqual (args.Select (a => a.GetType ()))) {
			Console.WriteLine ("Unknown line: " + line + " (try Class.Method, Class.Method N or wait S)");
			return;
		}
		try {
			method.Invoke (target, args);
		} catch (TargetInvocationException e) {
			// As in Unity, an exception in a handler is logged and the game goes on.
			Console.WriteLine (e.InnerException);
		}
	}

	/// <summary>
	/// Each object that is active with all its parents, one a line.
	/// </summary>
	public void Print (TextWriter output) {
		foreach (GameObject root in Roots)
			Print (output, root.transform, "");
	}

	static void Print (TextWriter output, Transform t, string indent) {
		GameObject go = t.gameObject;
		// Returning here hides the object's whole subtree, which is why a closed page prints none
		// of its children.
		if (!go.activeSelf)
			return;
		Text text = go.GetComponent<Text> ();
		Image image = go.GetComponent<Image> ();
		Button button = go.GetComponent<Button> ();
		// For example, "BuyBtn [Buy]" is an object with an enabled Image and a sprite,
		// "TotalCoins: 0" is one with a Text, and "locked" marks a Button that is not
		// interactable.
		output.WriteLine (indent + go.name + (text ? ": " + text.text : "") + (image && image.enabled && image.sprite ? " [" + image.sprite.name + "]" : "") + (button && !button.interactable ? " locked" : ""));
		// Each level of depth adds two spaces of indent.
		foreach (Transform child in t.children)
			Print (output, child, indent + "  ");
	}
}
