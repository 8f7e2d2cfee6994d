/*
 * When the private-life panel is opened, reselects the tab remembered in PrivateLifeActiveTab,
 * raises the matching static event and rewires both tab buttons. Other components, such as the
 * scroll view controller, subscribe to OnShowHavesButtonClick and OnShowAbleButtonClick to swap
 * their content without holding a reference to this one. Each tab press stores its tab, so the
 * next opening restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Purchasing;
using Stores;
using TMPro;

[AddComponentMenu("Gaspump_Frontend/Panels/PrivateLife/P_PrivateLifePanelTabController")]
public class P_PrivateLifePanelTabController : MonoBehaviour
{
	public delegate void PrivateLifePanelAction();
	public static event PrivateLifePanelAction OnShowHavesButtonClick;
	public static event PrivateLifePanelAction OnShowAbleButtonClick;

    public enum privateLifeActiveTab {ABLE, HAVE };
    public privateLifeActiveTab PrivateLifeActiveTab;

    public Button Tab_Show_Have;
    public Button Tab_Show_Able;

    void Awake()
    {
        MC_Game.OnPrivateLifeClicked += SetupPanelTabs; //Setting up new Tabs
    }

    void OnDestroy()
    {
        // The event is static and outlives this object, so the handler must be removed here.
        MC_Game.OnPrivateLifeClicked -= SetupPanelTabs;
    }

    /// <summary>
    /// Runs on every opening. Handlers of one event run in subscription order, so a listener hooked
    /// during this same dispatch may miss the event raised here.
    /// </summary>
    void SetupPanelTabs()
    {
        //Selecting Active Panel
        if (PrivateLifeActiveTab == privateLifeActiveTab.HAVE)
        {
            Tab_Show_Have.Select();
            ShowHavesButtonClick();
        }
        else
        {
            Tab_Show_Able.Select();
            ShowAbleButtonClick();
        }

       //Setting up tab buttons
        Tab_Show_Have.onClick.RemoveAllListeners();
        Tab_Show_Able.onClick.RemoveAllListeners();

        Tab_Show_Have.onClick.AddListener(() => { ShowHavesButtonClick(); });
        Tab_Show_Able.onClick.AddListener(() => { ShowAbleButtonClick(); });
    }

    //TAB BUTTON FUNCTIONS
    void ShowHavesButtonClick()
    {
        PrivateLifeActiveTab = privateLifeActiveTab.HAVE;
        // The check avoids a null call when nothing has subscribed.
        if (OnShowHavesButtonClick != null) { OnShowHavesButtonClick();}
    }

    void ShowAbleButtonClick()
    {
        PrivateLifeActiveTab = privateLifeActiveTab.ABLE;
        if (OnShowAbleButtonClick != null) { OnShowAbleButtonClick(); }
    }



}
