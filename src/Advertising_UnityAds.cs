/*
 * Wraps the Unity Ads "rewardedVideo" placement and reports on it through static events.
 * checkUnityAdsIsReady reports readiness. ShowRewardedAd starts an ad only when one is ready and
 * passes HandleShowResult as the result callback. HandleShowResult reports true only for Finished.
 * Every event call is null-checked, so raising an event with no subscribers does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class Advertising_UnityAds : MonoBehaviour 
{
	public static event UnityAdsAdvertisingAction OnUnityAdsShowing;
	public static event UnityAdsAdvertisingBoolAction OnUnityAdsIsReady;
	public static event UnityAdsAdvertisingBoolAction OnUnityAdsShowResult;

	public delegate void UnityAdsAdvertisingAction();
	public delegate void UnityAdsAdvertisingBoolAction(bool BoolValue);

	void Awake()
	{

	}

	public void checkUnityAdsIsReady()
	{
		if (null != OnUnityAdsIsReady)
			OnUnityAdsIsReady(Advertisement.IsReady("rewardedVideo"));
	}

	// Play a rewarded ad:
	public void ShowRewardedAd()
	{
		// When no ad is ready, nothing is shown and no event or analytics call happens.
		if (Advertisement.IsReady("rewardedVideo")) 
		{
			var options = new ShowOptions 
			{
				resultCallback = HandleShowResult
			};
			Advertisement.Show("rewardedVideo", options);

			// This fires as soon as Show is called, before any result arrives through
			// HandleShowResult.
			if (null != OnUnityAdsShowing)
				OnUnityAdsShowing();

			SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Advertising", "UnityAdsShow");
		}
	}

	// Handle the result:
	void HandleShowResult (ShowResult result)
	{
		// Skipped and Failed both report false to listeners and differ only in their log and
		// analytics label.
		switch (result) 
		{
			case ShowResult.Finished:
				if(null != OnUnityAdsShowResult)
					OnUnityAdsShowResult(true);
				SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Advertising", "UnityAdsFinished");
			break;
			case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				if(null != OnUnityAdsShowResult)
					OnUnityAdsShowResult(false);
				SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Advertising", "UnityAdsSkipped");
			break;
			case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				if(null != OnUnityAdsShowResult)
					OnUnityAdsShowResult(false);
				SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Advertising", "UnityAdsFailed");
			break;
		}
	}
}
