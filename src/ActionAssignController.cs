using UnityEngine;

/// <summary>
/// One slot in the key-assignment list; while selected it blinks and captures the first typed
/// letter or digit into CharDisplay.
/// </summary>
public class ActionAssignController : MonoBehaviour {

	public TextMesh CharDisplay;
	public bool IsSelected;

	private MeshRenderer[] meshes;
	private float timer = 0f;

	// Use this for initialization
	void Start () {
		CharDisplay.text = string.Empty;
		meshes = GetComponentsInChildren<MeshRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (IsSelected) {
			// See whether they hit a backspace key
			if (Input.GetKeyDown (KeyCode.Backspace)) {
				// Show backspace feedback
				CharDisplay.text = "<";
				
				// Doing the blinking here will overwrite the <
				return;
			}

			// Blink period is 0.2 s: visible while timer is in [0.1, 0.2), hidden below 0.1.
			timer -= Time.deltaTime;
			
			// Make sure we're showing something
			if (timer <= 0) {
				timer += .2f;

				foreach (MeshRenderer r in meshes) {
					r.gameObject.SetActive (true);
				}
			} else if (timer < .1f) {
				// Hide the blinker
				foreach (MeshRenderer r in meshes) {
					r.gameObject.SetActive (false);
				}
			}

			// Check for new input
			string keyPress = Input.inputString;
			
			// If there is some input...
			if (!string.IsNullOrEmpty (keyPress)) {
				// Convert everythign to uppercase
				char value = char.ToUpperInvariant (keyPress [0]);
				
				// Check for alphanumeric characters.
				// Technicall means letters and numbers. Other punctuation doesn't count.
				if (char.IsLetterOrDigit (value)) {	
					// Only the first character of this frame's input is kept, so each slot holds
					// at most one uppercase letter or digit.
					CharDisplay.text = value + string.Empty;
				}
			}
		} else {
						
			// But there might have been a game start
			if (!meshes [0].gameObject.activeSelf) {
				foreach (MeshRenderer r in meshes) {
					r.gameObject.SetActive (true);
				}
			}
		}
	}
}
