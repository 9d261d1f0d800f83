/*
 * Runs the title menu: space or return goes from title to instructions, then loads the level
 * scene; C toggles credits only before the instructions show.
 */
using UnityEngine;

public class TitleEnter : MonoBehaviour {

	public GameObject title;
	public GameObject instructions;
	public GameObject credits;

	private bool inst;

	// Use this for initialization
	void Start () {
		inst = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("space") || Input.GetKeyDown ("return")) {
			// From credits, confirm returns to the title instead of advancing.
			if (credits.activeSelf) {
				credits.SetActive(false);
				title.SetActive(true);
			}else if (!inst) {
				inst = true;
				ShowInstructions();
			}else {
				Application.LoadLevel("level");
			}
		}

		// Show credits
		if (Input.GetKeyDown(KeyCode.C) && !inst) {
			bool isOn = credits.activeSelf;
			credits.SetActive (!isOn);
			title.SetActive(isOn);
		}
	}

	void ShowInstructions() {
		title.SetActive(false);
		instructions.SetActive(true);
	}
}
