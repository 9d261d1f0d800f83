using UnityEngine;

public class PowerupGenerator : MonoBehaviour {

	public LevelMaker Level;

	public Powerup[] PowerupPrefabs;
	public float[] SpawnOdds;

	float nextSpawn = 0.0f;
	public float MinTimeToSpawn;
	public float MaxTimeToSpawn;

	public float MinDistFromPlayers;

	Player[] players;

	/// <summary>
	/// Children are the spawned powerups, since onSpawnPowerup parents them here.
	/// </summary>
	void OnDonePlaying (){
		// Turn off the powerup generator
		this.gameObject.SetActive (false);

		// Kill all powerups
		foreach (Transform t in transform) {
			Destroy (t.gameObject);
		}
	}

	Vector2 getSpawnLocation() {
		Vector2 result = Vector2.zero;
		// Vector2.zero means rejected; the loop keeps trying and never ends if every spot is
		// refused.
		while(result == Vector2.zero) {
			result = new Vector2(Random.value * Level.Width, Random.value * Level.Height);

			// Find spaces that are occupied
			for(int i = 0; i < Level.Occupied.Count && result != Vector2.zero; i++) {
				// Check the four neighbors of the occupied square we can touch
				for(int j = 0; j < 4 && result != Vector2.zero; j++) {
					int xWatch;
					int yWatch;

					if(j < 2) {
						// The squares for the y coordinate, x coordinate is +- 1
						xWatch = (int)(result.x + .25f * (j * 2 - 1)); // (0 -> -1.0), (1 -> 1.0)
						yWatch = (int)result.y;
					} else {
						// The squares for the x coordinate, y coordinate is +- 1
						xWatch = (int)result.x;
						yWatch = (int)(result.y + .25f * (j == 2 ? 1.0f : -1.0f)); // (0 -> 1.0), (1 -> -1.0)
					}

					// If you're found, get no candy
					if(Level.Occupied[i].x == xWatch && Level.Occupied[i].y == yWatch) {
						result = Vector2.zero;
					}
				}
			}

			// Don't spawn too close to the players
			float dist2 = MinDistFromPlayers * MinDistFromPlayers;

			for (int i = 0; i < players.Length && result != Vector2.zero; i++) {
				// Cull if too close
				if ((players[i].transform.position - (Vector3)(result - new Vector2(Level.Width, Level.Height) * .5f)).sqrMagnitude < dist2)
					result = Vector2.zero;
			}
		}

		return result;
	}

	void onSpawnPowerup() {
		// A 2 to 6 range gives the next delay anywhere between 2 and 6 seconds.
		nextSpawn = Mathf.Lerp (MinTimeToSpawn, MaxTimeToSpawn, Random.value);

		// The text books say that one can only getValue [0,1) random, but I can't confirm or deny
		float picker = Random.value;
		int i = 0;
		// Walks the odds that add up to 1; odds {0.5, 0.3, 0.2} and picker 0.7 give index 1.
		while (picker > SpawnOdds[i]){
			picker -= SpawnOdds[i];
			i++;
		}

		// Shifts from grid space toward world space centered on the origin: 12 by 10 shifts by (6,
		// 5).
		Vector2 levelSize = new Vector2 (Level.Width, Level.Height) * .5f;

		GameObject go = Instantiate (PowerupPrefabs[i].gameObject, 
			getSpawnLocation() - levelSize,
			Quaternion.identity) as GameObject;
		go.transform.parent = transform;
	}

	// Use this for initialization
	void Start () {
		if (MinTimeToSpawn <= 0)
			throw new UnityException ("MinTimeToSpawn wasn't set.");
		if (MaxTimeToSpawn <= 0)
			throw new UnityException ("MaxTimeToSpawn wasn't set.");

		if (MinTimeToSpawn > MaxTimeToSpawn)
			throw new UnityException ("Min time greater than Max?");

		if (PowerupPrefabs.Length < 1)
			throw new UnityException ("No powerup prefabs given.");
		if (SpawnOdds.Length != PowerupPrefabs.Length)
			throw new UnityException("SpawnOdds must have the same number of array entries as PowerUpPrefabs.");

		// Make sure the spawn odds don't blowup for bad input
		float total = 0f;
		for (int i = 0; i < SpawnOdds.Length; i++) {
			total += SpawnOdds[i];
		}
		for (int i = 0; i < SpawnOdds.Length; i++) {
			// Scales the odds to add up to 1; all zero gives each an equal share.
			SpawnOdds[i] = (total == 0 ? 1.0f / SpawnOdds.Length : SpawnOdds[i] / total);
		}

		// First time until the next spawn
		nextSpawn = Mathf.Lerp (MinTimeToSpawn, MaxTimeToSpawn, Random.value);

		// Cache the players for faster delivery later
		players = Level.GetComponentsInChildren<Player> (true);
	}
	
	// Update is called once per frame
	void Update () {
		// Show the next powerup when the time is right.
		if ((nextSpawn -= Time.deltaTime) <= 0) {
			onSpawnPowerup();
		}
	}
}
