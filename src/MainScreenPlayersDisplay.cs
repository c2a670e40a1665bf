/*
 * Keeps the home-screen model matched to the saved player choice and plays the intro cutscene
 * before the game scene. Update reads SelectedPlayer every frame, activates the matching one of
 * four models and remembers it. startMovie then walks this object and the friend toward fixed
 * points, runs a timed exchange of dialogue bubbles, and loads scene 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class MainScreenPlayersDisplay : MonoBehaviour {
    public GameObject[] MainScreenAnimals;
    public GameObject FriendToCollectBalloon;
    GameObject SelectedPlayerInMainScreen;

    public GameObject DialogueBubble;
    public GameObject PlayerDialogueBubble;

    public Text DialogueBubbleText;
    public Text PlayerDialogueBubbleText;

    public GameObject whiteFlah;

    void Awake()
    {
        // Defaults to "dog" so Update always finds a selection and assigns
        // SelectedPlayerInMainScreen before startMovie uses it.
        if(!PlayerPrefs.HasKey("SelectedPlayer"))
        PlayerPrefs.SetString("SelectedPlayer", "dog");
    }
	/// <summary>
	/// The keys "dog", "cat", "owl" and "turtle" map to indices 0 to 3;
	/// playerSelection.playerSelect writes them. Any other value leaves the models and the
	/// remembered one unchanged.
	/// </summary>
	void Update ()
    {
        if (PlayerPrefs.GetString("SelectedPlayer") =="dog")
        {
            MainScreenAnimals[0].SetActive(true);
            MainScreenAnimals[1].SetActive(false);
            MainScreenAnimals[2].SetActive(false);
            MainScreenAnimals[3].SetActive(false);
            SelectedPlayerInMainScreen = MainScreenAnimals[0];
        }
        else if (PlayerPrefs.GetString("SelectedPlayer") == "cat")
        {
            MainScreenAnimals[1].SetActive(true);
            SelectedPlayerInMainScreen = MainScreenAnimals[1];
            MainScreenAnimals[0].SetActive(false);
            MainScreenAnimals[2].SetActive(false);
            MainScreenAnimals[3].SetActive(false);
        }
        else if (PlayerPrefs.GetString("SelectedPlayer") == "owl")
        {
            MainScreenAnimals[2].SetActive(true);
            SelectedPlayerInMainScreen = MainScreenAnimals[2];
            MainScreenAnimals[1].SetActive(false);
            MainScreenAnimals[0].SetActive(false);
            MainScreenAnimals[3].SetActive(false);
        }

        else if (PlayerPrefs.GetString("SelectedPlayer") == "turtle")
        {
            MainScreenAnimals[3].SetActive(true);
            SelectedPlayerInMainScreen = MainScreenAnimals[3];
            MainScreenAnimals[1].SetActive(false);
            MainScreenAnimals[2].SetActive(false);
            MainScreenAnimals[0].SetActive(false);
        }
    }

    /// <summary>
    /// Hides the main panel and shows the skip button on HomeSceneManager before the walk starts.
    /// </summary>
    public void startMovie()
    {
        SoundController.instance.PlayBtnSound();
        HomeSceneManager.instance.skip_btn.SetActive(true);
        HomeSceneManager.instance.MainPanel.SetActive(false);
        SelectedPlayerInMainScreen.GetComponent<Animation>().Play("Walk");
        StartCoroutine(startanim());

    }

    IEnumerator startanim()
    {

        // Yielding a value waits one frame, and Lerp with 0.01 closes 1% of the remaining gap each
        // frame. The target z of -2.87 lies past the -2.5 exit, so the loop ends. Example:
        // starting at z 0, the gap of 2.87 must shrink to 0.37, which takes about 204 frames.
        while (transform.localPosition.z > -2.5f)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(1.25f, -0.075f, -2.87f), 0.01f);
            FriendToCollectBalloon.transform.localPosition = Vector3.Lerp(FriendToCollectBalloon.transform.localPosition, new Vector3(1.35f, -0.062f, -3.5f), 0.02f);
            yield return 1f;
        }
        
        // Wait plays only if the walk stopped at or above -2.825; an object that started further
        // along skips it.
        if (transform.localPosition.z >= -2.825f)
        {
            SelectedPlayerInMainScreen.GetComponent<Animation>().Play("Wait");
        }
        FriendToCollectBalloon.GetComponent<Animation>().Play("Idle");
        // Dialogue timeline: 0.5 s, then five 2 s steps, so scene 2 loads 10.5 s after arrival.
        yield return new WaitForSeconds(0.5f);
        PlayerDialogueBubble.SetActive(true);
        yield return new WaitForSeconds(2f);
        FriendToCollectBalloon.GetComponent<Animation>().Play("Talk");
        PlayerDialogueBubble.SetActive(false);
        DialogueBubble.SetActive(true);
        yield return new WaitForSeconds(2f);
        DialogueBubble.SetActive(false);
        PlayerDialogueBubble.SetActive(true);
        PlayerDialogueBubbleText.text = "Balloon for you...";
        SelectedPlayerInMainScreen.GetComponent<Animation>().Play("Give");
        yield return new WaitForSeconds(2f);
        DialogueBubble.SetActive(true);
        PlayerDialogueBubble.SetActive(false);
        DialogueBubbleText.text = "Just One";
        yield return new WaitForSeconds(2f);
        DialogueBubbleText.text = "I want more Balloons!!";
        FriendToCollectBalloon.GetComponent<Animation>().Play("Failure");
        yield return new WaitForSeconds(2f);
        PlayerDialogueBubbleText.text = "Don't Worry.. Gonna collect'em all!!";
        PlayerDialogueBubble.SetActive(true);
        DialogueBubble.SetActive(false);
        yield return new WaitForSeconds(2f);
        // Uses the same loading path as HomeSceneManager.JumpToGame.
        if (LoadingScreen.Instance != null) // Load Next level
        {
            LoadingScreen.Instance.LoadSceneAndShowLoadingScreen(2, false);
        }
        else
        {
            Application.LoadLevel(2);
        }
    }
}
