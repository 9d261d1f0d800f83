/*
 * Tests that drive the game through Play's helpers to check the rules and error paths the game
 * depends on. Each test opens a fresh scene and feeds key scripts to Run. It then reads scene
 * objects or the console text that Run captured. Several tests set component fields directly
 * between frames to isolate one rule. The generator tests take the inactive generator from
 * Generator, change its settings, and only then activate it, so its start-up checks see the
 * changed values.
 */
using System;
using UnityEngine;
using Xunit;

// The rules and error paths that the jobs rest on
public class RuleTests : Play {

	[Fact]
	public void SlotsTakeDigitsIgnorePunctuationRefuseTakenKeysAndStepBack () {
		Open ("level");
		// Backspace on the first slot, a comma, 1, 1 again, b, then backspace from the third slot
		Run ("x2\nbackspace\n\n,\n1\n\n1\n\nb\n\nbackspace\nx2\n");
		PlayerSetupController setup = GameObject.Find ("PlayerSetup(Clone)").GetComponent<PlayerSetupController> ();
		// The string holding only "1" shows that the comma and the repeated 1 left no mark and
		// that the backspace removed b.
		Assert.Equal ("1", setup.GetControlString ());
		Assert.True (setup.Assignments[1].IsSelected);
	}

	[Fact]
	public void PlayerOnesDeathWinsForPlayerTwo () {
		Match ();
		Ship (1).gameObject.SendMessage ("OnHit", 100);
		// These frames give the finish check time to react before its text is read.
		Run ("x110\n");
		Assert.Equal ("Player 2 Wins", Relay.GetComponent<FinishCehck> ().text.GetComponent<TextMesh> ().text);
	}

	[Fact]
	public void RapidFireKeepsThePlainShotAndQuadFireFiresFour () {
		Match ();
		Powerup[] kinds = Relay.powGen.PowerupPrefabs;
		// Casting the enum to an index relies on PowerupPrefabs being in PowerupTypes order.
		Drop (kinds[(int)PowerupTypes.RapidFire], Ship (1));
		Assert.Equal (1, Fire ());
		Drop (kinds[(int)PowerupTypes.QuadFire], Ship (1));
		Assert.Equal (4, Fire ());
	}

	[Fact]
	public void ShotsPassTheirShipAndPowerupsThenExpire () {
		Match ();
		Player p1 = Ship (1);
		// Shortening the shot's lifetime lets it expire within the last run below.
		p1.projectile.GetComponent<Projectile> ().destroyTime = .5f;
		Run ("q\n");
		GameObject shot = GameObject.Find ("Projectile(Clone)");
		shot.transform.position = p1.transform.position;
		Run ("\n");
		UnityEngine.Object.Instantiate (Relay.powGen.PowerupPrefabs[1].gameObject, new Vector3 (0, -3), Quaternion.identity);
		shot.transform.position = new Vector3 (0, -3);
		Run ("\n");
		Assert.NotNull (GameObject.Find ("Projectile(Clone)"));
		Assert.NotNull (GameObject.Find ("PowerupRapidFire(Clone)"));
		// The bar stays at 60 while the shot sits on its own ship.
		Assert.Equal (60, Bar (p1), 3);
		Run ("x30\n");
		Assert.Null (GameObject.Find ("Projectile(Clone)"));
	}

	[Fact]
	public void GeneratorRefusesBadSettingsAtStart () {
		var cases = new (Action<PowerupGenerator> set, string refusal)[] {
			(g => g.MinTimeToSpawn = 0, "MinTimeToSpawn wasn't set."),
			(g => g.MaxTimeToSpawn = 0, "MaxTimeToSpawn wasn't set."),
			(g => g.MinTimeToSpawn = 9, "Min time greater than Max?"),
			(g => g.PowerupPrefabs = new Powerup[0], "No powerup prefabs given."),
			(g => g.SpawnOdds = new float[1], "SpawnOdds must have the same number"),
		};
		foreach (var c in cases) {
			PowerupGenerator generator = Generator ();
			c.set (generator);
			generator.gameObject.SetActive (true);
			// Each broken setting makes start-up throw, and the logged exception reaches the
			// output that Run captured.
			Assert.Contains ("UnityException: " + c.refusal, Run ("\n"));
		}
	}

	[Fact]
	public void SpawnOddsAddUpToOneAndAllZeroAreShared () {
		PowerupGenerator generator = Generator ();
		generator.gameObject.SetActive (true);
		Run ("\n");
		// The default odds are scaled so they sum to one.
		Assert.Equal (new[] { .4f, .2f, .2f, .2f }, generator.SpawnOdds);
		generator = Generator ();
		generator.SpawnOdds = new float[4];
		generator.gameObject.SetActive (true);
		Run ("\n");
		// With all odds at zero, each of the four kinds gets an equal share.
		Assert.Equal (new[] { .25f, .25f, .25f, .25f }, generator.SpawnOdds);
	}

	[Fact]
	public void PowerupsSpawnBesideNoObstacleAndAwayFromShips () {
		PowerupGenerator generator = Generator ();
		LevelMaker level = generator.Level;
		// An obstacle in each of rows 0 to 8, which is no bar to the rest of the row
		level.Occupied.Clear ();
		for (int i = 0; i < 9; i++)
			level.Occupied.Add (new Vector2 (i, i));
		generator.MinDistFromPlayers = 3;
		generator.gameObject.SetActive (true);
		bool sharedRow = false;
		for (int n = 0; n < 20; n++) {
			Run ("x100\n");
			foreach (Powerup p in generator.GetComponentsInChildren<Powerup> ()) {
				// Adding (6, 5) turns a world position into a grid cell, so (0, -3) becomes (6,
				// 2); the spots a quarter unit to each side must all be free cells.
				Vector2 spot = (Vector2)p.transform.position + new Vector2 (6, 5);
				foreach (var (dx, dy) in new[] { (-.25f, 0f), (.25f, 0f), (0f, -.25f), (0f, .25f) })
					Assert.DoesNotContain (new Vector2 ((int)(spot.x + dx), (int)(spot.y + dy)), level.Occupied);
				for (int s = 1; s <= 2; s++)
					Assert.True ((Ship (s).transform.position - p.transform.position).sqrMagnitude >= 9);
				// A powerup below row 9 shares a row with an obstacle, which shows that an
				// obstacle blocks only its own cell.
				sharedRow |= spot.y < 9;
			}
		}
		Assert.True (sharedRow);
	}
}
