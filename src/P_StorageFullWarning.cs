/*
 * Shows a warning panel when vehicle, employee or vehicle-part storage reaches its limit. It sets
 * a title and points the Upgrade button at a timed sequence: close all open panels, after one
 * second open the selected store's panel, then half a second later switch that store to its
 * upgrades tab. The store is captured in LastActiveStore when the button is pressed, so both
 * delayed steps act on that store.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Purchasing;
using Stores;
using TMPro;

[AddComponentMenu("Gaspump_Frontend/Panels/Other/P_StorageFullWarning")]
public class P_StorageFullWarning : Panels
{
    public Text txt_TitleText;
    public Button UpgradeButton;

	private Store LastActiveStore;

    // Use this for initialization
    public override void Awake () 
	{
        base.Awake();
        StoreBase.OnStorageMaxValueReached_Vehicles += StorageMaxValueReached_Vehicles;
        StoreBase.OnStorageMaxValueReached_Employees += StorageMaxValueReached_Employees;
        StoreBase.OnStorageMaxValueReached_VehicleParts += StorageMaxValueReached_VehicleParts;

        // Closed in Awake so the panel is hidden before any storage event can arrive.
        ClosePanel();
    }

    void OnDestroy()
    {
        StoreBase.OnStorageMaxValueReached_Vehicles -= StorageMaxValueReached_Vehicles;
        StoreBase.OnStorageMaxValueReached_Employees -= StorageMaxValueReached_Employees;
        StoreBase.OnStorageMaxValueReached_VehicleParts -= StorageMaxValueReached_VehicleParts;
    }

    void StorageMaxValueReached_Vehicles()
    {
        txt_TitleText.text = "Vehicle Storage Full";
        // Clearing first stops repeated warnings from stacking handlers on the button.
        UpgradeButton.onClick.RemoveAllListeners();
        UpgradeButton.onClick.AddListener(() => { OpenStoreUpgradeTab(); });
        OpenPanel(true);
    }

    void StorageMaxValueReached_Employees()
    {
        txt_TitleText.text = "Employee Storage Full";
        UpgradeButton.onClick.RemoveAllListeners();
        UpgradeButton.onClick.AddListener(() => { OpenStoreUpgradeTab();  });
        OpenPanel(true);
    }

    void StorageMaxValueReached_VehicleParts()
    {
        txt_TitleText.text = "VehicleParts Storage Full";
        UpgradeButton.onClick.RemoveAllListeners();
        UpgradeButton.onClick.AddListener(() => { OpenStoreUpgradeTab();  });
        OpenPanel(true);
    }

    void OpenStoreUpgradeTab()
    {
		LastActiveStore = User.currentUser.selectedStore ;

		//Open panel if not active (and other panels)
		CloseAllOpenedPanels();	
		// Invoke finds the method by its name string, so renaming OpenUpgradePanel also requires
		// changing this string.
		Invoke("OpenUpgradePanel", 1);
    }

	void OpenUpgradePanel()
	{
		if (LastActiveStore != null)
		{
			// No store was selected when the button was pressed, so nothing opens and the tab step
			// is never scheduled.
			LastActiveStore.On_ClickOpenStorePanel(LastActiveStore);	//Open Store Panel
			Invoke("OpenUpgradeTab", 0.5f);
		}
	}

	void OpenUpgradeTab()
	{
		// No null check is needed here, because this step is only scheduled after LastActiveStore
		// was found non-null.
		LastActiveStore.On_ShowUpgradesClicked();					//Open upgrade tab
	}
}
