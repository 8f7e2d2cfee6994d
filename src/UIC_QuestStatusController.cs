/*
 * Shows the current user's active quest progress as "current / target" text and as a scrollbar
 * fill. It refreshes after each tire card submit event and three seconds after quests finish
 * loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIC_QuestStatusController : MonoBehaviour {
	public Text txt_QuestStatus;
	public Scrollbar sb_QuestStatusBar;




	void Awake () {
		UIC_TireCard.OnTireEventSubmit += UpdateQuestVizualizer;

		SA_Singleton<GooglePlayQuests>.instance.OnQuestsLoaded += OnQuestsLoaded;
	}

	void OnDestroy () {
		UIC_TireCard.OnTireEventSubmit -= UpdateQuestVizualizer;

		SA_Singleton<GooglePlayQuests>.instance.OnQuestsLoaded -= OnQuestsLoaded;
	}

	private void OnQuestsLoaded(GooglePlayResult result) {
		// Invoke finds the method by its name string, so renaming UpdateQuestVizualizer would
		// quietly stop this delayed refresh.
		Invoke ("UpdateQuestVizualizer", 3f);
	}

	void UpdateQuestVizualizer () {
		if (User.currentUser.ActiveGPQuest != null) {
			// Progress is clamped to the range 0 to target. For example, 12 of 10 shows "10 / 10"
			// with a full bar, and the float cast below turns 3 of 10 into a size of 0.3.
			long ClampedProgress = (long)Mathf.Clamp (User.currentUser.ActiveGPQuest.CurrentProgress, 0f, User.currentUser.ActiveGPQuest.TargetProgress);

			txt_QuestStatus.text = " " + ClampedProgress + " / " + User.currentUser.ActiveGPQuest.TargetProgress + " ";

			sb_QuestStatusBar.size = (float)ClampedProgress / User.currentUser.ActiveGPQuest.TargetProgress;
		}
		else {
			Debug.Log ("UIC_QuestStatusController UpdateQuestVizualizer User.currentUser.ActiveGPQuest NULL");
		}
	}
}
