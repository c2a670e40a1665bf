using UnityEngine;

public class ShowAdvert : MonoBehaviour {

	/// <summary>
	/// Asks for an ad to load each time this object is enabled, if an AdsHandler exists.
	/// </summary>
	void OnEnable () {
		Debug.Log ("ShowAdvert - LoadAd");
		if (AdsHandler.Instance != null)
			AdsHandler.Instance.LoadAd ();
	}
}
