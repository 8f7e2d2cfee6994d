using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Purchasing;
using Stores;
using TMPro;

[AddComponentMenu("Gaspump_Frontend/Panels/PrivateLife/P_SellVehicleWindow")]
public class P_SellVehicleWindow : MonoBehaviour {

    //Container for opening and closing this panel
    public GameObject Container;

    //Connected Vehicle that gets informations from the selected vehicle (selected by the user)
    private Vehicle ActiveVehicle;

    public Text Selected_txt_VehicleSellTimer;          //Shows sell timer for the selected (by the user) vehicle
    public Text txt_VehicleSellPrice;                   //Shows sell price of the selected (by the user) vehicle
    public Text txt_VehicleInstantSellEnergyValue;      //Show instant sell price of the selected (by the user) vehicle
    public Scrollbar sb_VehicleSellPriceScrollbar;      //Sell timer/price weighting
    public Button SellButton;                           //Starts selling the selected (by the user) vehicle
    public Button InstantSellButton;                    //Instant removes the selected (by the user) vehicle

    void Awake()
    {
        VehiclePart.OnVehiclePartSelected += DisableContainerVP;

        StoreBase.OnOpenVehicleDataPanel += SetVehicle;    //Selecting the active vehicle (by the user) for this panel
    }

    void OnDestroy()
    {
        VehiclePart.OnVehiclePartSelected -= DisableContainerVP;
        StoreBase.OnOpenVehicleDataPanel -= SetVehicle;
        if (ActiveVehicle != null)
        {
            ActiveVehicle.OnSellVehicleButtonClicked -= UpdateSelWindowVizualData;
        }
    }

    /// <summary>
    /// Configruation of this panel
    /// </summary>
    /// <param name="VData">Selected (by the user) vehicle which will be configured in this panel</param>
    public void SetVehicle(Vehicle VData)
    {

        //Check if button was pressed previously and remove active observer
        if (ActiveVehicle != null)
        {
            // Unsubscribes the previous vehicle so its sell button click does not open this window
            // for the wrong vehicle.
            ActiveVehicle.OnSellVehicleButtonClicked -= UpdateSelWindowVizualData;
        }

        //Set new active vehicle and add visual updater as an active observer (event-based -> target event)
        ActiveVehicle = VData;
        ActiveVehicle.OnSellVehicleButtonClicked += UpdateSelWindowVizualData;


        Container.SetActive(false);     //Hide Container (this panel) on SetVehicle for init

        //SellPrice scrollwheel settings and setup button for starting to sell the vehicle
        sb_VehicleSellPriceScrollbar.onValueChanged.RemoveAllListeners();           //Remove prev savd values

        //Visual update
        sb_VehicleSellPriceScrollbar.onValueChanged.AddListener(delegate (float a)
        {
            UpdateSellPrice();              //Updates the view
        });

        //Default value of the sell price timer weighting
        if (ActiveVehicle.VehicleStatus != Vehicle.vehicleStatus.SELLING) sb_VehicleSellPriceScrollbar.value = 0.25f;

        //Button clickevent
        SellButton.onClick.RemoveAllListeners();
        // Reads ActiveVehicle at click time, so the button follows later selections.
        SellButton.onClick.AddListener(() => { ActiveVehicle.StartSellVehicle(); });

        //Setup Button to sell the instant this vehicle + Refund some energy
        InstantSellButton.onClick.RemoveAllListeners();
        InstantSellButton.onClick.AddListener(() => { ActiveVehicle.InstantSellVehicle(); });
    }

    /// <summary>
    /// Used for eventhandling
    /// </summary>
    public void DisableContainer()
    {
        Container.SetActive(false);
    }

    /// <summary>
    /// Hides this panel when a vehicle part is selected (event-based)
    /// </summary>
    void DisableContainerVP(VehiclePart V)
    {
        Container.SetActive(false);
    }

    /// <summary>
    /// target event update event based by setting up the visual representation of the currently selected vehicle
    /// </summary>
    void UpdateSelWindowVizualData()
    {
        Container.SetActive(true);
        UpdateSellPrice();
    }

    /// <summary>
    /// Updates the values in the UI
    /// </summary>
    void UpdateSellPrice()
    {
        if (ActiveVehicle.VehicleStatus == Vehicle.vehicleStatus.READY)
        {
            //Visual update of the connected texts elements (UI) 
			txt_VehicleSellPrice.text = ActiveVehicle.CalculateSellPrice(sb_VehicleSellPriceScrollbar.value).ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
            Selected_txt_VehicleSellTimer.text = ActiveVehicle.getFormattedCalculateSellTimer();
            txt_VehicleInstantSellEnergyValue.text = ActiveVehicle.getInstantSellEnergyValue().ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
        }
    }
}
