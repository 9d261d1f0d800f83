using UnityEngine;

public class ParticleSort : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Draws the particles on the UI sorting layer so they show above sprites.
		particleSystem.renderer.sortingLayerName = "UI";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
