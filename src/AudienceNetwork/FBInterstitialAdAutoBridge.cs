/*
 * Declares internal interstitial callback signatures that take an integer unique id, one also an
 * error string.
 */
namespace AudienceNetwork
{
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
}
