/*
 * Holds one GameObject per sound effect and plays or stops the AudioSource on it when asked; one
 * instance is reachable statically and survives scene loads.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public static SoundController instance;  
	      
	public GameObject btnSound;
	public GameObject GiftSound;
	public GameObject BalloonSound;
	public GameObject PowerUpSound;

	public GameObject CountDown;
	public GameObject HighJump;
	public GameObject CarHorn;



	public GameObject Cat;
	public GameObject Dog;
	public GameObject Turtle;
	public GameObject Owl;
	public GameObject GameOver;
	public GameObject Superman;

	// Use this for initialization
	void Start () {

		// instance stays null until this Start runs, so callers reached earlier have to check it.
		instance = this;
		// DontDestroyOnLoad keeps this object, and so the same instance, alive when a new scene
		// loads.
		DontDestroyOnLoad (gameObject);
	}

	public void PlayBtnSound(){
		// The AudioSource is looked up on every call; Play restarts the clip if it is already
		// playing, so rapid calls cut the sound short instead of layering it.
		btnSound.GetComponent<AudioSource> ().Play ();
	}

	public void PlayGiftSound(){

		GiftSound.GetComponent<AudioSource> ().Play ();

	}

	public void PlayBalloonSound(){

		BalloonSound.GetComponent<AudioSource> ().Play ();

	}

	public void PlayPowerUpSound(){

		PowerUpSound.GetComponent<AudioSource> ().Play ();  

	}

	public void PlayCountDown(){

		CountDown.GetComponent<AudioSource> ().Play ();  

	}

	public void StopCountDown(){

		// Stop ends a running countdown clip early.
		CountDown.GetComponent<AudioSource> ().Stop ();
	}

	public void PlayHighJump(){

		HighJump.GetComponent<AudioSource> ().Play (); 
	}

	public void PlayCarHorn(){

		CarHorn.GetComponent<AudioSource> ().Play (); 


	}
		 
	public void PlayCat(){
		Cat.GetComponent<AudioSource> ().Play ();
	}

	public void PlayDog(){
		Dog.GetComponent<AudioSource> ().Play ();
	}

	public void PlayTurtle(){
		Turtle.GetComponent<AudioSource> ().Play ();
	}

	public void PlayOwl(){
		Owl.GetComponent<AudioSource> ().Play ();
	}
	public void PlayGameOver(){
		GameOver.GetComponent<AudioSource> ().Play ();
	}

	public void PlaySuperman(){
		Superman.GetComponent<AudioSource> ().Play ();
	}
}
