/*
 * Keeps exactly one of two list views visible, Have or Able, by following the tab controller's
 * static events. It hooks those events when the private-life panel opens and unhooks them,
 * together with the opening event, when destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Purchasing;
using Stores;
using TMPro;

[AddComponentMenu("Gaspump_Frontend/Panels/PrivateLife/P_PrivateLifeScrollViewController")]
public class P_PrivateLifeScrollViewController : MonoBehaviour {

    public GameObject ListView_Have;
    public GameObject ListView_Able;

    private Store ActiveStore;
    void Awake()
    {
        MC_Game.OnPrivateLifeClicked += SetupListViews;
    }

    void SetupListViews()
    {
        // These subscriptions run on every panel opening, so the handlers are removed first and
        // each static event keeps one.
        P_PrivateLifePanelTabController.OnShowHavesButtonClick -= ShowHaveListPanel;
        P_PrivateLifePanelTabController.OnShowAbleButtonClick -= ShowAbleListPanel;
        P_PrivateLifePanelTabController.OnShowHavesButtonClick += ShowHaveListPanel;
        P_PrivateLifePanelTabController.OnShowAbleButtonClick += ShowAbleListPanel;
    }

    void OnDestroy()
    {
        MC_Game.OnPrivateLifeClicked -= SetupListViews;
        // Static events keep their handlers after this object is destroyed, so all three must be
        // removed here.
        P_PrivateLifePanelTabController.OnShowHavesButtonClick -= ShowHaveListPanel;
        P_PrivateLifePanelTabController.OnShowAbleButtonClick -= ShowAbleListPanel;
    }

    void ShowHaveListPanel()
    {
        // Both views are set in every handler, so the two are never shown together.
        ListView_Have.SetActive(true);
        ListView_Able.SetActive(false);
    }

    void ShowAbleListPanel()
    {
        ListView_Have.SetActive(false);
        ListView_Able.SetActive(true);
    }
}
