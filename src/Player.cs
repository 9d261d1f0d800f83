/*
 * Drives one player: once Go arrives, it copies its InputManager values each frame, pushes its
 * rigidbody, turns to face otherPlayer and fires a pattern chosen by powerUpState. OnHit messages
 * take damage and OnHealth messages heal, and both rescale the health bar. When health reaches
 * zero, OnDeath hides the sprite, and after deadDelay seconds it broadcasts OnWin to the
 * ControlRelay object with the other player's number, picked by this GameObject's name.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public bool canMove;

	public int maxHealth = 100;
	int curHealth;
	bool dead;
	public float deadDelay = 2.0f;
	float deadTime;
	bool gameOver;

	public float speed = 200f;
	public float rotSpeed = 200f;
	public float hitCooldown = 1.0f;
	float lastHit;

	float h;
	float v;
	bool fire;
	float rot;
	InputManager input;

	public GameObject healthBar;
	Vector3 healthbarSize;
	Vector3 healthbarPosition;

	public GameObject projectile;
	public Transform projSpawn;

	public int powerUpState;
	public float powerupTime;

	public AudioClip fireSound1;
	public AudioClip fireSound3;
	public AudioClip fireSound4;
	public AudioClip hitSound;
	public AudioClip deathSound;

	public float tripleShotAngle;

	public float quadShotAngle;
	public float quadRotSpeed;

	public GameObject otherPlayer;

	public GameObject deathParts;

	// Use this for initialization
	void Start () {
		canMove = false;

		lastHit = 0;
		dead = false;
		gameOver = false;
		curHealth = maxHealth;
		input = this.gameObject.GetComponent<InputManager>();

		// Default shot
		powerUpState = 0;

		// Cache this, for positional manipulation
		healthbarSize = healthBar.transform.localScale;
		healthbarPosition = healthBar.transform.position;
	}

	// Update is called once per frame
	void Update () {
		// Don't do anything until someone hits go
		if (!dead && canMove) {
			GetInputs ();
			Move ();	// movement is never ending
			
			if (fire) {
				Fire();
			}
			
			// Health only drops in OnHit, so death is noticed on a later frame, and only while
			// canMove is true.
			if (!dead && curHealth <= 0){
				OnDeath ();
			}
			
			// Deplete powerup time
			if (powerupTime > 0.0f){
				powerupTime -= Time.deltaTime;
				
				// Done with powerup?
				if (powerupTime <= 0.0f){
					powerUpState = 0;
				}
			}
		}

		// gameOver makes OnWin go out once; a GameObject named other than Player1 or Player2 sends
		// nothing.
		if (dead && !gameOver) {
			if(Time.time >= deadTime + deadDelay) {
				gameOver = true;

				if (this.gameObject.name == "Player1") {
					GameObject.Find("ControlRelay").BroadcastMessage("OnWin",
					                                                  2,
					                                                  SendMessageOptions.DontRequireReceiver);
				} else if (this.gameObject.name == "Player2") {
					GameObject.Find("ControlRelay").BroadcastMessage("OnWin",
					                                                  1,
					                                                  SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		// This runs every frame, even before Go and after death, so the quad pattern keeps
		// turning; with quadRotSpeed 90 it turns 90 degrees per second.
		quadShotAngle += Time.deltaTime * quadRotSpeed;
	}

	/// <summary>
	/// h and v are each -1, 0 or 1, and deltaTime scaling makes speed a force per second.
	/// </summary>
	void Move () {
		// Force is speed per second.
		this.rigidbody2D.AddForce (new Vector2 (speed * Time.deltaTime * h, speed * Time.deltaTime * v));

		// The forward axis is kept and up is pointed at otherPlayer, so transform.up always faces
		// the opponent, which is the direction Projectile moves.
		this.transform.localRotation = Quaternion.LookRotation(this.transform.forward, -1f*Vector3.Normalize(this.transform.position - otherPlayer.transform.position));
	}

	void GetInputs () {
		h = input.h;
		v = input.v;
		rot = input.rot;
		fire = input.fire;
	}

	/// <summary>
	/// powerUpState 0, 1 and 2 pick the single, triple and quad shot; any other value throws.
	/// </summary>
	void Fire () {
		// Generic shot
		if (powerUpState == 0) {
			FireOne (this.transform.localRotation);

			if (fireSound1 != null){
				AudioSource.PlayClipAtPoint(fireSound1, this.transform.position);
			}
		}else if (powerUpState == 1) {
			FireTriple ();

			// play sound, if we got one
			if (fireSound3 != null){
				AudioSource.PlayClipAtPoint(fireSound3, this.transform.position);
			}
		}else if (powerUpState == 2) {
			FireQuad ();

			// play sound, if we got one
			if (fireSound4 != null)
			AudioSource.PlayClipAtPoint(fireSound4, this.transform.position);
		}else
			throw new UnityException ("Unhandled powerUpState=" + powerUpState);
	}
	
	/// <summary>
	/// Starts one tripleShotAngle back and steps forward twice, so with 15 the shots go at -15, 0
	/// and +15 degrees.
	/// </summary>
	void FireTriple (){
		Quaternion orientation = this.transform.localRotation;
		Quaternion delta = Quaternion.Euler (0.0f, 0.0f, tripleShotAngle);
		Quaternion backUp = Quaternion.Euler (0.0f, 0.0f, -tripleShotAngle);
		
		// Back up to the first one
		orientation *= backUp;
		
		// Shoot three
		for (int i = 0; i < 3; i++) {
			FireOne (orientation);
			orientation *= delta;
		}
	}
	
	/// <summary>
	/// Four shots 90 degrees apart offset by quadShotAngle; with 30 they go at 30, 120, 210 and
	/// 300.
	/// </summary>
	void FireQuad (){
		Quaternion orientation = this.transform.localRotation;
		Quaternion delta = Quaternion.Euler (0.0f, 0.0f, 90.0f);
		
		// Turn to the first one
		orientation *= Quaternion.Euler (0.0f, 0.0f, quadShotAngle);
		
		// Shoot four
		for (int i = 0; i < 4; i++) {
			FireOne (orientation);
			orientation *= delta;
		}
	}
	
	void FireOne (Quaternion orientation) {
		GameObject proj =  (GameObject)Instantiate(projectile, projSpawn.position, orientation);
		// Setting creator keeps the projectile from hitting the player who fired it.
		proj.GetComponent<Projectile> ().creator = this.gameObject;
	}

	void OnHit(int dmg) {
		// A hit inside the cooldown is ignored completely, damage included; with lastHit 5.0 and
		// hitCooldown 1, hits up to time 6.0 do nothing.
		if (Time.time > lastHit + hitCooldown) {
			lastHit = Time.time;

			this.curHealth -= dmg;
			// Up faces the opponent, so the knockback pushes away from them.
			this.rigidbody2D.AddForce (transform.up * -140);
			iTween.ColorFrom(this.gameObject, Color.red, 1.0f);

			if (hitSound != null)
			AudioSource.PlayClipAtPoint (hitSound, this.transform.position);

			// Update the display
			if (curHealth > 0){
				// 10 of 100 health gives healthbarSize.y * 10 / 100.
				healthBar.transform.localScale = new Vector3(
					healthBar.transform.localScale.x,
					healthbarSize.y * curHealth/maxHealth,
					healthBar.transform.localScale.z);

				// Position it so it pins to the top
				healthBar.transform.position = new Vector3(
					healthBar.transform.position.x, 
					healthbarPosition.y - 0.005f * (healthbarSize.y - healthBar.transform.localScale.y),
					this.transform.position.z);
			} else {
				// At zero or below the bar is hidden instead of scaled.
				healthBar.transform.localScale = Vector3.zero;
			}
		}
	}

	void OnDeath() {
		// Fire death sound
		if (deathSound != null)
			AudioSource.PlayClipAtPoint (deathSound, this.transform.position);
		
		// Fire that emitter
		GameObject o = (GameObject)Instantiate(deathParts, this.transform.position, Quaternion.identity);
		// The particles take the player's sprite color.
		o.GetComponent<ParticleSystem> ().startColor = this.gameObject.GetComponent<SpriteRenderer> ().color;
		
		// HIDE EVRYHTING
		this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
		
		print ("dead");
		dead = true;
		deadTime = Time.time;
	}

	/// <summary>
	/// Go arrives as a message; until then Update skips input, movement and firing.
	/// </summary>
	void Go () {
		canMove = true;
	}
	
	void OnHealth(int amt){
		// Healing caps at maxHealth; with 90 of 100 and amt 25 the result is 100.
		if (curHealth + amt > maxHealth){
			curHealth = maxHealth;
		} else {
			curHealth += amt;
		}
		
		// Update the display
		healthBar.transform.localScale = new Vector3(
			healthBar.transform.localScale.x,
			healthbarSize.y * curHealth/maxHealth,
			healthBar.transform.localScale.z);
		
		// Position it so it pins to the top
		healthBar.transform.position = new Vector3(
			healthBar.transform.position.x, 
			healthbarPosition.y - 0.005f * (healthbarSize.y - healthBar.transform.localScale.y),
			this.transform.position.z);
	}
}
