/*
 * Drives the runner: Start activates the animal named in PlayerPrefs, and after 2 s moveAnimal
 * sets startGame so Update moves it forward, turns it in 90° steps and clamps it between track
 * limits. Trigger callbacks react to what the player touches, calling other singletons for new
 * track, score and sounds and starting timed coroutines for power-ups. Those coroutines share
 * flags such as flying, fastRun, balloonMultiplier and the speeds, setting them on entry and
 * restoring them after a fixed wait. A car or barrier hit ends the run through PlayerDied, and
 * Continue resumes it in a cape flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Key and Value pairs set in the Inspector are copied into a dictionary in Start, mapping names
/// such as "Run" or "Jump" to this model's clip names.
/// </summary>
[Serializable]
public class AnimationName 
{
	public string Key;
	public string Value;
}

public class playerController : MonoBehaviour {

	/// <summary>
	/// Index 0 holds the BoxCollider and Rigidbody and parents effects; indexes 1 to 4 are the dog,
	/// cat, owl and turtle models.
	/// </summary>
	public GameObject[] animal;

	public AnimationName[] AnimationNames;

	public float animSpeed;
	public float currentanimSpeed;
	public float currentSpeed;

    public static GameObject SelectedPlayer;
	public Animation anim;
	public Transform target;
	public static bool startGame;

	public GameObject Cape;

    private bool isBringingBacktoDefaultYPos;
	bool left =false;
	bool right=false;
	bool gameover=false;
    ParticleSystem effects;
    public bool PowerUpCollected;

	float initialYPos;
	float maximumYPos;

	float speed =2.5f;

	int balloonMultiplier=1;

	float leftPosition=0.2f;
	float RPosition=-0.2f;
 
	  public static playerController instance;

	public GameObject gameOverScreen;

	private Dictionary<string, string> _animationNames = new Dictionary<string, string>();

	Animation selectedAnimator;

	BoxCollider boxCollision;

	private int TotalBalloonscountThoughoutGame=0;

	 float leftLimit;
	   float rightLimit;

	float startTime;
	/// <summary>
	/// angle is the target heading and prevAngle the heading before the current turn; Update lerps
	/// between them starting at startTime.
	/// </summary>
	float angle;
	float prevAngle;
	float rightangle;
	float rightprevAngle;
	/// <summary>
	/// once marks a requested turn for Update, which applies one 90° step and clears it.
	/// </summary>
	bool once = false;
	bool rightonce = false;


	float timeCounter =0;

	bool jumped = false;

	/// <summary>
	/// flying is static and stops jump and roll while true; it is also set on death.
	/// </summary>
	public static bool flying;
	/// <summary>
	/// While fastRun is true, car and barrier collisions do nothing; the speed booster and the
	/// shield set it.
	/// </summary>
	bool fastRun;
	float currentTime;

	GameObject RightTurn;
	GameObject LeftTurn;

		// Use this for initialization
		void Start () {
		// A duplicate Key would make Dictionary.Add throw.
		if (AnimationNames != null) {
		
			foreach (var a in AnimationNames) {
				_animationNames.Add (a.Key, a.Value);
			}
		}
		
		initialYPos = transform.position.y;
		maximumYPos = initialYPos + 1.05f;

		// moveAnimal sets startGame only after 2 s, so the player stands still until then.
		StartCoroutine (moveAnimal ());

		instance = this;
		// The stored name picks which model to activate and publish as SelectedPlayer;
		// selectedAnimator below is read from it.
		if (PlayerPrefs.GetString ("SelectedPlayer") == "dog") {
			animal [1].SetActive (true);
			SelectedPlayer = animal [1];
		} else if (PlayerPrefs.GetString ("SelectedPlayer") == "cat") {
			animal [2].SetActive (true);
			SelectedPlayer = animal [2];
		} else if (PlayerPrefs.GetString ("SelectedPlayer") == "owl") {
			animal [3].SetActive (true);
			SelectedPlayer = animal [3];
		} else if (PlayerPrefs.GetString ("SelectedPlayer") == "turtle") {
			animal [4].SetActive (true);
			SelectedPlayer = animal [4];

		}

		// RollPlayer resizes this collider on animal[0], not one on the chosen model.
		boxCollision = animal [0].GetComponent<BoxCollider> ();
		selectedAnimator = SelectedPlayer.GetComponent<Animation>();

		// IncreasePlayerSpeed is started once, here only.
		StartCoroutine (IncreasePlayerSpeed ());
			
	}

		private string GetAnimationName(string key) {
			// Throws KeyNotFoundException for a name missing from AnimationNames, so every name
			// used below must be mapped in the Inspector.
			if (!_animationNames.ContainsKey(key)) {throw new KeyNotFoundException ("key");}
			return _animationNames[key];
		}

		IEnumerator moveAnimal(){

			yield return new WaitForSeconds (2);

			// Only the model made active in Start gets its Run clip played.
			if (animal [1].activeSelf) {
				animal [1].GetComponent<Animation>().Play(GetAnimationName("Run"));
				anim[GetAnimationName("Run")].speed = animSpeed;
			}
			else if (animal [2].activeSelf) {
				animal [2].GetComponent<Animation>().Play(GetAnimationName("Run"));
				anim[GetAnimationName("Run")].speed = animSpeed;
			}
			else if (animal [3].activeSelf) {
				animal [3].GetComponent<Animation>().Play(GetAnimationName("Run"));
				anim[GetAnimationName("Run")].speed = animSpeed;
			}
			else if (animal [4].activeSelf) {
				animal [4].GetComponent<Animation>().Play(GetAnimationName("Run"));
				anim[GetAnimationName("Run")].speed = animSpeed;
			}
				
			// startGame gates Update and the death check in OnCollisionEnter.
			startGame = true;



		}

		void OnTriggerStay(Collider PlayerEnter){

			// While inside a track collider the lane limits are refreshed from Scene1.instance
			// each physics step, so Update clamps to the piece the player is on.
			if(PlayerEnter.gameObject.tag=="trackcollider" || PlayerEnter.gameObject.tag == "lefttrackcollider"){
			leftLimit = Scene1.instance.left;
			rightLimit = Scene1.instance.right;
				}

		// A turn needs the arrow key held inside the detector; clearing turnOnce stops later steps
		// in the same detector from queueing another turn until OnTriggerExit sets it back.
		if (PlayerEnter.gameObject.name == "turnDetector" && Input.GetKey(KeyCode.LeftArrow))
		    {
				ISLeftTurn();	
				turnOnce = false;
		   }

			if (PlayerEnter.gameObject.name == "rightturnDetector" && Input.GetKey(KeyCode.RightArrow))
		   {
				ISRightTurn();
				turnOnce = false;
		  }


		if (PlayerEnter.gameObject.name == "Jumpstart")
			   {
	                	AudioSource actionMusic = Camera.main.GetComponent<AudioSource>();
	                	if (actionMusic != null) {
	                		actionMusic.pitch = -0.35f;
	                	}
			      	      // Time runs at a fifth of normal speed until the player leaves
			      	      // Jumpstart.
			      	      Time.timeScale = 0.2f;
			   }


	}
		   /// <summary>
		   /// turnOnce is static, so one flag guards turns for every instance.
		   /// </summary>
		   public static bool turnOnce = true;	

		void OnTriggerExit(Collider col){
			if (col.gameObject.name == "rightturnDetector" || col.gameObject.name == "turnDetector") {
					turnOnce = true;
					// Leaving a turn detector also restores normal time scale.
					Time.timeScale = 1f;
				}
			if (col.gameObject.name == "Jumpstart"){
	                	Camera.main.GetComponent<AudioSource>().pitch = 1;
			      	 Time.timeScale = 1f;

			   }
		}	
		public void ISLeftTurn(){
		   // Does nothing while turnOnce is false; startTime starts the half-second lerp in
		   // Update.
		   if (turnOnce){
			
				right = false;
				left = true;
				once =true;
				startTime =Time.time;
		

			   }
		   }

		public void ISRightTurn(){

		if (turnOnce){
			

				 left = false;
				right = true;
				 once =true;
				startTime =Time.time;

			} 
		}

	   // detect hit from tracks, balloons, friends and powerups
	void OnTriggerEnter(Collider PlayerHit){

	    if(PlayerHit.gameObject.tag == "trackcollider"){
		 // Each tagged track piece passes its first child to
		 // EnvirnomentController.CreateNewTrack2, run as a coroutine on this object.
		 StartCoroutine(EnvirnomentController.instance.CreateNewTrack2(PlayerHit.transform.GetChild(0).gameObject));
				 }
	    if(PlayerHit.gameObject.tag == "lefttrackcollider"){
		 StartCoroutine(EnvirnomentController.instance.CreateNewTrack2(PlayerHit.transform.GetChild(0).gameObject));
		}
	   if(PlayerHit.gameObject.tag == "righttrackcollider"){
		 StartCoroutine(EnvirnomentController.instance.CreateNewTrack2(PlayerHit.transform.GetChild(0).gameObject));
			 	}

	   if (PlayerHit.gameObject.tag == "balloon") {

		
		SoundController.instance.PlayBalloonSound ();

		GameObject balloonHit = Instantiate (Resources.Load ("Particles/Balloon_hit") as GameObject);

			// The burst sits 0.1 left of and 0.43 above the balloon and is destroyed after 0.2 s;
			// the balloon itself is only deactivated.
			balloonHit.transform.position = new Vector3(PlayerHit.transform.position.x-0.1f,PlayerHit.transform.position.y+0.43f,PlayerHit.transform.position.z);
			balloonHit.GetComponent<ParticleSystem>().Play();
			Destroy(balloonHit,0.2f);
			PlayerHit.gameObject.SetActive (false);
			// Credits 1 balloon, or 2 while DoubleBalloonCount is running.
			ScoreManager.instance.BalloonCollected(balloonMultiplier);
		}

	   if (PlayerHit.gameObject.name == "2X item") {

		
		SoundController.instance.PlayPowerUpSound ();
		PowerUpCollected = true;
			StartCoroutine (DoubleBalloonCount ());


			PlayerHit.gameObject.SetActive (false);
		}

	   if (PlayerHit.gameObject.name == "immortal") {

		
		SoundController.instance.PlayPowerUpSound ();
		 PowerUpCollected = true;
		StartCoroutine (MakePlayerImmortal ());
		PlayerHit.gameObject.SetActive (false);
	} 

		if(PlayerHit.gameObject.name == "jumper_spring"){
			
			SoundController.instance.PlayHighJump();
			StartCoroutine(Longjump());
		}


	  if (PlayerHit.gameObject.name == "Cape_powerup_icon") {
	        	Debug.Log ("Hit powerup cape!");
		if (SoundController.instance != null) {
			SoundController.instance.PlaySuperman ();
		}

		
			PowerUpCollected = true;
			StartCoroutine (fly ());
			PlayerHit.gameObject.SetActive (false);
		}

		if(PlayerHit.gameObject.name == "CharaterToCollect"){

			SoundController.instance.PlayPowerUpSound ();	
			MakeAWord.instance.letterCollected();				
			// The collider hit sits two levels below the object that gets hidden.
			PlayerHit.transform.parent.parent.gameObject.SetActive(false);
		}

		if (PlayerHit.gameObject.tag == "FriendCollected") {

			SoundController.instance.PlayPowerUpSound ();	
			GameObject friendHit = Instantiate (Resources.Load ("Particles/Charater_Hit") as GameObject);
			friendHit.transform.position = PlayerHit.transform.position;
			friendHit.GetComponent<ParticleSystem>().Play();

			Destroy(friendHit,3f);
			Missions.instance.FriendMissionCompleted();
			PlayerHit.gameObject.SetActive (false);
		 }

			// A booster met during a boost (animSpeed 2) is passed over, so the speeds kept are the
			// unboosted ones.
			if (PlayerHit.gameObject.name == "speedBooster" && animSpeed != 2) {
				SoundController.instance.PlayPowerUpSound ();	

           		 	 PowerUpCollected = true;
				// Saving first lets speedBoosters put the run back: with speed 3 and animSpeed
				// 1.04, the boost sets 25 and 2 and restores 3 and 1.04 after 1.82 s.
				currentanimSpeed = animSpeed;
				currentSpeed = speed;
			
					
				speed = 25f;
				animSpeed = 2;
					
				StartCoroutine (speedBoosters (currentSpeed,currentanimSpeed));
			}
		}

		//code for playerdied
		void OnCollisionEnter(Collision collision){


			if (collision.gameObject.tag == "HitByCar" || collision.gameObject.tag == "Barrier") {
				// During a boost or the shield fastRun is true and the hit is ignored; clearing
				// startGame stops Update and later death handling, and flying = true blocks jump
				// and roll during the death animation.
				if (startGame && !fastRun) {
					SoundController.instance.PlayGameOver ();	
					startGame = false;
					flying = true;
					GameObject	hit = Instantiate (Resources.Load ("Particles/Boom") as GameObject);
					// The explosion is parented to animal[0] so it follows the player, and is
					// removed after 3 s.
					hit.transform.parent = animal [0].transform;
					hit.transform.position = new Vector3(SelectedPlayer.transform.position.x,SelectedPlayer.transform.position.y+0.23f,SelectedPlayer.transform.position.z);
					hit.GetComponent<ParticleSystem> ().Play ();
					Destroy (hit, 3f);

					StartCoroutine (PlayerDied ());
				}
			}
		}

	   //update method for moving player
	   void Update () {
			
		if (startGame) {
				
				// Reapplied every frame so speed changes from power-ups and IncreasePlayerSpeed
				// reach the run cycle.
				anim[GetAnimationName("Run")].speed = animSpeed;

				// A queued turn is applied once: from angle 0 a left turn sets prevAngle 0 and
				// angle -90.
				if(once){
					prevAngle = angle;
				     if(left){
						angle -= 90;
				    }
				    else if(right){
					    angle += 90;
				          }

					once =false;
				}

			// Mathf.Lerp clamps its factor to 0..1, so (Time.time - startTime) * 2 completes the
			// turn in 0.5 s and then holds the heading at angle.
			transform.localEulerAngles = new Vector3(0,Mathf.Lerp(prevAngle,angle,(Time.time-startTime)*2),0);
			// Both Translate calls move in local space and each adds Time.deltaTime * speed
			// forward, so forward motion per frame is twice that; sideways input comes from the
			// keyboard axis (times 3) and device tilt (times 7).
			transform.Translate(new Vector3(Input.GetAxisRaw("Horizontal")*Time.deltaTime*3,0,Time.deltaTime*speed));
			transform.Translate(new Vector3(Input.acceleration.x*Time.deltaTime*7,0,Time.deltaTime*speed));

				// localEulerAngles.y is reported in 0..360, so a heading of -90 reads as 270; the
				// ±1° bands around 270, 180, 90 and 0 choose the axis to clamp, z at 90 and 270
				// and x at 0 and 180.
				if(transform.localEulerAngles.y < 271 && transform.localEulerAngles.y>269 ){

					// Which limit is the lower bound depends on their order, so when leftLimit
					// exceeds rightLimit the comparisons are flipped.
					if(leftLimit < rightLimit ){
						
							if(transform.position.z< leftLimit){
									transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,leftLimit);
							    }
					       if(transform.localPosition.z > rightLimit){
						     transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,rightLimit);

					       }
					}
					else {
					     	 if(transform.position.z > leftLimit){
					          transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,leftLimit);
				    	   }
			         	 if(transform.localPosition.z < rightLimit){
				         transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,rightLimit);

					    }
				 	}  
				}

				if(transform.localEulerAngles.y < 181 && transform.localEulerAngles.y>179){
				    	 if(leftLimit < rightLimit){

							 if(transform.localPosition.x<leftLimit){
							  transform.localPosition = new Vector3(leftLimit,transform.localPosition.y,transform.localPosition.z);
						   }
					
						 if(transform.localPosition.x>rightLimit){
							transform.localPosition = new Vector3(rightLimit,transform.localPosition.y,transform.localPosition.z);
							}	
				    	}
						else {
							    if(transform.localPosition.x>leftLimit){
									transform.localPosition = new Vector3(leftLimit,transform.localPosition.y,transform.localPosition.z);

								}
								if(transform.localPosition.x<rightLimit){
									transform.localPosition = new Vector3(rightLimit,transform.localPosition.y,transform.localPosition.z);

								}
							}
				}


				// Same z clamp as at 270, for the opposite heading.
				if(transform.localEulerAngles.y < 91 && transform.localEulerAngles.y>89 ){

					if(leftLimit < rightLimit ){
						  if(transform.position.z< leftLimit){
					       transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,leftLimit);
				    	}
					     if(transform.localPosition.z > rightLimit){
					     transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,rightLimit);

				    	}
					}
					else {
				     	 if(transform.position.z > leftLimit){
				          transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,leftLimit);

				    	}
			         	 if(transform.localPosition.z < rightLimit){
				         transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,rightLimit);

				    	}
					}  
				     
					
				}

					// localEulerAngles.y is never negative, so the band around 0 is below 1 or above 359.
					if(transform.localEulerAngles.y < 1 || transform.localEulerAngles.y > 359){

						if(leftLimit < rightLimit){

							if(transform.localPosition.x<leftLimit){
							transform.localPosition = new Vector3(leftLimit,transform.localPosition.y,transform.localPosition.z);
							}
							if(transform.localPosition.x>rightLimit){
							transform.localPosition = new Vector3(rightLimit,transform.localPosition.y,transform.localPosition.z);

						    }	
						}
						else{
							
						    if(transform.localPosition.x>leftLimit){
							transform.localPosition = new Vector3(leftLimit,transform.localPosition.y,transform.localPosition.z);
							}
							if(transform.localPosition.x<rightLimit){
							transform.localPosition = new Vector3(rightLimit,transform.localPosition.y,transform.localPosition.z);

						    }
						}

						  

					}
					
				// GetKeyDown is true only in the frame the key goes down, so a held key jumps or rolls
				// once.
				if (Input.GetKeyDown (KeyCode.UpArrow)) {
					isBringingBacktoDefaultYPos = false;
					StartCoroutine (jumpPlayer ());
				}

				if (Input.GetKeyDown (KeyCode.DownArrow)) {
					isBringingBacktoDefaultYPos = false;
					StartCoroutine (RollPlayer ());
				}
			}
	   }

	//Increase player speed once after 20 seconds (Difficulity)
	public IEnumerator IncreasePlayerSpeed(){

		yield return new WaitForSeconds (20);
		   // Runs once: 20 s after Start, speed 2.5 becomes 3.0 and animSpeed rises by 0.02 unless
		   // a boost holds it at 2; during a boost speed is 25, so it is not raised.
		   if(speed<=6){
		      speed= speed+0.5f;
		   }
		  if(animSpeed != 2){
		   animSpeed= animSpeed+0.02f;
		   }
		// The coroutine then ends without further effect.
		yield return new WaitForSeconds(1);

	   }

	//code for Jumping
	public IEnumerator jumpPlayer(){
	    
		if(!flying){
		// The Roll clip plays during the rise while the wait uses the Jump clip's length minus 0.5
		// s; MoveBy only lifts by 2.3, with no downward move here.
		selectedAnimator.Play(GetAnimationName("Roll"));
		iTween.MoveBy(gameObject, iTween.Hash("y", 2.3f, "easeType", "easeOutQuad"));
		yield return new WaitForSeconds(selectedAnimator.GetClip(GetAnimationName("Jump")).length - 0.5f);
		selectedAnimator.Play(GetAnimationName("Run"));

		}
	}

	//code for Roll
	public IEnumerator RollPlayer(){
		
		if(!flying){
		selectedAnimator.Play(GetAnimationName("Duck"));
		// A low box (height 0.11 against 0.42) lasts for the Duck clip; the end writes back fixed
		// values, not the ones the collider had before.
		boxCollision.center = new Vector3 (0.03f,0.025f,-0.16f);
		boxCollision.size = new Vector3 (0.17f,0.11f,0.32f);
		yield return new WaitForSeconds(selectedAnimator.GetClip(GetAnimationName("Duck")).length);
		boxCollision.center = new Vector3 (0.00153f,0.2022f,0.02f);
		boxCollision.size = new Vector3 (0.16f,0.42f,0.17f);
		selectedAnimator.Play(GetAnimationName("Run"));
		
		}
	}    	

	// if hit the jumper spring make player jump high
	public IEnumerator Longjump(){

		// The model is turned from 100° short of its heading back to it over 1 s while the body
		// moves 9 up and 6 forward.
		float Currentangle = SelectedPlayer.transform.localEulerAngles.y-100;
		selectedAnimator.Play(GetAnimationName("Jump"));
		iTween.MoveBy (gameObject, iTween.Hash ("y",9f,"z",6f,"easeType","LinearTween"));
		iTween.RotateFrom (SelectedPlayer, iTween.Hash ("y",Currentangle,"time",1f,"easeType","easeOutQuad"));

		yield return new WaitForSeconds(selectedAnimator.GetClip(GetAnimationName("Jump")).length);
		selectedAnimator.Play(GetAnimationName("Run"));
	}

	// if collected powerUp (cape) make player fly for 9 seconds
	public IEnumerator fly(){

		flying = true;
		Cape.SetActive (true);
		// With gravity off on animal[0] the 7-unit rise holds for the 9 s flight, and flying
		// blocks jump and roll meanwhile.
		animal [0].GetComponent<Rigidbody> ().useGravity = false;
		selectedAnimator.Play (GetAnimationName("Flying"));

		iTween.MoveBy (gameObject, iTween.Hash ("y",7f,"easeType","LinearTween"));
		iTween.RotateFrom (SelectedPlayer, iTween.Hash ("z",180,"time",1f,"easeType","easeOutQuad"));
		// The red bar shrinks from x 3 back to its own size over the same 9 s as the flight; the
		// other power-ups use it with their own durations.
		iTween.ScaleFrom(UImanager.instance.MiddleRedBar.gameObject,iTween.Hash("x",3.0f,"time",9f,"easeType","easeOutQuad"));
		yield return new WaitForSeconds (9f);
		flying = false;
		PowerUpCollected = false;
		animal[0].GetComponent<Rigidbody>().useGravity = true;
		// The cape stays visible one more second after gravity returns.
		yield return new WaitForSeconds(1);
		Cape.SetActive(false);
		selectedAnimator.Play (GetAnimationName("Run"));
	}

	//if collected powerUp (speed booster) make player run faster
	public IEnumerator speedBoosters(float Currentspeed, float CurrentAnimSpeed){

		Camera.main.GetComponent<AudioSource>().pitch = 1.5f;
			fastRun=true;
		      	// GameObject.Find returns only active objects and the first name match; disabling
		      	// these detectors stops turns during the boost, and the same references reactivate
		      	// them.
		      	RightTurn = GameObject.Find ("rightturnDetector") ;
			LeftTurn = GameObject.Find ("turnDetector");
			RightTurn.SetActive(false);
			LeftTurn.SetActive(false);

			 iTween.ScaleFrom(UImanager.instance.MiddleRedBar.gameObject,iTween.Hash("x",3.0f,"time",1.8f,"easeType","easeOutQuad"));
		// The 1.82 s wait just outlasts the 1.8 s bar animation.
		yield return new WaitForSeconds (1.82f);

		Camera.main.GetComponent<AudioSource>().pitch = 1.0f;
			fastRun=false;
			RightTurn.SetActive(true);
			LeftTurn.SetActive(true);
			speed = Currentspeed;
			animSpeed = CurrentAnimSpeed;
			PowerUpCollected = false;
	}

	// if collected powerUp (2x balloon) double the balloon count
	public IEnumerator DoubleBalloonCount(){

		// While this is 2, each balloon in OnTriggerEnter credits 2 to ScoreManager.
		balloonMultiplier =2;
		iTween.ScaleFrom(UImanager.instance.MiddleRedBar.gameObject,iTween.Hash("x",3.0f,"time",9f,"easeType","easeOutQuad"));
		yield return new WaitForSeconds (9f);
		PowerUpCollected = false;
		balloonMultiplier = 1;
	}

	// if collected powerUp (shield) make player immortal
	public IEnumerator MakePlayerImmortal(){


		// fastRun makes OnCollisionEnter ignore cars and barriers for the 9 s.
		fastRun= true;
		GameObject shield = Instantiate (Resources.Load ("Particles/Player_Shield") as GameObject);
		// Parenting to animal[0] keeps the shield on the player; Stop followed by a 3 s Destroy
		// lets the particles fade out.
		shield.transform.parent = animal[0].transform;
		shield.transform.position = new Vector3(SelectedPlayer.transform.position.x,SelectedPlayer.transform.position.y+0.23f,SelectedPlayer.transform.position.z);
		shield.GetComponent<ParticleSystem> ().Play ();

		iTween.ScaleFrom(UImanager.instance.MiddleRedBar.gameObject,iTween.Hash("x",3.0f,"time",9f,"easeType","easeOutQuad"));

		yield return new WaitForSeconds (9);
		shield.GetComponent<ParticleSystem> ().Stop ();
		Destroy(shield,3f);
		PowerUpCollected = false;
		fastRun = false;

	}

	//code for player hit by car
	public IEnumerator PlayerDied(){

		selectedAnimator.Stop(GetAnimationName("Run"));
		selectedAnimator.Play (GetAnimationName("Hit"));
		// Waits for the Hit clip less 0.3 s before freezing the Animation and showing game over.
		yield return new WaitForSeconds(selectedAnimator.GetClip(GetAnimationName("Hit")).length-0.3f);
		selectedAnimator.enabled = false;
		flying = false;
		// Cancelling the named repeating call freezes the distance counter; Continue restarts it.
		ScoreManager.instance.CancelInvoke ("Distance");
		GameController.instance.GameOver();
		gameOverScreen.SetActive(true);
	}

	//code for continuing the run with the cape power-up after game over
	 public void Continue(){
		selectedAnimator.enabled = true;
		selectedAnimator.Stop(GetAnimationName("Hit"));
		selectedAnimator.Play(GetAnimationName("Run"));
		gameOverScreen.SetActive (false);
		UImanager.instance.gameover.SetActive (false);
		// Undoes PlayerDied: the Animation is re-enabled and startGame resumes Update, then fly
		// sets flying again for the 9 s gravity-free flight, and the distance timer restarts after
		// 2 s.
		startGame = true;
		flying = false;
		SoundController.instance.PlaySuperman ();	
		PowerUpCollected = true;
		StartCoroutine (fly ());
		ScoreManager.instance.InvokeRepeating ("Distance", 2f, 0.25f);

	}

}
