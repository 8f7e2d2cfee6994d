/*
 * Callback delegates for interstitial ads; the non-public variants also carry a unique int id.
 */
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBInterstitialAdBridgeCallback();
	public delegate void FBInterstitialAdBridgeErrorCallback(string error);
	delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
	delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);

}
