/*
 * Declares internal ad view callback signatures that take an integer unique id, one also an error
 * string.
 */
namespace AudienceNetwork
{
    internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
}
