/*
 * Tracks three missions: friends, balloons and distance. Their targets persist in PlayerPrefs, and
 * each completion is stored as a "true" or "false" string. Each *Completed method counts one unit
 * of progress. Counters live only in memory, so partial progress is lost with this object.
 * CheckMissonsCompleted turns saved flags into ticks and opens the rewards panel when all three
 * ticks show. SetNewMissions raises each target by a random amount and clears the flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Missions : MonoBehaviour
{
    public Text friendsMission;
    public Text balloonMission;
    public Text DistanceMission;

    public GameObject friendsTick;
    public GameObject balloonTick;
    public GameObject DistanceTick;

    public static bool balloonsCollected;
    public static bool FriendsCollected;
    public static bool distanceRan;

    /// <summary>
    /// These defaults (5 friends, 100 m, 50 balloons) apply until SetNewMissions saves targets.
    /// </summary>
    int FriendsToMake = 5;
    int FriendsCount;

    int DistanceToCover = 100;
    int distanceCount;

    int BalloonsToCollect = 50;
    int balloonCount;

    public static Missions instance;
    IEnumerator coroutineToStop;
    bool AllMissionsCompleted;
    bool once;

    void Start()
    {
        instance = this;
        // Saved targets override the defaults and are shown in the mission texts.
        if (PlayerPrefs.HasKey("FriendsToMake"))
        {
            FriendsToMake = PlayerPrefs.GetInt("FriendsToMake");
        }
        if (PlayerPrefs.HasKey("BalloonsToCollect"))
        {
            BalloonsToCollect = PlayerPrefs.GetInt("BalloonsToCollect");
        }
        if (PlayerPrefs.HasKey("DistanceToCover"))
        {
            DistanceToCover = PlayerPrefs.GetInt("DistanceToCover");
        }

        friendsMission.text = "Make " + FriendsToMake + " Friends";
        balloonMission.text = "Collect " + BalloonsToCollect + " Balloons";
        DistanceMission.text = "Run " + DistanceToCover + "m";
    }

    public void FriendMissionCompleted()
    {
        // The check comes before the increment. With a target of 5, calls 1 to 4 count up and the
        // 5th sets the flag and resets to 0.
        if (FriendsCount < FriendsToMake - 1)
        {
            FriendsCount++;
        }
        else
        {
            PlayerPrefs.SetString("FriendsCollected", "true");
            FriendsCount = 0;
        }
    }

    /// <summary>
    /// Uses the same count-then-flag pattern; with a target of 50, the 50th call sets the flag.
    /// </summary>
    public void BalloonMissionCompleted()
    {
        if (balloonCount < BalloonsToCollect - 1)
        {
            balloonCount++;
        }
        else
        {
            PlayerPrefs.SetString("balloonsCollected", "true");
            balloonCount = 0;
        }
    }

    /// <summary>
    /// With a target of 100, the 100th call saves "true" and restarts the count.
    /// </summary>
    public void DistanceMissionCompleted()
    {
        if (distanceCount < DistanceToCover - 1)
        {
            distanceCount++;
        }
        else
        {
            PlayerPrefs.SetString("distanceRan", "true");
            once = true;
            Debug.Log(PlayerPrefs.GetString("distanceRan"));
            distanceCount = 0;
        }
    }

    public void CheckMissonsCompleted()
    {
        // Missing keys leave each tick in its scene state.
        if (PlayerPrefs.HasKey("FriendsCollected"))
        {
            if (PlayerPrefs.GetString("FriendsCollected") == "true")
            {
                friendsTick.SetActive(true);
            }
            else
            {
                friendsTick.SetActive(false);
            }
        }
        if (PlayerPrefs.HasKey("balloonsCollected"))
        {
            if (PlayerPrefs.GetString("balloonsCollected") == "true")
            {
                balloonTick.SetActive(true);
            }
            else
            {
                balloonTick.SetActive(false);
            }
        }
        if (PlayerPrefs.HasKey("distanceRan"))
        {
            if (PlayerPrefs.GetString("distanceRan") == "true")
            {
                DistanceTick.SetActive(true);
            }
            else
            {
                DistanceTick.SetActive(false);
            }
        }

        // The check reads the ticks themselves, so a tick already active in the scene also counts.
        if (friendsTick.activeSelf && balloonTick.activeSelf && DistanceTick.activeSelf)
        {
            AllMissionsCompleted = true;
            HomeSceneManager.instance.RewardsPanel.SetActive(true);
        }
        

    }
    /// <summary>
    /// The int Random.Range excludes its upper bound, giving +5 to 7 friends, +50 to 60 balloons
    /// and +500 to 600 m. Example: 5 friends plus 6 saves 11. Flags are reset to "false" so that
    /// the next check clears the ticks.
    /// </summary>
    public void SetNewMissions()
    {
        AllMissionsCompleted = false;
        FriendsToMake += Random.Range(5, 8);
        BalloonsToCollect += Random.Range(50, 61);
        DistanceToCover += Random.Range(500, 601);

        friendsMission.text = "Make " + FriendsToMake + " Friends";
        balloonMission.text = "Collect " + BalloonsToCollect + " Balloons";
        DistanceMission.text = "Run " + DistanceToCover + "m";
        friendsTick.SetActive(false);
        balloonTick.SetActive(false);
        DistanceTick.SetActive(false);
        PlayerPrefs.SetInt("FriendsToMake", FriendsToMake);
        PlayerPrefs.SetInt("BalloonsToCollect", BalloonsToCollect);
        PlayerPrefs.SetInt("DistanceToCover", DistanceToCover);
        PlayerPrefs.SetString("distanceRan", "false");
        PlayerPrefs.SetString("balloonsCollected", "false");
        PlayerPrefs.SetString("FriendsCollected", "false");
    }
}
