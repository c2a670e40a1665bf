using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows Unity Ads videos. One copy is kept across loads; ShowAdvert reaches it through Instance.
/// </summary>
public class AdsHandler : MonoBehaviour, IAdHandler {

	public const string ZoneId = "video";

	public static AdsHandler Instance;

	void Awake()
	{
		// A copy that comes with a reloaded scene removes itself and the first one stays.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Shows a video when one is ready and passes the result's name ("Finished", "Skipped" or
	/// "Failed") to onAdCompleted. Nothing is shown or reported when no ad is ready.
	/// </summary>
	public void Show(Action<string> onAdCompleted)
	{
		if (Advertisement.IsReady())
		{
			var options = new ShowOptions
			{
				resultCallback = (ShowResult result) =>
				{
					if (onAdCompleted != null)
						onAdCompleted(result.ToString());
				}
			};
			Advertisement.Show(ZoneId, options);
		}
	}

	public void LoadAd()
	{
		if (Advertisement.IsReady())
		{
			Show((string result) => Debug.Log("AdsHandler - ad " + result));
		}
		else
		{
			Debug.Log("AdsHandler - no ad ready");
		}
	}
}
