using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelMaker : MonoBehaviour {
	public GameObject obstacle;

	public int Width = 12;
	public int Height = 10;

	public readonly List<Vector2> Occupied = new List<Vector2>();

	// Use this for initialization
	void Start () {
		GenerateLevel();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Builds the grid of obstacles and records occupied cells for powerup placement.
	/// </summary>
	void GenerateLevel(){
		// Just in case
		Occupied.Clear ();

		// Empty game object to stick in randomly-spawned obstacles
		GameObject obstacleParent = new GameObject();
		// Name it so we know what these are
		obstacleParent.name = "Obstacles";

		// Cell (x, y) sits at world (x - 6.5, y - 4.5); with 12 by 10 that is -6.5..4.5 by
		// -4.5..4.5.
		for (int x = 0; x < Width; x+=1) {
			for (int y = 0; y < Height; y+=1) {
				// Values 0 to 11; only 11 passes the check below, a 1 in 12 chance per cell.
				int xCheck = UnityEngine.Random.Range(0, 12);

				// Add some stuff in the middle of the map
				if (x == 7 || x == 8){
					// Row 5 stays empty apart from the fixed blocks at columns 7 and 8.
					if(y == 5){
						Occupied.Add(new Vector2(x, y));
						GameObject o = (GameObject)Instantiate(
							obstacle,
							new Vector3(-6.5f + x, -4.5f + y),
							Quaternion.identity);
						o.transform.parent = obstacleParent.transform;

						continue;
					}
				}

				// Eliminate random obstacles from the starting row
				if (y == 5) {
					continue;
				}

				// Probabilistically generate these things
				if (xCheck > 10) {
					Occupied.Add(new Vector2(x, y));
					GameObject o = (GameObject)Instantiate(
						obstacle,
						new Vector3(-6.5f + x, -4.5f + y),
						Quaternion.identity);
					o.transform.parent = obstacleParent.transform;
				}
			}
		}
	}
}
