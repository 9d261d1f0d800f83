using UnityEngine;

public class DontDestroyMusic : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Keeps this object when scenes load, so menu music carries over.
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
