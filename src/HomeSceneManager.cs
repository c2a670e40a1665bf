/*
 * Drives the home menu. Each button swaps which panel and camera are active, closeMenu returns
 * everything to the main panel, and JumpToGame loads scene 2. Start fills the texts from the saved
 * high score, balloon total and tutorial flag, and Update rewrites the balloon counts every frame
 * so purchases and rewards show at once. The static instance set in Awake lets Missions,
 * playerSelection and MainScreenPlayersDisplay reach its panels, pop-up and skip button. The
 * reward coroutine grants a random balloon amount and then asks Missions to set raised targets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

public class HomeSceneManager : MonoBehaviour
{
    public GameObject HomeScreenCamera;
    public GameObject PlayerSelectionCamera;

    public GameObject MainPanel;
    public GameObject PlayerSelectionPanel;
    public GameObject settingsPanel;
    public GameObject missionPanel;
    public GameObject ChallengePanel;
    public GameObject topRunpanel;
    public GameObject shopPanel;
    public GameObject characters;

    public Text Missiontimer;
    public Text MakeAWordtimer;
    public Text MainPanelWordToMake;

    IEnumerator coroutineToStop;
    public static bool WordDayCompleted;

    public GameObject closedGift;
    public GameObject OpenedGift;

    public Text MissionReward;

    public static HomeSceneManager instance;

    public GameObject RewardsPanel;

    public GameObject pop_up;
    public Text CharacterName;

    public GameObject skip_btn;
    public Text HighScoreTextMainPanel;
    public Text TotalBalloonTextMainPanel;

    public GameObject soundbtnon;
    public GameObject soundbtnoff;
    public GameObject tutorialbtnon;
    public GameObject tutorialbtnoff;

    public GameObject playerSelectionScreen;

    public GameObject RemoveAdsBtn;
    bool animationPlayed;
    static int atakState = Animator.StringToHash("new");

    public Text PlayerSelectionScreenBalloonCount;
    private int[] balloonRewards = new int[] { 50, 100, 150, 200 };


    void Awake()
    {
        // This is set in Awake so that other scripts can read it in their Start;
        // playerSelection.Start uses CharacterName straight away.
        instance = this;
    }
    void Start()
    {
        // When a key is missing, the text keeps whatever the scene gave it.
        if (PlayerPrefs.HasKey("highestDistance"))
        {
            HighScoreTextMainPanel.text = PlayerPrefs.GetInt("highestDistance").ToString();
        }

        if (PlayerPrefs.HasKey("TotalBalloons"))
        {
            TotalBalloonTextMainPanel.text = PlayerPrefs.GetInt("TotalBalloons").ToString();
            PlayerSelectionScreenBalloonCount.text = PlayerPrefs.GetInt("TotalBalloons").ToString();
        }
        // Only a saved "true" shows the off button; a missing key or any other value shows the on
        // button. Neither branch hides the other button, so the scene must start with both
        // inactive.
        if (PlayerPrefs.HasKey("PlayTutorial") && PlayerPrefs.GetString("PlayTutorial") == "true")
        {
            tutorialbtnoff.SetActive(true);
        }
        else
        {
            tutorialbtnon.SetActive(true);
        }
    }

    /// <summary>
    /// Switches to the character view by swapping cameras and showing the models. closeMenu and
    /// Gotoshop undo this.
    /// </summary>
    public void PlayerSelectionButton()
    {
        SoundController.instance.PlayBtnSound();
        HomeScreenCamera.SetActive(false);
        characters.SetActive(true);
        PlayerSelectionCamera.SetActive(true);
        MainPanel.SetActive(false);
        PlayerSelectionPanel.SetActive(true);
    }
    /// <summary>
    /// This mutes by setting the global listener volume to 0. The volume is not written to
    /// PlayerPrefs here.
    /// </summary>
    public void soundOn()
    {
        soundbtnon.SetActive(false);
        soundbtnoff.SetActive(true);
        AudioListener.volume = 0f;
    }

    public void soundOff()
    {
        soundbtnon.SetActive(true);
        soundbtnoff.SetActive(false);
        AudioListener.volume = 1f;
    }

    /// <summary>
    /// The flag is stored as the string "true" or "false", which Start compares against.
    /// </summary>
    public void tutorialOn()
    {
        tutorialbtnon.SetActive(false);
        tutorialbtnoff.SetActive(true);
        PlayerPrefs.SetString("PlayTutorial", "true");
    }

    public void tutorialOff()
    {
        tutorialbtnon.SetActive(true);
        tutorialbtnoff.SetActive(false);
        PlayerPrefs.SetString("PlayTutorial", "false");
    }

    public void settings()
    {
        SoundController.instance.PlayBtnSound();
        MainPanel.SetActive(false);
        settingsPanel.SetActive(true);
    }

    /// <summary>
    /// The ticks are refreshed each time the panel opens, and the rewards panel may appear if all
    /// three missions are done.
    /// </summary>
    public void missions()
    {
        SoundController.instance.PlayBtnSound();
        MainPanel.SetActive(false);
        missionPanel.SetActive(true);
        Missions.instance.CheckMissonsCompleted();
    }

    public void challenges()
    {
        SoundController.instance.PlayBtnSound();
        MainPanel.SetActive(false);
        ChallengePanel.SetActive(true);
    }

    public void topRun()
    {
        SoundController.instance.PlayBtnSound();
        MainPanel.SetActive(false);
        topRunpanel.SetActive(true);
    }

    public void shoprun()
    {
        SoundController.instance.PlayBtnSound();
        MainPanel.SetActive(false);
        shopPanel.SetActive(true);
    }

    /// <summary>
    /// Leaves the character view the same way closeMenu does, then opens the shop instead of the
    /// main panel.
    /// </summary>
    public void Gotoshop()
    {
        SoundController.instance.PlayBtnSound();
        pop_up.SetActive(false);
        PlayerSelectionPanel.SetActive(false);

        HomeScreenCamera.SetActive(true);
        PlayerSelectionCamera.SetActive(false);
        characters.SetActive(false);
        shopPanel.SetActive(true);
    }

    public void ClosePop_up()
    {
        SoundController.instance.PlayBtnSound();
        pop_up.SetActive(false);
    }

    public void openPopUp()
    {
        pop_up.SetActive(true);
    }


    /// <summary>
    /// Cameras are swapped back only if the character view is active. Every panel is then hidden
    /// except the main one, so this works from any panel.
    /// </summary>
    public void closeMenu()
    {
        SoundController.instance.PlayBtnSound();
        if (PlayerSelectionCamera.activeSelf == true)
        {
            HomeScreenCamera.SetActive(true);
            PlayerSelectionCamera.SetActive(false);
            characters.SetActive(false);
        }
        MainPanel.SetActive(true);
        PlayerSelectionPanel.SetActive(false);
        settingsPanel.SetActive(false);
        missionPanel.SetActive(false);
        ChallengePanel.SetActive(false);
        topRunpanel.SetActive(false);
        shopPanel.SetActive(false);
    }

    public void OpenGift()
    {
        // The vibrate animation and sound play only while the closed gift is visible.
        if (closedGift.activeSelf == true)
        {
            SoundController.instance.PlayGiftSound();
            closedGift.GetComponent<Animator>().Play("Vibrate_gift");
        }
    }

    /// <summary>
    /// Uses the loading screen when one exists and otherwise loads scene 2 directly.
    /// </summary>
    public void JumpToGame()
    {
        SoundController.instance.PlayBtnSound();
        if (LoadingScreen.Instance != null) // Load Next level
        {
            LoadingScreen.Instance.LoadSceneAndShowLoadingScreen(2, false);
        }
        else {
            Application.LoadLevel(2);
        }

    }
    
    /// <summary>
    /// Polls PlayerPrefs every frame, so balloons changed anywhere appear without an explicit
    /// refresh.
    /// </summary>
    void Update()
    {
        if (PlayerPrefs.HasKey("TotalBalloons"))
        {
            TotalBalloonTextMainPanel.text = PlayerPrefs.GetInt("TotalBalloons").ToString();
            PlayerSelectionScreenBalloonCount.text = PlayerPrefs.GetInt("TotalBalloons").ToString();
        }
    }
    IEnumerator closeRewardsMenu()
    {
        // While animationPlayed stays true, later runs of this coroutine grant nothing.
        if (animationPlayed == false)
        {
            OpenedGift.SetActive(true);
            animationPlayed = true;
            closedGift.GetComponent<Animator>().SetBool("Play_Once", false);
            closedGift.SetActive(false);
            // The int overload excludes the length, giving index 0..3 and 50..200 balloons.
            // Example: 30 held plus 150 won stores 180.
            int rewardIndex = Random.Range(0, balloonRewards.Length);
            MissionReward.text = "You won " + balloonRewards[rewardIndex] + " Balloons";
            PlayerPrefs.SetInt("TotalBalloons", PlayerPrefs.GetInt("TotalBalloons") + balloonRewards[rewardIndex]);
            // The reward text stays for 3 seconds, then the panel closes and new mission targets
            // are set.
            yield return new WaitForSeconds(3f);
            OpenedGift.SetActive(false);
            RewardsPanel.SetActive(false);
            Missions.instance.SetNewMissions();
        }
    }
}
