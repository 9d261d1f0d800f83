/*
 * Reads the player's keys into axis values each frame: chars holds four key names, and fire is
 * true only on the frame fireButton goes down.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

	public string[] chars;

	int up;
	int down;
	int left;
	int right;
	int rLeft;
	int rRight;

	public float h;
	public float v;
	public float rot;
	public bool fire;

	public string fireButton = "q";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Index 2 drives up and 3 drives down; if both are held they cancel to 0.
		up = Input.GetKey(chars[2]) ? 1 : 0;
		down = Input.GetKey(chars[3]) ? -1 : 0;
		v = up + down;

		left = Input.GetKey(chars[0]) ? -1 : 0;
		right = Input.GetKey(chars[1]) ? 1 : 0;
		h = left + right;

		fire = Input.GetKeyDown(fireButton);
	}
}
