/// <summary>
/// Lists the ad providers or modes a caller can select, including None.
/// </summary>
public enum AdType {
	AdMob,
	UnityAds,
	InHouse,
	FaceBook,
	PageAd,
	None,
	Hezap
}
