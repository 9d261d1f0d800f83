/*
 * Drives the game through the stub host with lines of keys in the form Program.Play reads, where a
 * leading xN repeats a line N times and each frame lasts 0.02 s. Each test opens a scene or a
 * match through helpers of the Play base class, runs frames with Run, then finds objects by name.
 * GameObject.Find only sees active objects in the running scene, so a null result can mean hidden
 * as well as destroyed. Names set in Scenes.cs tie the two files together.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of JOBS.md, in its order
public class JobTests : Play {

	[Fact]
	public void TitleShowsCreditsThenInstructionsThenLoadsTheLevel () {
		Open ("title");
		TitleEnter title = GameObject.Find ("TitleScreen").GetComponent<TitleEnter> ();
		Run ("x2\nc\n");
		Assert.True (title.credits.activeSelf && !title.title.activeSelf);
		Run ("space\n");
		Assert.True (!title.credits.activeSelf && title.title.activeSelf);
		// Return and c are pressed in separate frames, since each line is one frame.
		Run ("return\nc\n");
		Assert.True (title.instructions.activeSelf && !title.credits.activeSelf);
		Run ("space\n");
		Assert.NotNull (GameObject.Find ("ControlRelay"));
	}

	[Fact]
	public void TitleScrollsSharpensItsFontAndBlinks () {
		Open ("title");
		Run ("x10\n");
		// After 10 frames Time.time is 0.2 s, so the expected offset is 0.1, checked to 4
		// decimals.
		Assert.Equal (Time.time * .5f, GameObject.Find ("Background").GetComponent<Renderer> ().material.mainTextureOffset.y, 4);
		TextMesh prompt = GameObject.Find ("Prompt").GetComponent<TextMesh> ();
		Assert.Equal (FilterMode.Point, prompt.font.material.mainTexture.filterMode);
		Assert.Equal (Mathf.Cos (Time.time * 20) * .5f + .5f, prompt.GetComponent<Renderer> ().material.color.a, 4);
		new GameObject ().AddComponent<FontFilterPoint> ();
		// The bare object becomes a root, so its FontFilterPoint starts in the next frame and its
		// message shows in what that one-frame Run returns.
		Assert.Contains ("FontFilterPoint attached to object with no TextMesh", Run ("\n"));
	}

	[Fact]
	public void MenuMusicLastsUntilTheMatchShows () {
		Open ("title");
		// The empty frame between the two spaces releases the key; GetKeyDown only reports a key
		// not held in the frame before, so two spaces in a row would count once.
		Run ("x2\nspace\n\nspace\nx2\n");
		Assert.NotNull (GameObject.Find ("ControlRelay"));
		// The music object is still found after the scene change, which the host allows only for
		// kept roots.
		Assert.NotNull (GameObject.Find ("FuckingMenuMusic"));
		Run (Setup);
		Assert.Null (GameObject.Find ("FuckingMenuMusic"));
	}

	[Fact]
	public void PlayersTypeKeysIntoTheBlinkingSlot () {
		Open ("level");
		Run ("x2\na\nd\n");
		PlayerSetupController setup = GameObject.Find ("PlayerSetup(Clone)").GetComponent<PlayerSetupController> ();
		Assert.Equal ("AD", setup.GetControlString ());
		var shown = new HashSet<bool> ();
		for (int i = 0; i < 10; i++) {
			Run ("\n");
			shown.Add (setup.Assignments[2].CharDisplay.gameObject.activeSelf);
		}
		Assert.Equal (2, shown.Count);
		Assert.True (setup.Assignments[0].CharDisplay.gameObject.activeSelf);
	}

	[Fact]
	public void SetupRunsPlayerOneThenTwoThenReadyAndCountdown () {
		Open ("level");
		ControlRelay relay = Relay;
		Run ("x2\na\nd\nw\ns\nx3\n");
		Assert.Null (GameObject.Find ("P1Text"));
		Assert.NotNull (GameObject.Find ("P2Text"));
		Run ("j\nl\ni\nk\nx3\nq\nx2\n");
		Assert.True (relay.p1ReadyObj.activeSelf);
		Assert.False (relay.level.activeSelf);
		Run ("[9]\n");
		Assert.True (relay.level.activeSelf && relay.powGen.gameObject.activeSelf && relay.three.activeSelf);
		// 100 frames are 2 s; 210 more (4.2 s) must reach the music, whose clip names start with
		// "track".
		Run ("x100\n");
		Assert.True (relay.two.activeSelf && !relay.three.activeSelf);
		Assert.False (Ship (1).canMove);
		Assert.Contains ("play track", Run ("x210\n"));
		Assert.True (Ship (1).canMove && Ship (2).canMove && !relay.go.activeSelf);
		Assert.Equal (new[] { "a", "d", "w", "s" }, relay.p1Input.chars);
		Assert.Equal (new[] { "j", "l", "i", "k" }, relay.p2Input.chars);
	}

	[Fact]
	public void HeldKeysPushAtTheShipsSpeedAndItFacesTheOther () {
		Match ();
		Player p1 = Ship (1), p2 = Ship (2);
		p1.speed = 400;
		float x1 = p1.transform.position.x, x2 = p2.transform.position.x;
		// d and l are each player's right key, held for 10 frames and then left to coast for 2;
		// with p1's speed set to 400, p1 must travel twice p2's distance.
		Run ("x10 d l\nx2\n");
		Assert.Equal (2 * (p2.transform.position.x - x2), p1.transform.position.x - x1, 4);
		Vector3 toOther = Vector3.Normalize (p2.transform.position - p1.transform.position);
		Assert.Equal (toOther.x, p1.transform.up.x, 4);
		Assert.Equal (toOther.y, p1.transform.up.y, 4);
	}

	[Fact]
	public void FireShootsAlongTheFacingAndHitsTheOtherShip () {
		Match ();
		Run ("q\n");
		Transform shot = GameObject.Find ("Projectile(Clone)").transform;
		Assert.Equal (Ship (1).projSpawn.position, shot.position);
		Assert.Equal (Ship (1).transform.up, shot.up);
		Run ("x40\n");
		Assert.Equal (0, Count ("Projectile(Clone)"));
		Assert.Equal (54, Bar (Ship (2)), 3);
	}

	[Fact]
	public void HitsDamageKnockBackFlashAndThenCoolDown () {
		Match ();
		Player p2 = Ship (2);
		p2.gameObject.SendMessage ("OnHit", 10);
		p2.gameObject.SendMessage ("OnHit", 10);
		// Two hits in one frame leave the bar at 54, the same as the single shot above; a third,
		// 55 frames (1.1 s) later, brings it to 48.
		Assert.Equal (54, Bar (p2), 3);
		Assert.True (p2.rigidbody2D.velocity.x > 0);
		Assert.Equal (Color.red, p2.renderer.material.color);
		float y = p2.healthBar.transform.position.y;
		Run ("x55\n");
		Assert.Equal (new Color (1, 1, 1), p2.renderer.material.color);
		p2.gameObject.SendMessage ("OnHit", 10);
		Assert.Equal (48, Bar (p2), 3);
		Assert.Equal (y - .005f * 6, p2.healthBar.transform.position.y, 4);
	}

	[Fact]
	public void TenHitsKillAndTheOtherPlayerWins () {
		Match ();
		SpriteRenderer sprite = Ship (2).GetComponent<SpriteRenderer> ();
		Run (string.Concat (Enumerable.Repeat ("q\nx60\n", 10)) + "x200\n");
		Assert.False (sprite.enabled);
		ParticleSystem parts = GameObject.Find ("DeathParts(Clone)").GetComponent<ParticleSystem> ();
		Assert.Equal (sprite.color, parts.startColor);
		Assert.Equal ("UI", parts.renderer.sortingLayerName);
		ControlRelay relay = Relay;
		Assert.Equal ("Player 1 Wins", relay.GetComponent<FinishCehck> ().text.GetComponent<TextMesh> ().text);
		Assert.False (relay.level.activeSelf || relay.powGen.gameObject.activeSelf);
		Assert.Null (GameObject.Find ("Obstacles"));
		Run ("space\n");
		Assert.NotNull (GameObject.Find ("TitleScreen"));
	}

	[Fact]
	public void LevelHasTheMiddleBlocksAndRecordsEveryObstacle () {
		Match ();
		LevelMaker level = Relay.level.GetComponent<LevelMaker> ();
		Assert.Equal (new[] { new Vector2 (7, 5), new Vector2 (8, 5) }, level.Occupied.Where (c => c.y == 5));
		var made = new List<Vector2> ();
		foreach (Transform t in GameObject.Find ("Obstacles").transform)
			made.Add (new Vector2 (t.position.x + 6.5f, t.position.y + 4.5f));
		Assert.Equal (level.Occupied, made);
		Assert.True (made.Count > 2);
	}

	[Fact]
	public void GeneratorSpawnsAPowerupAsItsChildBetweenMinAndMaxTime () {
		PowerupGenerator generator = Generator ();
		generator.gameObject.SetActive (true);
		// 98 frames are 1.96 s, under the MinTimeToSpawn of 2; by 300 frames (6 s), the
		// MaxTimeToSpawn, one must exist.
		Run ("x98\n");
		Assert.Empty (generator.GetComponentsInChildren<Powerup> ());
		Run ("x202\n");
		Assert.NotEmpty (generator.GetComponentsInChildren<Powerup> ());
	}

	[Fact]
	public void PowerupsHealAndChangeTheShotForAWhile () {
		Match ();
		Player p1 = Ship (1);
		Powerup[] kinds = Relay.powGen.PowerupPrefabs;
		p1.gameObject.SendMessage ("OnHit", 30);
		Drop (kinds[(int)PowerupTypes.Health], p1);
		Assert.Equal (57, Bar (p1), 3);
		Drop (kinds[(int)PowerupTypes.Health], p1);
		Assert.Equal (60, Bar (p1), 3);
		Drop (kinds[(int)PowerupTypes.TripleFire], p1);
		Assert.Equal (3, Fire ());
		// 250 frames are 5 s, the EffectDuration set in Scenes.Level, after which a single shot is
		// fired again.
		Run ("x250\n");
		Assert.Equal (1, Fire ());
		// Placed at y -20, away from both ships; 390 frames (7.8 s) keep it under the SecsToLive
		// of 8, and 20 more (8.2 s) go past it.
		GameObject lone = (GameObject)Object.Instantiate (kinds[0].gameObject, new Vector3 (0, -20), Quaternion.identity);
		lone.name = "Lone";
		Run ("x390\n");
		Assert.NotNull (GameObject.Find ("Lone"));
		Run ("x20\n");
		Assert.Null (GameObject.Find ("Lone"));
	}
}
