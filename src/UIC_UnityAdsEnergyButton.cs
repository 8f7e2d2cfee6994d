/*
 * Turns the attached Button into a rewarded video that grants the GameSettings energy bonus. Start
 * checks readiness, and while no ad is ready the button is disabled and the check repeats every 5
 * seconds. A click shows the ad only if one is ready and logs an analytics event. Finished adds
 * the energy, logs again and rechecks after 1 second; other results grant nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;


public class UIC_UnityAdsEnergyButton : MonoBehaviour, IPointerClickHandler {

	public Button WatchAdButton;
	public Text txt_WatchAdButton;

	public void OnPointerClick (PointerEventData eventData) {

		if (Advertisement.IsReady("rewardedVideo")) {

			ShowOptions so = new ShowOptions{resultCallback = HandleShowResult};
            Advertisement.Show("rewardedVideo", so);

			SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Advertising", "UnityAdsEnergyButtonShow");

        }

	}
	
	void HandleShowResult (ShowResult result)
    {
        
        switch (result) {
            
			case ShowResult.Finished: {

				User.currentUser.UserEnergy += GameSettings.Advertising_Energy_Bonus_Unity;
				Invoke("CheckUnityAds", 1.0f);

				SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Advertising", "UnityAdsEnergyButtonFinished");

				break; }

		}
		
	}

	private void CheckUnityAds() {
		UpdateButton (Advertisement.IsReady("rewardedVideo"));
	}

	private void Awake() {
		// This overwrites the public field with the Button on this GameObject, whatever the
		// Inspector held.
		WatchAdButton = gameObject.GetComponent<Button>();
	}

	private void Start() {
		
		CheckUnityAds();
		
	}

	private void UpdateButton(bool AdsStatus) {
		
		if(AdsStatus) {

			WatchAdButton.interactable = true;
			txt_WatchAdButton.text = "Watch Video";

		} else {

			WatchAdButton.interactable = false;
			txt_WatchAdButton.text = "Video Not Ready ...";
			// Each failed check schedules the next one, so the loop runs every 5 s until an ad is
			// ready; Invoke finds the method by name, so renaming CheckUnityAds breaks it
			// silently.
			Invoke("CheckUnityAds", 5.0f);

		}

	}
	
}
