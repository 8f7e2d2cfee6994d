/*
 * Callback delegates for ad views; the non-public variants also carry a unique int id.
 */
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBAdViewBridgeCallback();
	public delegate void FBAdViewBridgeErrorCallback(string error);
	delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
	delegate void FBAdViewBridgeExternalCallback(int uniqueId);
}
