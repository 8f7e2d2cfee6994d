/*
 * Runs a repeating countdown that enables a collect button when it reaches zero. Collecting
 * restarts the countdown and, only while Google Play is connected, adds tickets to the current
 * user and raises a static event. Start and CollectBonus reset and restart the shared countdown,
 * and Update decrements it by frame time and stops it at zero. Pausing the application sets a flag
 * that freezes the count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class UIC_DailyBonusDayBox : MonoBehaviour {
    public delegate void DailyBonusEventAction();
    public static event DailyBonusEventAction OnDailyBonusCollected;
    public int BonusTickets;
    public int SecondsToNextBonus;
    public float SecondsToNextBonusCountDown;
    public Text TitleText;
    public Image BoxBG;
    public Button CollectButton;
    public Text CollectTimer;
    public Text TicketCountText;  
    private bool CountdownStarted;
    private bool CountdownPaused;

	// Use this for initialization
	void Start () {
        DeactivateDayBox();
        SecondsToNextBonusCountDown = SecondsToNextBonus;
        CountdownStarted = true;
        // The title shows the full interval in minutes: 300 seconds gives "5 Min", and 90 seconds
        // gives "1.5 Min".
        TitleText.text = TimeSpan.FromSeconds(SecondsToNextBonus).TotalMinutes.ToString() + " Min";
        TicketCountText.text = BonusTickets.ToString();
    }
	
	// Update is called once per frame
	void Update () {
        if(CountdownStarted && !CountdownPaused){
            if (SecondsToNextBonusCountDown > 0)
            {
                // Frame-time steps can take the value below zero, and the next frame then takes
                // the else branch.
                SecondsToNextBonusCountDown -= 1 * Time.deltaTime;
                CollectTimer.text = GameSettings.FormattedTimer(TimeSpan.FromSeconds(SecondsToNextBonusCountDown));
            }
            else
            {
                CountdownStarted = false;
                // Clearing the started flag keeps the box activated until CollectBonus restarts
                // the count.
                ActivateDayBox();
            }
        }
    }

    void CollectBonus()
    {
        DeactivateDayBox();
        SecondsToNextBonusCountDown = SecondsToNextBonus;
        CountdownStarted = true;
        // The countdown restarts before this check, so a collect while not connected gives no
        // tickets and still waits a full interval.
        if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            User.currentUser.UserTickets += BonusTickets;
            if(OnDailyBonusCollected != null) 
                OnDailyBonusCollected();
        }
        else {
            Debug.Log("CollectBonus NULL GooglePlayConnection.State: "+ GooglePlayConnection.State + " ");
        }
    }

    private void ActivateDayBox() {
        TicketCountText.color = Color.green;
        BoxBG.color = new Color32(25, 100, 0, 200);
        TitleText.color = Color.white;
        CollectTimer.gameObject.SetActive(false);
        CollectButton.gameObject.SetActive(true);
        CollectButton.interactable = true;
        // Clearing first leaves exactly one CollectBonus listener per activation, so a single
        // click collects once.
        CollectButton.onClick.RemoveAllListeners();
        CollectButton.onClick.AddListener(() => { CollectBonus(); });
    }

    private void DeactivateDayBox() {
        TicketCountText.color = Color.gray;
        BoxBG.color = new Color32(255, 255, 255, 100);
        TitleText.color = Color.black;
        CollectTimer.gameObject.SetActive(true);
        CollectButton.gameObject.SetActive(false);
        CollectButton.interactable = false;
        CollectButton.onClick.RemoveAllListeners();
    }

    void OnApplicationPause(bool pauseStatus) {
        // While the flag is set, Update skips counting entirely.
        CountdownPaused = pauseStatus;
    }
}
