/*
 * On enable, shows a popup when a rewarded ad is ready and the current run is below the saved best
 * distance but above half of it.
 */
using UnityEngine;

public class DisplayNearHighscore : MonoBehaviour
{
    public GameObject popup;

    private int highestDistance = 0;
    private bool isShown = false;

    public void OnEnable()
    {
        highestDistance = PlayerPrefs.GetInt("highestDistance");
        // With a best of 1000, a run of 600 qualifies and 500 does not; isShown stops this
        // instance from showing the popup twice.
        if (highestDistance > ScoreManager.instance.CurrentDistanceRun && ScoreManager.instance.CurrentDistanceRun > highestDistance - highestDistance *0.5f && !isShown)
        {
            if (RewardAdvert.IsReady())
            {
                isShown = true;
                popup.SetActive(true);
            }
        }
        Debug.Log("Highscore: " + highestDistance + "\nCurrentScore: " + ScoreManager.instance.CurrentDistanceRun);
    }
}
