using UnityEngine;

public class TitleGridMover : MonoBehaviour {

	public float speedX = 0.5f;
	public float speedY = 0.5f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Offset grows with time, so the texture has to repeat to scroll without end.
		renderer.material.SetTextureOffset("_MainTex", new Vector2(Time.time * speedX, Time.time * speedY));
	}
}
