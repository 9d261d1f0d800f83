using UnityEngine;

public class Blink : MonoBehaviour {

	private Color baseColor;
	private float blinkSpeed = 20.0f;
	
	// Use this for initialization
	void Start () {
		// Start reads the material color, so the renderer must exist before the first Update.
		baseColor = renderer.material.color;
	}
	// Update is called once per frame
	void Update () {
		// Alpha swings between 0 and 1; with blinkSpeed 20 one full cycle takes about 0.31 s.
		renderer.material.color = 
			new Color (
			baseColor.r, baseColor.g, baseColor.b,
			Mathf.Cos(Time.time * blinkSpeed) * 0.5f + 0.5f);
	}
}
