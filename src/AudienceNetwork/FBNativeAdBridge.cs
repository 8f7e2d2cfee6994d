/*
 * Callback delegates for native ads; the non-public variants add a unique int id, plus a
 * validation callback reporting success.
 */
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBNativeAdBridgeCallback();
	public delegate void FBNativeAdBridgeErrorCallback(string error);
	delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
	delegate void FBNativeAdBridgeExternalCallback(int uniqueId);

	public delegate void FBNativeAdHandlerValidationCallback (bool success);

}
