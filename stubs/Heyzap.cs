// Stand-in for the Heyzap ad network's rewarded-video handler. There is no ad network here:
// the host or tests choose the outcome through Available and WatchedToEnd.
using System;
using UnityEngine;

public class HeyzapHandler : MonoBehaviour
{
    public static HeyzapHandler Instance;

    /// <summary>Host/test control: whether a rewarded video is available.</summary>
    public bool Available = true;

    /// <summary>Host/test control: whether a shown video is watched to the end.</summary>
    public bool WatchedToEnd = true;

    public event Action<string> OnRewardedVideoAdResultComplete;
    public event Action<string> OnRewardedVideoAdResultIncomplete;

    void Awake()
    {
        Instance = this;
    }

    public bool IsRewardedVideoAvailable()
    {
        return Available;
    }

    /// <summary>Raises the complete event when available and watched to the end, else the incomplete one.</summary>
    public void ShowRewardedVideoAds()
    {
        if (Available && WatchedToEnd)
        {
            Action<string> handler = OnRewardedVideoAdResultComplete;
            if (handler != null)
                handler("rewarded video completed");
        }
        else
        {
            Action<string> handler = OnRewardedVideoAdResultIncomplete;
            if (handler != null)
                handler(Available ? "rewarded video not watched to the end" : "rewarded video not available");
        }
    }
}
