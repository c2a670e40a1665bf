using UnityEngine;

/// <summary>
/// Keeps the screen awake while the game runs
/// </summary>
public class SleepMode : MonoBehaviour
{
    /// <summary>
    /// Keeps the screen from dimming during play, since swipes are the only input.
    /// </summary>
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
