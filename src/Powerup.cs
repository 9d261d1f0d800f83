using UnityEngine;

/// <summary>
/// The numeric values double as Player.powerUpState: RapidFire 1, TripleFire 2, QuadFire 3.
/// </summary>
public enum PowerupTypes { Health, RapidFire, TripleFire, QuadFire };

public class Powerup : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D other){
		Player p = other.GetComponent<Player> ();
		
		// Only touches players
		if (p == null)
			return;
		
		// Do a sound thing
		if (PickupSound != null)
			AudioSource.PlayClipAtPoint (PickupSound, transform.position);
		
		// Remove the powerup
		Destroy (this.gameObject);
		
		// Health sends EffectDuration cut to an int as the heal amount; healthBack plays no part.
		if (PowerupType == PowerupTypes.Health) {
			// Give 'em some lovin
			other.gameObject.BroadcastMessage("OnHealth",
				(int)EffectDuration,
				SendMessageOptions.DontRequireReceiver);
		}else {
			// The enum value goes straight into powerUpState.
			p.powerUpState = (int)PowerupType;
			p.powerupTime = EffectDuration;
		}
	}

	public PowerupTypes PowerupType;

	public AudioClip PickupSound;

	public float SecsToLive;

	// Only used for for timed powerups
	public float EffectDuration;

	void Update (){
		// SecsToLive of 0 or less means it never times out.
		if (SecsToLive > 0) {
			SecsToLive -= Time.deltaTime;
			
			// When the powerup runs out, destroy it
			if (SecsToLive <= 0){
				Destroy (this.gameObject);
			}
		}
	}

	public int healthBack = 25;
}
