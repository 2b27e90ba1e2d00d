// The start: loads the scenes, then reads typed lines until the input ends, printing what a
// player sees after each.
using System;

public static class Program {
	public static void Main () {
		Scene scene = Scene.Load ();
		scene.Print (Console.Out);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			scene.Run (line);
			scene.Print (Console.Out);
		}
	}
}
