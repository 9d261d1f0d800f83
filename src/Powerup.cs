using UnityEngine;

/// <summary>
/// One less than the value is Player.powerUpState: RapidFire 0 (plain shot), TripleFire 1, QuadFire 2.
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
		
		// Health heals by healthBack.
		if (PowerupType == PowerupTypes.Health) {
			// Give 'em some lovin
			other.gameObject.BroadcastMessage("OnHealth",
				healthBack,
				SendMessageOptions.DontRequireReceiver);
		}else {
			// Player.Fire takes 1 as the triple shot and 2 as the quad shot.
			p.powerUpState = (int)PowerupType - 1;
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
