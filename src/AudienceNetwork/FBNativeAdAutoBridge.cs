/*
 * Declares the internal native ad error callback, taking an integer unique id and an error string.
 */
namespace AudienceNetwork
{
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
}
