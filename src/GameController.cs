/*
 * Ends a run by freezing game time and showing the game-over panel.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
    public static GameController instance;
    static int deathCount = 1;
    
    // Use this for initialization
    void Start () {
        instance = this;
    }

    public void GameOver()
    {
        // The counter goes 1→2 and resets to 0, then alternates 0→1 and 1→2→0.
        deathCount++;
        Time.timeScale = 0;
        UImanager.instance.gameover.SetActive(true);

        if (deathCount == 2)
        {
            deathCount = 0;
        }
    }
}
