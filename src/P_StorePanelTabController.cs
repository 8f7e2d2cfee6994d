/*
 * Keeps the store panel's Vehicles/Upgrades tabs in step with the store being shown. On each
 * open-store event it moves its subscription from the previous store's OnShowUpgradesClicked to
 * the new store's. It then reselects the remembered tab, asks the store to show the matching
 * content and rewires both tab buttons. StoreActiveTab persists across stores, so switching stores
 * keeps the same tab.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Purchasing;
using Stores;
using TMPro;

[AddComponentMenu("Gaspump_Frontend/Panels/MainGame/P_StorePanelTabController")]
public class P_StorePanelTabController : MonoBehaviour
{
    public enum storeActiveTab {VEHICLES, UPGRADES};
    public storeActiveTab StoreActiveTab;

    //Store Window Tab Buttons Vehicles/Upgrades
    public Button Tab_Show_Vehicles;
    public Button Tab_Show_Upgrades;

	private Store ActiveStore;

    void Awake()
    {
        StoreBase.OnClickOpenStorePanel += SetupStorePanelTabs;      //Setting up tab for new Store
    }

    void OnDestroy()
    {
        StoreBase.OnClickOpenStorePanel -= SetupStorePanelTabs;
        if(ActiveStore!=null)
        {
            // Detaches from the last shown store, whose event would otherwise keep a reference to
            // this component.
            ActiveStore.OnShowUpgradesClicked -= UpdateTabs;
        }
    }

    void SetupStorePanelTabs(Store SData)
    {
        //Removing Observer if existing
        if(ActiveStore!=null)
        {
            // Without this step, an earlier store could still trigger UpdateTabs after a different
            // store is shown.
            ActiveStore.OnShowUpgradesClicked -= UpdateTabs;
        }

        //Setting up new Store Data (Event - based (target-event)) 
        ActiveStore = SData;
        ActiveStore.OnShowUpgradesClicked += UpdateTabs;

        //Selecting Active Panel
        if (StoreActiveTab == storeActiveTab.VEHICLES)
        {
            // Select only marks the button as selected; the click handler below does the actual
            // tab switch.
            Tab_Show_Vehicles.Select();
            ShowVehiclesButtonClick();
        }
        else
        {
            Tab_Show_Upgrades.Select();
            ShowStoragesButtonClick();
        }

        //Connect buttons to tab blades
        Tab_Show_Vehicles.onClick.RemoveAllListeners();
        Tab_Show_Upgrades.onClick.RemoveAllListeners();

        Tab_Show_Vehicles.onClick.AddListener(() => { ShowVehiclesButtonClick(); });
        Tab_Show_Upgrades.onClick.AddListener(() => { ShowStoragesButtonClick(); });
    }

	/// <summary>
	/// Target-event called function
	/// </summary>
    void UpdateTabs()
    {
        //Selecting Active Panel
        if (StoreActiveTab == storeActiveTab.VEHICLES)
        {
            Tab_Show_Vehicles.Select();
        }
        else
        {
            Tab_Show_Upgrades.Select();
        }
    }

    //TAB BUTTON FUNCTIONS
    void ShowVehiclesButtonClick()
    {
        StoreActiveTab = storeActiveTab.VEHICLES;
        // ActiveStore is always set here, because both tab handlers are wired only after
        // SetupStorePanelTabs assigns it.
        ActiveStore.On_ShowVehicleListClicked();
    }

    void ShowStoragesButtonClick()
    {
        StoreActiveTab = storeActiveTab.UPGRADES;
        ActiveStore.On_ShowUpgradesClicked();
    }

   
}
