using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the setup flow in order: player 1 keys, player 2 keys, ready splash, countdown, then match.
/// </summary>
public class ControlRelay : MonoBehaviour {

	bool p1Set;
	bool p2Set;

	bool splashScreen;

	bool showingGame;

	bool p1Ready;
	bool p2Ready;

	public GameObject pContPrefab;
	GameObject setup1;
	GameObject setup2;

	PlayerSetupController pController1;
	PlayerSetupController pController2;

	string p1String;
	string p2String;

	string[] p1Controls;
	string[] p2Controls;

	public GameObject level;

	public InputManager p1Input;
	public InputManager p2Input;
	
	public PowerupGenerator powGen;

	public GameObject three;
	public GameObject two;
	public GameObject one;
	public GameObject go;

	public GameObject keyBoardScreen;

	public GameObject menuMusic;

	public AudioClip countdownSound;
	public AudioClip goSound;
	public AudioClip readySound;

	public AudioClip[] music;

	public GameObject p1ReadyObj;
	public GameObject p2ReadyObj;
	
	// Use this for initialization
	void Start () {
		menuMusic = GameObject.Find("FuckingMenuMusic");

		p1Set = false;
		p2Set = false;
		splashScreen = false;
		showingGame = false;
		p1Ready = false;
		p2Ready = false;

		// Player 2 setup only starts once player 1 is done, so SetUpPlayer(1) must come first.
		SetUpPlayer(1);
		p1Controls = new string[4];
		p2Controls = new string[4];
	}
	
	// Update is called once per frame
	void Update () {
	
		if (!p1Set) {
			// Player 1 is setting it up
			if (pController1.IsDone) {
				p1String = pController1.GetControlString();
				print (p1String);
				p1Set = true;
				Destroy (setup1);
				
				// Now set up the other one
				SetUpPlayer (2);
			}
		} else if (!p2Set) {
			// Player 1 is done, player2 is getting setup
			if (pController2.IsDone){
				// Easy-ish
				// If this is the last one in the chain, tell the other guys

				p2String = pController2.GetControlString();
				print(p2String);

				Destroy (setup2);
				p2Set = true;

				ShowSplashScreen();
				// RelayControls needs both strings, so it has to run after player 2 is done.
				RelayControls();
			}
		} else if (splashScreen) {	// Everybody is setup and we're waiting for both of them to navigate the splash screen.
			// If P1 is ready, make sure we know about it
			if (Input.GetKeyDown("q")){
				p1Ready = true;
				p1ReadyObj.SetActive(true);
				if (readySound != null){
					AudioSource.PlayClipAtPoint(readySound, Vector3.zero);
				}
			}
			// If P2 is ready, make sure we know about it
			if (Input.GetKeyDown("[9]")){
				p2Ready = true;
				p2ReadyObj.SetActive(true);
			}
			
			// Now if both are ready, show the level
			if (p1Ready && p2Ready && !showingGame) ShowLevel();
		}
	}
	
	// Sets up the respective player.
	// Note: This assumes the players are setup in order 1 then 2.
	// If they're not, undefined behavior will result.
	void SetUpPlayer(int playerNum){
		if (playerNum == 1){
			setup1 = (GameObject)Instantiate(pContPrefab, Vector3.zero, Quaternion.identity);
			pController1 = setup1.GetComponent<PlayerSetupController>();
			// Only player 1's controller sets IsP1Turn, which picks which prompt text it shows.
			pController1.IsP1Turn = true;
		} else if (playerNum == 2) {
			setup2 = (GameObject)Instantiate(pContPrefab, Vector3.zero, Quaternion.identity);
			pController2 = setup2.GetComponent<PlayerSetupController>();
		}
	}
	
	void ShowSplashScreen (){
		// Show the screen
		keyBoardScreen.SetActive(true);
		
		// Make sure it knows we're active
		splashScreen = true;
	}
	
	void ShowLevel (){
		// Kill the menu music
		Destroy (menuMusic);
		
		// Make sure we dont do this repeatedly
		showingGame = true;
		
		// Disable the controller screen
		keyBoardScreen.SetActive (false);
		
		// Enable the level mess
		level.SetActive (true);
		
		// Enable the powerup generator
		powGen.gameObject.SetActive (true);
		
		// Kick off the countdown stuff
		ShowThree ();
	}
	
	/// <summary>
	/// Player 1's typed keys go to p1Input and player 2's to p2Input. Each string fills at most 4
	/// slots; a longer one throws here.
	/// </summary>
	void RelayControls () {
		for (int i = 0; i < p1String.Length; i++) {
			// Input.GetKey takes lowercase key names, so the uppercase display letters are
			// lowered.
			p1Controls[i] = p1String.Substring(i, 1).ToLower();
		}
		p1Input.chars = p1Controls;
		
		for (int i = 0; i < p2String.Length; i++) {
			p2Controls[i] = p2String.Substring(i, 1).ToLower();
		}
		p2Input.chars = p2Controls;
	}
	
	/// <summary>
	/// The countdown chains through iTween oncomplete callbacks: ShowThree, ShowTwo, ShowOne,
	/// ShowGo, Go, each 1.5 s.
	/// </summary>
	void ShowThree (){
		// Show three
		three.SetActive (true);
		
		// Animate it
		Hashtable anims = new Hashtable ();
		anims.Add ("scale", new Vector3 (.1f, .1f, .1f));
		anims.Add ("target", three);
		anims.Add ("time", 1.5f);
		// oncomplete is called by name on this object, so renaming ShowTwo breaks the chain.
		anims.Add ("oncomplete", "ShowTwo");
		anims.Add ("oncompletetarget", gameObject);
		iTween.ScaleTo (three, anims);
		
		// play sound, if we got one
		if (countdownSound != null)
			AudioSource.PlayClipAtPoint (countdownSound, Vector3.zero);			
		}
		
		void ShowTwo (){
			print ("show2");
		// Show two
		three.SetActive (false);
		two.SetActive (true);
		
		// Animate
		Hashtable anims = new Hashtable ();
		anims.Add ("scale", new Vector3 (.1f, .1f, .1f));
		anims.Add ("target", two);
		anims.Add ("time", 1.5f);
		anims.Add ("oncomplete", "ShowOne");
		anims.Add ("oncompletetarget", gameObject);
		iTween.ScaleTo (two, anims);
		
		// play sound, if we got one
		if (countdownSound != null)
			AudioSource.PlayClipAtPoint (countdownSound, Vector3.zero);
	}
	
	void ShowOne (){
		// Show one
		two.SetActive (false);
		one.SetActive (true);
		
		// Animate
		Hashtable anims = new Hashtable ();
		anims.Add ("scale", new Vector3 (.1f, .1f, .1f));
		anims.Add ("target", one);
		anims.Add ("time", 1.5f);
		anims.Add ("oncomplete", "ShowGo");
		anims.Add ("oncompletetarget", gameObject);
		iTween.ScaleTo (one, anims);
		
		// play sound, if we got one
		if (countdownSound != null)
			AudioSource.PlayClipAtPoint (countdownSound, Vector3.zero);
	}
	
	void ShowGo (){
		// Show go
		one.SetActive (false);
		go.SetActive (true);
		
		// Animate
		Hashtable anims = new Hashtable ();
		anims.Add ("scale", new Vector3 (.1f, .1f, .1f));
		anims.Add ("target", go);
		anims.Add ("time", 1.5f);
		anims.Add ("oncomplete", "Go");
		anims.Add ("oncompletetarget", gameObject);
		iTween.ScaleTo (go, anims);
		
		// Start players
		p1Input.gameObject.SendMessage ("Go");
		p2Input.gameObject.SendMessage ("Go");
		
		// play sound, if we got one
		if (goSound != null)
			AudioSource.PlayClipAtPoint (goSound, Vector3.zero);
	}
	
	/// <summary>
	/// Picks a random track only if any are assigned; an empty array leaves the game silent.
	/// </summary>
	void Go (){
		// Kill major hardstyle countdown
		go.SetActive (false);
		
		// Play the music, if we have some
		if (music.Length > 0) {
			// Pluck a song
			audio.clip = music[Random.Range(0, music.Length)];
			
			audio.Play ();
		}
	}
}
