/*
 * Routes game-screen button presses to static events that other components subscribe to, and plays
 * a click sound after most button handlers. Start sends a "GameScreen" analytics view and then
 * raises OnGameStarted. Each event is raised only when it has a subscriber, so a press with no
 * listeners only plays its sound. CloseAllPanels closes every Panels object it finds, and ExitGame
 * shows an Android confirmation dialog whose answer is logged and, on YES, quits the application.
 */
using UnityEngine.UI;
using UnityEngine;
using GameAnalyticsSDK;



public class MC_Game : MonoBehaviour
{
    public delegate void MenuAction();
    public static event MenuAction OnGameStarted;
    public static event MenuAction OnBuyNewStoreClick;
    public static event MenuAction OnOpenShopClick;
    public static event MenuAction OnOpenInvitationClick;
    public static event MenuAction OnGPLoginClick;
    public static event MenuAction OnPrivateLifeClicked;

    /// <summary>
    /// Event signature for handlers that need one string, here the name typed for a new store.
    /// </summary>
    public delegate void MenuStringAction(string StringValue);
    public static event MenuStringAction OnNewStoreCreationAcepted;

    void Start()
    {
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendView("GameScreen");

        if (OnGameStarted != null)
        {
            OnGameStarted();
        }
    }

    public void BuyNewStoreClicked()
    {
        if(OnBuyNewStoreClick != null)
        {
            OnBuyNewStoreClick();
        }
        SA_Singleton<SoundController>.Instance.PlayButtonClick(1);
    }
    /// <summary>
    /// LastShopName.text is read only when OnNewStoreCreationAcepted has a subscriber, so the typed
    /// name is taken at click time.
    /// </summary>
    public void BuyNewStoreCreationAcceptClicked(Text LastShopName)
    {
        if(OnNewStoreCreationAcepted != null)
        {
            OnNewStoreCreationAcepted(LastShopName.text);
        }
        SA_Singleton<SoundController>.Instance.PlayButtonClick(1);
    }
    public void BuyNewCarsButtonClicked()
    {
        // Calls the selected store directly instead of raising an event, so User.currentUser and
        // its selectedStore have to be non-null when this runs.
        User.currentUser.selectedStore.On_OpenNewVehicleButtonClick();
        SA_Singleton<SoundController>.Instance.PlayButtonClick(1);
    }
    public void GPLoginClicked()
    {
        if(OnGPLoginClick != null)
        {
            OnGPLoginClick();
        }
        // Plays click sound 2, while the other buttons here pass 1.
        SA_Singleton<SoundController>.Instance.PlayButtonClick(2);
        
    }
    public void OpenShopClicked()
    {
        if(OnOpenShopClick != null)
        {
            OnOpenShopClick();
        }
        SA_Singleton<SoundController>.Instance.PlayButtonClick(1);
    }
    public void OpenInvitationClicked()
    {
        if(OnOpenInvitationClick != null)
        {
            OnOpenInvitationClick();
        }
        SA_Singleton<SoundController>.Instance.PlayButtonClick(1);
    }
    public void CloseAllPanels()
    {
        // FindObjectsOfType skips inactive objects, so panels on inactive GameObjects are not
        // closed by this loop.
        foreach (Panels panels in Object.FindObjectsOfType(typeof(Panels)))
        {
            panels.ClosePanel();
        }
    }
    public void OpenPrivateLifePanel()
    {
        if(OnPrivateLifeClicked != null)
        {
            OnPrivateLifeClicked();
        }
    }
    public void ExitGame()
    {

        AndroidDialog dialog = AndroidDialog.Create("Exit Game", "Are you sure you want to Exit?", "Yes", "NO");
        // Each call creates a new dialog and subscribes OnDialogClose to that dialog's
        // ActionComplete.
        dialog.ActionComplete += OnDialogClose;
    }
    void OnDialogClose(AndroidDialogResult result)
    {
        // A result other than YES or NO matches no case and does nothing.
        switch (result)
        {
            case AndroidDialogResult.YES:
             SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("ExitGame", "OnDialogClose", "YES");
                Application.Quit();
                break;
            case AndroidDialogResult.NO:
                SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("ExitGame", "OnDialogClose", "NO");
                break;
        }
    }
}
