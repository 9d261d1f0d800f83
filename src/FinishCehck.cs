using UnityEngine;

/// <summary>
/// Shows the winner screen and returns to the title on Space or Enter.
/// </summary>
public class FinishCehck : MonoBehaviour {

	public GameObject finishScreen;
	public GameObject obstacles;
	public GameObject level;
	public GameObject text;

	private bool endState;

	// Use this for initialization
	void Start () {
		endState = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Go back to the title once the winner screen is up
		if (endState) {
			if (Input.GetKeyDown ("space") || Input.GetKeyDown ("return")) {
				Application.LoadLevel("title");
			}
		}
	}

	/// <summary>
	/// Called by name through BroadcastMessage from Player, with the winner's number.
	/// </summary>
	void OnWin(int player) {
		// Hide level
		level.SetActive(false);

		// Hide powerups
		this.GetComponent<ControlRelay> ().powGen.gameObject.SetActive (false);

		// Hide obstacles
		GameObject.Find("Obstacles").SetActive(false);

		// Enable text screen
		finishScreen.SetActive ( true );
		text.GetComponent<TextMesh> ().text = "Player " + player + " Wins";

		// Make sure update loop knows to wait for keypresses
		endState = true;
	}
}
