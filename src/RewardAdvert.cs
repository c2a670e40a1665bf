/*
 * Shows rewarded video ads through either Unity Ads or HeyzapHandler, chosen by IsUseHeyzap on
 * each ShowRewardedAd call, and reports results through the OnComplete and OnNotReady events. The
 * instance registers itself in Awake so the static IsReady can be asked from anywhere; IsReady
 * returns false until an instance exists. On the Unity Ads path only a Finished result raises
 * OnComplete.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;

/// <summary>
/// Handling unity ads
/// </summary>
public class RewardAdvert : MonoBehaviour
{
    /// <summary>
    /// Placement id passed to both the readiness check and Show on the Unity Ads path.
    /// </summary>
    public const string ZoneId = "rewardedVideo";
    static RewardAdvert _instance;
    public static RewardAdvert Instance
    {
        get { return _instance; }
    }

    public bool IsUseHeyzap;
    public UnityEvent OnComplete;
    public UnityEvent OnNotReady;

    public void ShowRewardedAd()
    {
        if (IsUseHeyzap)
            UseHeyzap();
        else
            UseUnityAds();
    }

    public static bool IsReady()
    {
        if (_instance == null)
            return false;
        if (_instance.IsUseHeyzap)
        {
            // With no HeyzapHandler present, readiness falls back to the Unity Ads placement.
            if (HeyzapHandler.Instance == null)
                return Advertisement.IsReady(ZoneId);
            return HeyzapHandler.Instance.IsRewardedVideoAvailable();
        }
        return Advertisement.IsReady(ZoneId);
    }

    void Awake()
    {
        if (_instance != null)
            Destroy(gameObject);
        _instance = this;
    }

    void UseUnityAds()
    {
        if (Advertisement.IsReady(ZoneId))
        {
            // HandleShowResult receives the outcome when the ad closes and decides whether
            // OnComplete fires.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(ZoneId, options);
        }
        else
        {
            // Raised immediately when no ad is ready, so listeners can react instead of waiting
            // for a result that will not come.
            if (OnNotReady != null) OnNotReady.Invoke();
            Debug.Log("Not ready");
            if (!Advertisement.isInitialized)
                Debug.Log("Oh-?");
        }
    }

    void UseHeyzap()
    {
        // Either send it OnComplete or OnIncomplete (not found)
        HeyzapHandler.Instance.OnRewardedVideoAdResultComplete += (string message) =>
        {
            if (OnComplete != null)
                OnComplete.Invoke();
        };
        HeyzapHandler.Instance.OnRewardedVideoAdResultIncomplete += (string message) =>
        {
            if (OnNotReady != null)
                OnNotReady.Invoke();
        };
        HeyzapHandler.Instance.ShowRewardedVideoAds();
    }

    /// <summary>
    /// Raises OnComplete directly, without any ad result.
    /// </summary>
    public void Finished()
    {
        if (OnComplete != null)
            OnComplete.Invoke();
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (OnComplete != null)
                    OnComplete.Invoke();
				break;
            // Skipped and Failed only log; neither raises OnComplete nor OnNotReady.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.Log("The ad failed to be shown.");
                break;
        }
    }
}
