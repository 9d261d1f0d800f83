// Builds the game's two scenes from its own components, with the fields that the editor sets.
// Art and sound are blank placeholders: empty fonts, materials and textures, named clips.
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// Host.Open and Application.LoadLevel look scenes up by these keys, and each load calls the
	/// builder again, so every load makes fresh objects rather than reusing old ones.
	/// </summary>
	public static void Register () {
		Host.scenes["title"] = Title;
		Host.scenes["level"] = Level;
	}

	public static void Title () {
		Font font = NewFont ();
		// Tests find this object by its exact name to check that it outlives the title scene, so a
		// rename must change them too.
		GameObject music = Make ("FuckingMenuMusic", null, 0, 0);
		music.AddComponent<DontDestroyMusic> ();
		music.AddComponent<AudioSource> ().clip = Clip ("menu");
		GameObject background = Make ("Background", null, 0, 0);
		background.AddComponent<MeshRenderer> ();
		background.AddComponent<TitleGridMover> ();

		TitleEnter enter = Make ("TitleScreen", null, 0, 0).AddComponent<TitleEnter> ();
		enter.title = Make ("Title", null, 0, 0);
		Text ("Name", enter.title, 0, 2, "Two ships, one keyboard", font);
		Text ("Prompt", enter.title, 0, -2, "Press Space", font).gameObject.AddComponent<Blink> ();
		// Instructions and credits start inactive, so the host runs neither Start nor Update on
		// their components until they are shown.
		enter.instructions = Hidden (Text ("Instructions", null, 0, 0, "Each player types four keys: left, right, up, down", font).gameObject);
		enter.credits = Hidden (Text ("Credits", null, 0, 0, "Credits", font).gameObject);
	}

	public static void Level () {
		Font font = NewFont ();
		GameObject relayObject = Make ("ControlRelay", null, 0, 0);
		ControlRelay relay = relayObject.AddComponent<ControlRelay> ();
		FinishCehck finish = relayObject.AddComponent<FinishCehck> ();
		relayObject.AddComponent<AudioSource> ();
		relay.music = new[] { Clip ("track1"), Clip ("track2") };
		relay.countdownSound = Clip ("countdown");
		relay.goSound = Clip ("go");
		relay.readySound = Clip ("ready");
		// SetupPrefab takes the setup tree out of the running scene, so only copies made by
		// Instantiate, found as "PlayerSetup(Clone)", take part in frames.
		relay.pContPrefab = SetupPrefab (font);
		relay.keyBoardScreen = Hidden (Text ("KeyboardScreen", null, 0, 2, "Fire when ready", font).gameObject);
		// The two ready labels sit under the keyboard screen and are also hidden on their own, so
		// each needs its own SetActive(true) as well as the screen's.
		relay.p1ReadyObj = Hidden (Text ("P1Ready", relay.keyBoardScreen, -3, -2, "Player 1 ready", font).gameObject);
		relay.p2ReadyObj = Hidden (Text ("P2Ready", relay.keyBoardScreen, 3, -2, "Player 2 ready", font).gameObject);
		relay.three = Hidden (Text ("Three", null, 0, 0, "3", font).gameObject);
		relay.two = Hidden (Text ("Two", null, 0, 0, "2", font).gameObject);
		relay.one = Hidden (Text ("One", null, 0, 0, "1", font).gameObject);
		relay.go = Hidden (Text ("Go", null, 0, 0, "GO", font).gameObject);
		finish.finishScreen = Hidden (Make ("FinishScreen", null, 0, 0));
		finish.text = Text ("WinText", finish.finishScreen, 0, 0, "", font).gameObject;

		// Hiding the level hides both ships with it, since activeInHierarchy follows the parent;
		// their components get no Start or Update until the level is shown.
		GameObject level = Hidden (Make ("Level", null, 0, 0));
		LevelMaker maker = level.AddComponent<LevelMaker> ();
		maker.obstacle = Prefab ("Obstacle", 1);
		GameObject shot = Prefab ("Projectile", .2f);
		// Slow enough not to pass over a ship between two frames
		shot.AddComponent<Projectile> ().speed = 10;
		GameObject parts = Make ("DeathParts", null, 0, 0);
		parts.AddComponent<ParticleSystem> ();
		parts.AddComponent<Renderer> ();
		parts.AddComponent<ParticleSort> ();
		Host.Prefab (parts);

		// Row 5 is kept free, but for the blocks at columns 7 and 8
		Player p1 = Ship ("Player1", level, -3.5f, new Color (0, .5f, 1), shot, parts);
		Player p2 = Ship ("Player2", level, 3.5f, new Color (1, .5f, 0), shot, parts);
		p1.otherPlayer = p2.gameObject;
		p2.otherPlayer = p1.gameObject;
		relay.p1Input = p1.GetComponent<InputManager> ();
		relay.p2Input = p2.GetComponent<InputManager> ();
		// Only player 2's fire key is set here, as "[9]", which the tests press during setup;
		// player 1 keeps whatever InputManager holds by default.
		relay.p2Input.fireButton = "[9]";
		relay.level = level;
		finish.level = level;

		PowerupGenerator generator = Hidden (Make ("PowerupGenerator", null, 0, 0)).AddComponent<PowerupGenerator> ();
		generator.Level = maker;
		generator.PowerupPrefabs = new Powerup[4];
		for (int i = 0; i < 4; i++) {
			// The array is indexed by the enum's value, so slot i must hold the prefab of type
			// (PowerupTypes)i; tests pick prefabs as PowerupPrefabs[(int)PowerupTypes.Health].
			Powerup powerup = Prefab ("Powerup" + (PowerupTypes)i, .5f).AddComponent<Powerup> ();
			// A body, so that shots meet powerups and pass them
			powerup.gameObject.AddComponent<Rigidbody2D> ();
			powerup.PowerupType = (PowerupTypes)i;
			powerup.SecsToLive = 8;
			powerup.EffectDuration = 5;
			powerup.PickupSound = Clip ("pickup");
			generator.PowerupPrefabs[i] = powerup;
		}
		generator.SpawnOdds = new float[] { 2, 1, 1, 1 };
		generator.MinTimeToSpawn = 2;
		// Tests rely on these bounds: no powerup by 98 frames (1.96 s) and one by 300 frames (6
		// s).
		generator.MaxTimeToSpawn = 6;
		generator.MinDistFromPlayers = 2;
		relay.powGen = generator;
	}

	// Player setup: the two prompts and four slots in InputManager's order
	static GameObject SetupPrefab (Font font) {
		GameObject root = Make ("PlayerSetup", null, 0, 0);
		PlayerSetupController setup = root.AddComponent<PlayerSetupController> ();
		setup.P1Text = Text ("P1Text", root, 0, 3, "Player 1: type left, right, up, down", font);
		setup.P2Text = Text ("P2Text", root, 0, 3, "Player 2: type left, right, up, down", font);
		setup.SelectClick = Clip ("click");
		setup.Assignments = new ActionAssignController[4];
		string[] actions = { "Left", "Right", "Up", "Down" };
		for (int i = 0; i < 4; i++) {
			GameObject slot = Make (actions[i], root, 0, 1 - i);
			setup.Assignments[i] = slot.AddComponent<ActionAssignController> ();
			setup.Assignments[i].CharDisplay = Text ("CharDisplay", slot, 1, 0, "", font);
		}
		Host.Prefab (root);
		return root;
	}

	static Player Ship (string name, GameObject level, float x, Color color, GameObject shot, GameObject parts) {
		// Positions are local to the level, so the ships start 7 units apart, mirrored about its
		// centre.
		GameObject ship = Make (name, level, x, .5f);
		ship.transform.localScale = new Vector3 (.8f, .8f, 1);
		ship.AddComponent<SpriteRenderer> ().color = color;
		// With drag 3 the host scales velocity by 1 - 3 × 0.02 = 0.94 every frame.
		ship.AddComponent<Rigidbody2D> ().drag = 3;
		ship.AddComponent<Collider2D> ();
		ship.AddComponent<InputManager> ();
		Player player = ship.AddComponent<Player> ();
		// In this host a child's offset ignores the parent's scale, so the bar and ProjSpawn sit
		// 0.6 below and above the ship's centre along its own axis.
		player.healthBar = Make ("HealthBar", ship, 0, -.6f);
		player.healthBar.transform.localScale = new Vector3 (10, 60, 1);
		player.projSpawn = Make ("ProjSpawn", ship, 0, .6f).transform;
		player.projectile = shot;
		player.deathParts = parts;
		player.tripleShotAngle = 15;
		player.quadRotSpeed = 90;
		player.fireSound1 = Clip ("shot");
		player.fireSound3 = Clip ("shot3");
		player.fireSound4 = Clip ("shot4");
		player.hitSound = Clip ("hit");
		player.deathSound = Clip ("death");
		return player;
	}

	/// <summary>
	/// The collider box matches the transform's scale, so size is also the hit box's width and
	/// height; the object is then taken out of the running scene to serve only as a template.
	/// </summary>
	static GameObject Prefab (string name, float size) {
		GameObject g = Make (name, null, 0, 0);
		g.transform.localScale = new Vector3 (size, size, 1);
		g.AddComponent<SpriteRenderer> ();
		g.AddComponent<Collider2D> ();
		Host.Prefab (g);
		return g;
	}

	/// <summary>
	/// The parent is set before localPosition because the parent setter keeps the world position;
	/// setting (x, y) afterwards makes it an offset from the parent.
	/// </summary>
	static GameObject Make (string name, GameObject parent, float x, float y) {
		GameObject g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3 (x, y);
		return g;
	}

	static GameObject Hidden (GameObject g) {
		g.SetActive (false);
		return g;
	}

	static TextMesh Text (string name, GameObject parent, float x, float y, string text, Font font) {
		GameObject g = Make (name, parent, x, y);
		g.AddComponent<MeshRenderer> ();
		g.AddComponent<FontFilterPoint> ();
		TextMesh mesh = g.AddComponent<TextMesh> ();
		mesh.text = text;
		mesh.font = font;
		return mesh;
	}

	/// <summary>
	/// Each font gets its own material and texture, which starts bilinear; the title test reads
	/// font.material.mainTexture, so a null link would throw there.
	/// </summary>
	static Font NewFont () {
		return new Font { material = new Material { mainTexture = new Texture () } };
	}

	/// <summary>
	/// The clip's name is all that AudioSource.Play logs, as "play " plus the name; tests match
	/// "play track" against track1 and track2.
	/// </summary>
	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}
}
