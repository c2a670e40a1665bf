/*
 * Drives the in-game UI: shows the defeated animal for the saved SelectedPlayer, steps through the
 * tutorial panels, swaps canvases on game over, and handles pause, resume with a countdown,
 * restart and going home. Update polls the gameover canvas and playerController's PowerUpCollected
 * each frame. Pause sets timeScale to 0, and resume restores it only when CountDown ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///    Controling every thing which is in the game!!! !!!!!!!!! (:
/// </summary>
public class UImanager : MonoBehaviour {

    //canvases
    public GameObject home;
    public GameObject pause;
    public GameObject gameover;
    public GameObject gameover_scene;

    public GameObject maincamera;
    public GameObject vacummShader;

    public GameObject PowerUpBar;
    public Image MiddleRedBar;
    
    public GameObject[] defeated_Animals;
    public GameObject[] tutorials;

    public static UImanager instance;
    public Text countDown;
    public bool IsPaused = false;
    public GameObject MainMenuBtn;
    public GameObject  ReplayBtn;

    static int TimeCount = 3;

    void Start ()
	{
        instance = this;
        vacummShader.SetActive(true);
        if (PlayerPrefs.GetString("SelectedPlayer") == "dog")
        {
            defeated_Animals[0].SetActive(true);
        }
        else if (PlayerPrefs.GetString("SelectedPlayer") == "cat")
        {
            defeated_Animals[1].SetActive(true);
        }
        else if (PlayerPrefs.GetString("SelectedPlayer") == "owl") {
            defeated_Animals[2].SetActive(true);
        }
        else if (PlayerPrefs.GetString("SelectedPlayer") == "turtle") {
            defeated_Animals[3].SetActive(true);
        }

        // On a first launch PlayTutorial is saved as "false", which starts the tutorial steps
        // after 2 seconds, repeating every 1.25, and also enables SwipeGesture's first-turn
        // prompt.
        if (!PlayerPrefs.HasKey("PlayTutorial"))
        PlayerPrefs.SetString("PlayTutorial","false");

         if(PlayerPrefs.GetString("PlayTutorial") == "false")
        InvokeRepeating("PlayTutorial", 2, 1.25f); 


	}
    /// <summary>
    /// Static, so tutorial progress survives scene reloads and a replay continues from the step
    /// reached.
    /// </summary>
    static int tutorialNo;
    static int PrevtutorialNo;

    void PlayTutorial()
    {
        // Hides the panel shown on the previous call; panels 0 to 3 show in turn, and once
        // tutorialNo reaches 4 every later call hides panel 3 again and shows nothing new.
        if(PrevtutorialNo < tutorialNo)
        {
        tutorials[PrevtutorialNo].SetActive(false);
        }

        if (tutorialNo < 4)
        {
            PrevtutorialNo = tutorialNo;
            tutorials[tutorialNo].SetActive(true);
            tutorialNo++;

        }
    }

#region  Update
	void Update ()
	{
        // Checked every frame: while gameover is active, timeScale is forced back to 1 and the
        // game-over scene replaces the gameplay camera and shader.
        if (gameover.activeSelf)
        {
            home.SetActive(false);

            Time.timeScale = 1;
            gameover_scene.SetActive(true);
            maincamera.SetActive(false);
            vacummShader.SetActive(false);
        }

        if (playerController.instance.PowerUpCollected)
        {
            PowerUpBar.SetActive(true);
            
        }else
            PowerUpBar.SetActive(false);

       
        
	}
#endregion
    #region Funtionality
    public void Pause()
    {
        Time.timeScale = 0;
        // Resets countdown progress so each resume counts from 3.
        TimerAfterResume = 0;
        home.SetActive(false);
        pause.SetActive(true);
        IsPaused = true;

    }

    float TimerAfterResume;
    public void Retart()
    {
        Time.timeScale = 1;
        playerController.startGame = false;
        gameover_scene.SetActive(false);
        maincamera.SetActive(true);
       
		// Restart loads build index 2 and Home loads index 1, through LoadingScreen when one
		// exists and directly otherwise.
		if(LoadingScreen.Instance != null){
			LoadingScreen.Instance.LoadSceneAndShowLoadingScreen(2,false);	
		}else{	
			Application.LoadLevel (2);	
		}
    }
    public void resume()
    {
  
      

        // timeScale stays 0 until CountDown finishes; the coroutine still advances because it
        // waits frames, not scaled seconds.
        StartCoroutine(CountDown());

        SoundController.instance.PlayCountDown();

        Camera.main.GetComponent<AudioSource>().Stop();
       
        pause.SetActive(false);
         IsPaused = false;

        
    }

    public void RateUs()
    {
        Application.OpenURL("https://www.google.co.in/");

    }

    //Home Button
    public void Home()
    {
        Time.timeScale = 1;
        playerController.startGame = false;
		
		if(LoadingScreen.Instance != null){	
			LoadingScreen.Instance.LoadSceneAndShowLoadingScreen(1,false);	
		}else{	
			Application.LoadLevel (1);	
		}
    }
    //arcade mode Count down

  

   IEnumerator CountDown()
    {
        // The yield of .1f waits one frame, and each frame adds 0.02, so the count takes 200
        // frames: "3" for about 50, "2" for 75 and "1" for 75.
        while (TimerAfterResume <4) {

            countDown.text = "3";

            if (TimerAfterResume > 1 && TimerAfterResume < 2.5)
                countDown.text = "2";

            if (TimerAfterResume > 2.5 && TimerAfterResume < 4)
                countDown.text = "1";
            yield return .1f;
            
            TimerAfterResume += 0.02f;
        
        }

        countDown.text = string.Empty;


        // Once the count ends, the countdown sound stops, the camera audio resumes and play
        // returns to normal speed.
        SoundController.instance.StopCountDown();

        Camera.main.GetComponent<AudioSource>().Play();

        Time.timeScale = 1;

        home.SetActive(true);
        TimerAfterResume = 0;

    }


  

    /// <summary>
    /// Reverses the canvas, camera and shader changes made on game over, without reloading the
    /// scene.
    /// </summary>
    public void Continue()
    {
        home.SetActive(true);
        gameover_scene.SetActive(false);
        maincamera.SetActive(true);
        vacummShader.SetActive(true);
    }

    #endregion
}
