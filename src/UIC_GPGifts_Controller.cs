/*
 * Handles ticket gifts between Google Play friends: it sends gift and wish requests with a shared
 * icon and lifetime, shows how many requests are pending and offers to open them, and credits
 * tickets for accepted gifts. Awake subscribes to user ticket changes and three Google Play
 * manager actions, and OnDestroy removes the same four handlers. An accepted gift from a given
 * sender is rewarded at most once per day by storing the date of the last reward in PlayerPrefs,
 * keyed by the sender. Sends, gift results, dialog answers and accepted gifts are also reported as
 * analytics events.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIC_GPGifts_Controller : MonoBehaviour {
    public Text txt_WaitingGiftCount;
    public Text txt_TicketCount;
    public Texture2D TicketIcon;    
    /// <summary>
    /// Tickets credited for each rewarded gift in OnGameRequestAccepted.
    /// </summary>
    private int TicketReward = 25;
    /// <summary>
    /// Lifetime passed to both the gift and the wish requests.
    /// </summary>
    private int GiftRequestLifetimeDays = 14;
    private string GiftRequestDescription = "Please send me Tickets";
    private string GiftSendDescription = "Here is some Tickets";
    /// <summary>
    /// Both payload fields hold the same value, so the two request kinds differ only by type and
    /// description.
    /// </summary>
    private string GiftRequestPayload = "TICKET_PAYLOAD";
    private string GiftSendPayload = "TICKET_PAYLOAD";	
    #region MonoBehaviour Methods
    void Awake(){
        UserBase.OnUserTicketsChange += UpdateTicketCount;
        GooglePlayManager.ActionSendGiftResultReceived += OnGiftResult; 
        GooglePlayManager.ActionPendingGameRequestsDetected += OnPendingGiftsDetected; 
        GooglePlayManager.ActionGameRequestsAccepted += OnGameRequestAccepted; 
    }

    void OnDestroy(){
        UserBase.OnUserTicketsChange -= UpdateTicketCount;
        GooglePlayManager.ActionSendGiftResultReceived -= OnGiftResult; 
        GooglePlayManager.ActionPendingGameRequestsDetected -= OnPendingGiftsDetected; 
        GooglePlayManager.ActionGameRequestsAccepted -= OnGameRequestAccepted; 
    }
    #endregion

    #region UI Methods   
    /// <summary>
    /// Subscribed to the user's ticket-change action, so the label follows every change in the
    /// ticket count.
    /// </summary>
    void UpdateTicketCount(int TCount) {
        txt_TicketCount.text = TCount.ToString();
    }

    // Show Send Gift UI
    public void SendTicket(){
        // TYPE_GIFT sends tickets, using the send description and payload.
        SA_Singleton<GooglePlayManager>.Instance.SendGiftRequest(GPGameRequestType.TYPE_GIFT, GiftRequestLifetimeDays, TicketIcon, GiftSendDescription, GiftSendPayload);
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Gift", "SendTicket");
    }

    // Show Send Wish UI
    public void RequestTicket(){
        // TYPE_WISH asks friends for tickets, using the request description.
        SA_Singleton<GooglePlayManager>.Instance.SendGiftRequest(GPGameRequestType.TYPE_WISH, GiftRequestLifetimeDays, TicketIcon, GiftRequestDescription, GiftRequestPayload);
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Gift", "RequestTicket");
    }

    private void OnGiftResult(GooglePlayGiftRequestResult result){
        if(result.isSuccess){
            SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "OnGiftResult", "isSuccess");
        }else{
            SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "OnGiftResult", "isFailure");
        }
    }

    #endregion

    #region Pending Gifts

    private void OnPendingGiftsDetected(List<GPGameRequest> requests){
        // The label shows the number of pending requests, and it turns red when any are waiting
        // and black when there are none.
        txt_WaitingGiftCount.text = requests.Count.ToString();
        if(requests.Count > 0) {
            txt_WaitingGiftCount.color = Color.red;
        }
        else{
            txt_WaitingGiftCount.color = Color.black;
        }
        // A new dialog is created on each detection, and its answer is handled in
        // OnPromptGiftDialogClose.
        AndroidDialog Dialog = AndroidDialog.Create("Pending Gifts Detected", "UIC_GPGifts_Controller You got few gifts from your friends, do you want to take a look?");
        Dialog.ActionComplete += OnPromptGiftDialogClose; 
    }

    private void OnPromptGiftDialogClose(AndroidDialogResult result){
        // Only YES opens the accept dialog; NO is just reported, and any other result is ignored.
        switch(result){
         case AndroidDialogResult.YES:
            OpenPendingRequests();
            SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "OnPromptGiftDialogClose", "YES");
            break;
         case AndroidDialogResult.NO:
            SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "OnPromptGiftDialogClose", "NO");
            break;
        }
    }

    public void OpenPendingRequests(){
        SA_Singleton<GooglePlayManager>.Instance.ShowRequestsAccepDialog();
    }

    void OnGameRequestAccepted(List<GPGameRequest> gifts) {
        // Requests that are not TYPE_GIFT, such as wishes, get no reward.
        foreach(GPGameRequest r in gifts) {         
            if(r.type == GPGameRequestType.TYPE_GIFT) {
                // "0" is the default meaning no reward has been stored for this sender. The stored
                // value is Day+"."+Month+"."+Year from UnbiasedTime with no zero padding, so day 5
                // of month 3 gives "5.3." followed by the year.
                if(PlayerPrefs.GetString(r.sender,"0") == "0") { 
                   User.currentUser.UserTickets += TicketReward;
                   PlayerPrefs.SetString(r.sender,UnbiasedTime.Instance.Now().Day+"."+ UnbiasedTime.Instance.Now().Month+"."+ UnbiasedTime.Instance.Now().Year);                  
                   SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Gift", "RequestAccepted");
                }
                else if(PlayerPrefs.GetString(r.sender,"0") != UnbiasedTime.Instance.Now().Day+"."+ UnbiasedTime.Instance.Now().Month+"."+ UnbiasedTime.Instance.Now().Year) { 
                   User.currentUser.UserTickets += TicketReward;
                   PlayerPrefs.SetString(r.sender,UnbiasedTime.Instance.Now().Day+"."+ UnbiasedTime.Instance.Now().Month+"."+ UnbiasedTime.Instance.Now().Year);                  
                   SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Gift", "RequestAccepted");
                }
                else {
                    // Same sender on the same day: no tickets are added and the stored date stays
                    // unchanged.
                    Debug.Log("You can get only one gift daily from same friend");
                    SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GameStats", "Gift", "RequestNotAccepted");
                }
            }
        }
    }
    #endregion
}
