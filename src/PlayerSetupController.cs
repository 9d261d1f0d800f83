using UnityEngine;

public class PlayerSetupController : MonoBehaviour {

	/// <summary>
	/// Done once the index passes the last slot.
	/// </summary>
	public bool IsDone { get { return (ix >= Assignments.Length); } }

	public bool IsP1Turn;
	public TextMesh P1Text;
	public TextMesh P2Text;
	public ActionAssignController[] Assignments;
	public AudioClip SelectClick;
	
	int ix = 0;

	public string GetControlString() {
		string result = string.Empty;
		for (int i = 0; i < Assignments.Length; i++)
			result += Assignments[i].CharDisplay.text;
		return result;
	}

	// Use this for initialization
	void Start () {
		// Assignments needs at least one entry or Start throws.
		Assignments[ix].IsSelected = true;
		P1Text.gameObject.SetActive (IsP1Turn);
		P2Text.gameObject.SetActive (!IsP1Turn);
	}
	
	// Update is called once per frame
	void Update () {
		// Allow empty inputs, because that's more graceful.
		// Or maybe there aren't more inputs.
		if (ix >= Assignments.Length || Assignments[ix].CharDisplay.text == string.Empty)
			return;

		// Play select click
		if (SelectClick != null) 
			AudioSource.PlayClipAtPoint (SelectClick, Vector3.zero);
		
		// If they hit backspace
		if (Assignments[ix].CharDisplay.text == "<") {
			// Clear the feedback
			Assignments[ix].CharDisplay.text = string.Empty;
			
			// Break the chain
			Assignments[ix].IsSelected = false;
			
			// Go back, if possible
			if (ix > 0) {
				// Backspace clears the previous slot too and selects it again.
				Assignments[ --ix ].CharDisplay.text = string.Empty;
			}
			
			// Turn the new confinement rules on
			Assignments[ix].IsSelected = true;
		} else {
			// Make sure they're not trying to use an already-used field
			for (int i = 0; i < ix; i++) {
				// A key already given to an earlier slot is dropped, so each slot gets a different
				// key.
				if (Assignments[i].CharDisplay.text == Assignments[ix].CharDisplay.text){
					Assignments[ix].CharDisplay.text = string.Empty;
					return;
				}
			}
			
			// If we got a canidate guy, move along
			ix++;
			
			// Check it again in case we're done
			Assignments [ix - 1].IsSelected = false;
			
			// If there's more to assign, move the assignment along
			if(ix < Assignments.Length){
				Assignments[ix].IsSelected = true;
			}
		}
	}
}
