/*
 * Declares public callback signatures for ad view events, one plain and one carrying an error
 * string.
 */
namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);
}
