using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Purchasing;
using Stores;
using TMPro;

[AddComponentMenu("Gaspump_Frontend/Panels/PrivateLife/P_SellVehicleTimerWindow")]
public class P_SellVehicleTimerWindow : MonoBehaviour {

    //Container for opening and closing this panel
    public GameObject Container;

    public Text txt_VehicleSellTimer;               //Shows sell timer for the selected (by the user) vehicle
    public Text txt_VehicleSellPrice;               //Shows sell price of the selected (by the user) vehicle
    public Button CancelSellButton;                 //Cancels selling the selected (by the user) vehicle
    public Button InstantSellButton;                //Instantly sells the selected (by the user) vehicle
    public Text txt_InstantSellCost;                //Show instant sell costs 

    private Vehicle ActiveVehicle;                  //Selected (by the userr) vehicle

    void Awake()
    {
        StoreBase.OnOpenVehicleDataPanel += SetVehicle;    //Selecting the active vehicle (by the user) for this panel
    }

    void OnDestroy()
    {
        StoreBase.OnOpenVehicleDataPanel -= SetVehicle;
        if (ActiveVehicle != null)
        {
            ActiveVehicle.OnVehicleStatusChange -= UpdateSelWindowVizualData;
            ActiveVehicle.OnVehicleSellStartButtonClicked -= UpdateSellPrice;
        }
    }

	/// <summary>
	/// Configruation of this panel
	/// </summary>
	/// <param name="VData">Selected (by the user) vehicle which will be configured in this panel</param>
	public void SetVehicle(Vehicle VData)
    {
        Container.SetActive(false);

        //Check if button was pressed previously and remove active observer
        if (ActiveVehicle != null)
        {
            // Without this, an earlier vehicle's status changes would keep updating and opening
            // this window.
            ActiveVehicle.OnVehicleStatusChange -= UpdateSelWindowVizualData;
            ActiveVehicle.OnVehicleSellStartButtonClicked -= UpdateSellPrice;
        }

        //Setting up new active vehicle
        ActiveVehicle = VData;
        ActiveVehicle.OnVehicleStatusChange += UpdateSelWindowVizualData;
        ActiveVehicle.OnVehicleSellStartButtonClicked += UpdateSellPrice;

        //Setting up cancel sell button for this vehicle
        CancelSellButton.onClick.RemoveAllListeners();
        // The lambdas read ActiveVehicle when clicked, not when added, so they always act on the
        // currently selected vehicle.
        CancelSellButton.onClick.AddListener(() =>
        {
            ActiveVehicle.CancelVehicleSell();
        });

		//Setup instant sell cost
		txt_InstantSellCost.text = ActiveVehicle.getInstantSellEnergyValue().ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);

        //Setup Button to sell the instant this vehicle (Refund some energy)
        InstantSellButton.onClick.RemoveAllListeners();
        InstantSellButton.onClick.AddListener(() =>
        {
            ActiveVehicle.InstantSellVehicle();
        });
    }

    /// <summary>
    /// Updates the sell price of the currently selected vehicle event-based (target event) 
    /// </summary>
    void UpdateSellPrice()
    {
        if (ActiveVehicle != null)
        {
			// Skipped while no vehicle has been selected, since the event can only be wired after
			// SetVehicle.
			txt_VehicleSellPrice.text = ActiveVehicle.SellPrice.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
        }
    }

    /// <summary>
    /// Updates the currently selected vehicle event-based (target event) 
    /// </summary>
    /// <param name="VData">Selected vehichle (By the user)</param>
    void UpdateSelWindowVizualData(Vehicle VData)
    {
        //Opening panel
        if (ActiveVehicle.VehicleStatus == Vehicle.vehicleStatus.SELLING)
        {
            // Checked first so SetActive is only called when the state actually changes.
            if(!Container.activeInHierarchy) Container.SetActive(true);

            //Visual update of the values
            txt_VehicleSellTimer.text = GameSettings.FormattedTimer(ActiveVehicle.VehicleSelling);
			txt_VehicleSellPrice.text = ActiveVehicle.SellPrice.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
			// The instant sell cost is refreshed on each update because it can differ from the
			// value shown when the vehicle was selected.
			txt_InstantSellCost.text = ActiveVehicle.getInstantSellEnergyValue().ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);

            //Setup Button to sell the instant this vehicle (Refund some energy)
            InstantSellButton.onClick.RemoveAllListeners();
            InstantSellButton.onClick.AddListener(() =>
            {
                ActiveVehicle.InstantSellVehicle();
            });
        }
        else
        {
            if (Container.activeInHierarchy) Container.SetActive(false);
        }
    }
}
