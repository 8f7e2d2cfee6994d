using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Refreshes name, price buttons and condition bar whenever a buyable vehicle is opened.
/// </summary>
public class P_BuyableVehicleDataVisualizer : MonoBehaviour {

    public Text txt_VehicleName;
    public Scrollbar VehicleConditionBar;
    public TXT_WriteVehicleStatus VehicleConditionBarText;

    public GameObject BuyWithMoneyButton;
    public GameObject BuyWithEnergyButton;

	private void Awake()
	{
        VehicleBase.OnOpenBuyableVehicleData += UpdateVisualizerData;
	}

    void UpdateVisualizerData(Vehicle VData)
    {
        txt_VehicleName.text = VData.VehicleType.ToString();

        // The energy button is hidden if energy purchase is not allowed, and shown disabled when
        // energy is short.
        if (!VData.BuyableWithEnergy)
        {
            BuyWithEnergyButton.SetActive(false);
        }
        else if (User.currentUser.UserEnergy >= VData.EnergyBuyPrice)
        {
            BuyWithEnergyButton.SetActive(true);
            BuyWithEnergyButton.GetComponent<Button>().interactable = true;
            BuyWithEnergyButton.transform.Find("Text").GetComponent<Text>().text = VData.EnergyBuyPrice.ToString();
            // The target vehicle is assigned only when affordable, so a disabled button keeps its
            // previous price text and vehicle.
            BuyWithEnergyButton.GetComponent<UIC_BuyVehicleEnergyButton>().BuyVehicle = VData;
        }
        else
        {
            BuyWithEnergyButton.SetActive(true);
            BuyWithEnergyButton.GetComponent<Button>().interactable = false;
        }

        // The money button is never hidden, only made non-interactive; price text and target
        // change only when affordable.
        if (User.currentUser.UserMoney >= VData.BuyPrice)
        {
            BuyWithMoneyButton.GetComponent<Button>().interactable = true;
            BuyWithMoneyButton.transform.Find("Text").GetComponent<Text>().text = VData.BuyPrice.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
            BuyWithMoneyButton.GetComponent<UIC_BuyVehicleMoneyButton>().BuyVehicle = VData;
        }
        else
        {
            BuyWithMoneyButton.GetComponent<Button>().interactable = false;
        }

        VehicleConditionBar.size = VData.VehicleConditionNormalized;
        // The text is driven from the bar's size rather than straight from the vehicle value.
        VehicleConditionBarText.UpdateCondition(VehicleConditionBar.size);
    }


}
