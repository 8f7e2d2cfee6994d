/*
 * Fills the vehicle detail widgets whenever VehicleBase.OnOpenBuyableVehicleData fires,
 * independently of the panel that opens on the same event. It sets the name and both price labels,
 * hands the vehicle to both purchase buttons, and sets each button's visibility and interactivity
 * from the current user's energy and money. It also sets the condition bar.
 */
using UnityEngine;
using UnityEngine.UI;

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

	private void OnDestroy()
	{
		VehicleBase.OnOpenBuyableVehicleData -= UpdateVisualizerData;
	}

    void UpdateVisualizerData(Vehicle VData)
    {
        // The displayed name is VehicleType's string form.
        txt_VehicleName.text = VData.VehicleType.ToString();

        // Both buttons get the shown vehicle and its price text whatever the money and energy, so
        // a tap on a disabled button reaches this vehicle's own purchase check.
        BuyWithEnergyButton.transform.Find("Text").GetComponent<Text>().text = VData.EnergyBuyPrice.ToString();
        BuyWithEnergyButton.GetComponent<UIC_BuyVehicleEnergyButton>().BuyVehicle = VData;
        // Find("Text") looks only among direct children, so each button needs a child named
        // "Text". Money is formatted with the game's number settings, while energy uses a plain
        // ToString.
        BuyWithMoneyButton.transform.Find("Text").GetComponent<Text>().text = VData.BuyPrice.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
        BuyWithMoneyButton.GetComponent<UIC_BuyVehicleMoneyButton>().BuyVehicle = VData;

        // A price equal to the balance counts as affordable: with a price of 10 and energy of 10,
        // the button is interactive.
        if (!VData.BuyableWithEnergy)
        {
            BuyWithEnergyButton.SetActive(false);
        }
        else if (User.currentUser.UserEnergy >= VData.EnergyBuyPrice)
        {
            BuyWithEnergyButton.SetActive(true);
            BuyWithEnergyButton.GetComponent<Button>().interactable = true;
        }
        else
        {
            BuyWithEnergyButton.SetActive(true);
            BuyWithEnergyButton.GetComponent<Button>().interactable = false;
        }

        // The money button is never hidden, only made non-interactive.
        if (User.currentUser.UserMoney >= VData.BuyPrice)
        {
            BuyWithMoneyButton.GetComponent<Button>().interactable = true;
        }
        else
        {
            BuyWithMoneyButton.GetComponent<Button>().interactable = false;
        }

        // Scrollbar.size is clamped to 0–1, and the text is given that clamped value rather than
        // the raw condition.
        VehicleConditionBar.size = VData.VehicleConditionNormalized;
        VehicleConditionBarText.UpdateCondition(VehicleConditionBar.size);
    }


}
