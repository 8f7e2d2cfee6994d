/*
 * Connects the quest UI to Google Play quests. Quests load at Start and on each invitation click,
 * one accepted quest is kept on the current user as the active quest, and the quest selector is
 * hidden once a quest is active. A completed quest grants energy, while loaded events are only
 * logged. Awake's five subscriptions are each removed in OnDestroy.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIC_MiniGameController : MonoBehaviour {

    public GameObject SelectQuestContainer;
    public Button SelectQuestButton;

    void Awake() {
        SA_Singleton<GooglePlayQuests>.instance.OnQuestsLoaded += OnQuestsLoaded;
        SA_Singleton<GooglePlayQuests>.instance.OnQuestsAccepted += OnQuestsAccepted;
        SA_Singleton<GooglePlayQuests>.instance.OnQuestsCompleted += OnQuestsCompleted;
        SA_Singleton<GooglePlayEvents>.instance.OnEventsLoaded += OnEventsLoaded;       
        MC_Game.OnOpenInvitationClick += LoadQuests;  
    }

    void OnDestroy() {
        SA_Singleton<GooglePlayQuests>.instance.OnQuestsLoaded -= OnQuestsLoaded;
        SA_Singleton<GooglePlayQuests>.instance.OnQuestsAccepted -= OnQuestsAccepted;
        SA_Singleton<GooglePlayQuests>.instance.OnQuestsCompleted -= OnQuestsCompleted;
        SA_Singleton<GooglePlayEvents>.instance.OnEventsLoaded -= OnEventsLoaded;
        MC_Game.OnOpenInvitationClick -= LoadQuests;
    }

    void Start() {
        LoadQuests();
    }

    void LoadQuests() {
        // With ending-soon-first order, the first accepted quest in that order becomes the active
        // quest on load.
        SA_Singleton<GooglePlayQuests>.instance.LoadQuests(GP_QuestSortOrder.SORT_ORDER_ENDING_SOON_FIRST);
    }

    //#########
    // EVENTS
    //#########

    private void OnQuestsLoaded(GooglePlayResult result){
        if(result.IsSucceeded){
            foreach(GP_Quest q in SA_Singleton<GooglePlayQuests>.instance.GetQuests()) {
                // This only fills an empty slot, so an active quest that is already set is kept
                // and the first accepted quest in the list wins.
                if(q.AcceptedTimestamp > 0 && User.currentUser.ActiveGPQuest == null) {
                    User.currentUser.ActiveGPQuest = q;
                }
            }
        }

        // This runs even after a failed load, so a quest set earlier still hides the selector.
        if(User.currentUser.ActiveGPQuest != null) {
           SelectQuestContainer.SetActive(false);
        }
    }

    private void OnQuestsAccepted(GP_QuestResult result){
        // A failed accept carries no quest, so the active quest and the selector stay as they are.
        if(result.IsSucceeded){
            User.currentUser.ActiveGPQuest = result.quest;
            SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Quest:"+ User.currentUser.ActiveGPQuest.Name, "QuestsAccepted");
            SelectQuestContainer.SetActive(false);
        }
    }

    public void OpenQuestUI() {
        // Accepting a quest from this UI comes back through OnQuestsAccepted.
        SA_Singleton<GooglePlayQuests>.Instance.ShowQuests();
    }


    private void OnEventsLoaded(GooglePlayResult result){
        // Events Loaded
        foreach(GP_Event e in SA_Singleton<GooglePlayEvents>.instance.Events){
            // Each loaded event's fields are written to the log, and nothing is stored.
            Debug.Log(e.Id);
            Debug.Log(e.Description);
            Debug.Log(e.FormattedValue);
            Debug.Log(e.Value);
            Debug.Log(e.IconImageUrl);
            Debug.Log(e.icon);
        }
    }

    private void OnQuestsCompleted(GP_QuestResult result){
        // Quests Completed
        if(result.IsSucceeded){
        GP_Quest q = result.GetQuest();
            // The first reward data entry is converted to an integer energy amount; for example,
            // "50" adds 50 energy.
            User.currentUser.AddUserEnergy(Convert.ToInt32(q.RewardData[0]));
            SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Quest:"+ q.Name, "QuestsCompleted_Reward_"+q.RewardData[0]);
        }
    }
}
