/*
 * Moves along its own up axis at speed units per second and removes itself after destroyTime
 * seconds or on its first hit.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

	public float speed = 100.0f;

	public float destroyTime = 10.0f;
	float spawnTime;

	public int damage = 10;

	public int projType;

	public GameObject creator;

	// Use this for initialization
	void Start () {
		spawnTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.position = this.transform.position + (this.transform.up * speed * Time.deltaTime);

		if (Time.time >= spawnTime + destroyTime) {
			Destroy(this.gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		// Passes through its creator and powerups; anything else gets OnHit with damage, which
		// Player handles.
		if (other.gameObject != creator && other.GetComponent<Powerup>() == null){
			other.gameObject.BroadcastMessage("OnHit",
			                           damage,
			                           SendMessageOptions.DontRequireReceiver);
			Destroy(this.gameObject);
		}
	}
}
