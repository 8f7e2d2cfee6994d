/*
 * Switches between two tagged list views, one for vehicles and one for upgrades, in response to
 * clicks on whichever Store was opened last. Awake finds both views and subscribes to the static
 * open-store event. Each open moves the two click handlers onto the new Store, and OnDestroy
 * removes every subscription.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class P_StoreScrollViewController : MonoBehaviour
{

    [NonSerialized]
    private GameObject VehicleListView;

    [NonSerialized]
    private GameObject UpgradeListView;

    [NonSerialized]
    private Store ActiveStore;

    private void Awake()
    {
        // Tag lookup finds only active objects, so both views must be active when Awake runs.
        VehicleListView = GameObject.FindGameObjectWithTag("VehicleDataList");
        UpgradeListView = GameObject.FindGameObjectWithTag("UpgradeDataList");

        // Because the event is static, the unsubscribe in OnDestroy is what stops it from calling
        // into a destroyed component.
        StoreBase.OnClickOpenStorePanel += SetupStorePanels;

    }

    private void OnDestroy()
    {
        StoreBase.OnClickOpenStorePanel -= SetupStorePanels;
        if (ActiveStore != null)
        {
            ActiveStore.OnShowVehicleListClicked -= ShowVehicleListPanel;
            ActiveStore.OnShowUpgradesClicked -= ShowUpgradeListPanel;
        }
    }

    private void SetupStorePanels(Store SData)
    {
        // Unhooking the previous store first keeps its clicks from still toggling the panels after
        // another store opens.
        if (ActiveStore != null)
        {
            ActiveStore.OnShowVehicleListClicked -= ShowVehicleListPanel;
            ActiveStore.OnShowUpgradesClicked -= ShowUpgradeListPanel;
        }

        ActiveStore = SData;

        ActiveStore.OnShowVehicleListClicked += ShowVehicleListPanel;
        ActiveStore.OnShowUpgradesClicked += ShowUpgradeListPanel;
    }

    private void ShowVehicleListPanel()
    {
        VehicleListView.SetActive(true);
        UpgradeListView.SetActive(false);
    }

    private void ShowUpgradeListPanel()
    {
        VehicleListView.SetActive(false);
        UpgradeListView.SetActive(true);
    }
}
