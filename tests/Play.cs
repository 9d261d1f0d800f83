using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's scene, time and input are global: one test at a time, each from a new scene.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play {
	// Player 1 types a d w s, player 2 j l i k, both get ready and the countdown runs out
	protected const string Setup = "x2\na\nd\nw\ns\nx3\nj\nl\ni\nk\nx3\nq\n[9]\nx310\n";

	protected static void Open (string scene) {
		Scenes.Register ();
		UnityEngine.Random.seed = 7;
		Host.Open (scene);
	}

	// Runs the frames and returns what the game printed on the way
	protected static string Run (string keys) {
		TextWriter console = Console.Out;
		var log = new StringWriter ();
		Console.SetOut (log);
		try {
			Program.Play (new StringReader (keys));
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}

	protected static void Match () {
		Open ("level");
		Run (Setup);
	}

	protected static ControlRelay Relay { get { return GameObject.Find ("ControlRelay").GetComponent<ControlRelay> (); } }

	protected static Player Ship (int number) {
		return GameObject.Find ("Player" + number).GetComponent<Player> ();
	}

	protected static int Count (string name) {
		return Host.Scene ().FindAll (c => c is Transform && c.gameObject.name == name).Count;
	}

	// The level shown, with its powerup generator not yet started
	protected static PowerupGenerator Generator () {
		Open ("level");
		Relay.level.SetActive (true);
		Run ("\n");
		return Relay.powGen;
	}

	// A powerup of that kind put on the ship, and one frame
	protected static void Drop (Powerup kind, Player ship) {
		UnityEngine.Object.Instantiate (kind.gameObject, ship.transform.position, Quaternion.identity);
		Run ("\n");
	}

	// How many shots one press of player 1's fire key makes
	protected static int Fire () {
		int before = Count ("Projectile(Clone)");
		Run ("q\n");
		return Count ("Projectile(Clone)") - before;
	}

	protected static float Bar (Player ship) {
		return ship.healthBar.transform.localScale.y;
	}
}
