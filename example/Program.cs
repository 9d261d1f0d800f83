// Does the engine's part: loads "title", runs one frame for each line of keys on standard input,
// then prints each active object.
using System.IO;
using UnityEngine;

public static class Program {

	public static void Main (string[] args) {
		if (args.Length > 0)
			Random.seed = int.Parse (args[0]);
		Scenes.Register ();
		Host.Open ("title");
		Play (System.Console.In);
		foreach (Component c in Host.Scene ()) {
			if (c is Transform) {
				TextMesh text = c.GetComponent<TextMesh> ();
				Debug.Log (c.gameObject.name + " " + c.transform.position + " scale " + c.transform.localScale + (text == null ? "" : " \"" + text.text + "\""));
			}
		}
	}

	// A line holds the keys held in one frame, split by spaces; a leading xN keeps them N frames
	public static void Play (TextReader input) {
		string line;
		while ((line = input.ReadLine ()) != null) {
			string[] keys = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
			int frames;
			if (keys.Length > 0 && keys[0].Length > 1 && keys[0][0] == 'x' && int.TryParse (keys[0].Substring (1), out frames))
				keys = keys[1..];
			else
				frames = 1;
			for (int i = 0; i < frames; i++)
				Host.Frame (keys);
		}
	}
}
