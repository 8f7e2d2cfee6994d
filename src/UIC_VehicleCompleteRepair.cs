/*
 * Drives the complete-repair button for whichever vehicle the store's data panel opened last. Each
 * panel open moves the status-change subscription to the new vehicle. Both the panel event and
 * later status changes re-run the same check: a READY vehicle with a positive complete-repair
 * energy cost gets an enabled button showing that cost, and any other vehicle gets a disabled one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIC_VehicleCompleteRepair : MonoBehaviour {

		public Button VehicleRepairButton;
		public Text VehicleRepairButtonText;

		public Text VehicleCompleteRepairCost;

		public Vehicle ActiveVehicle;
	// Use this for initialization
	void Awake () {

		StoreBase.OnOpenVehicleDataPanel += UpdateCompleteRepairButton;
	}

	void OnDestroy () {

		StoreBase.OnOpenVehicleDataPanel -= UpdateCompleteRepairButton;
		if(ActiveVehicle!=null){
			ActiveVehicle.OnVehicleStatusChange -= UpdateCompleteRepairButton;
		}
	}

	private void UpdateCompleteRepairButton(Vehicle VData){
	
		// Reset ActiveVehicle EventListeners
		if(ActiveVehicle!=null){
			ActiveVehicle.OnVehicleStatusChange -= UpdateCompleteRepairButton;
		}

		ActiveVehicle = VData;
		// Listen on ActiveVehicle EventListeners
		ActiveVehicle.OnVehicleStatusChange += UpdateCompleteRepairButton;

		if(ActiveVehicle.VehicleStatus==Vehicle.vehicleStatus.READY){
			if(ActiveVehicle.getCompleteRepairEnergyValue()<=0){
				RepairButton_Disabled();				
			}else{
				RepairButton_Enabled();
			}

		}else{
			RepairButton_Disabled();
		}
	}

	private void RepairButton_Disabled(){
		VehicleRepairButton.interactable = false;

		VehicleRepairButtonText.text = "Vehicle Not Ready";

	}

	private void RepairButton_Enabled(){

		VehicleCompleteRepairCost.text = ActiveVehicle.getCompleteRepairEnergyValue().ToString(GameSettings.LocationFormatetNumbers,GameSettings.LocationFormatProvider);

		VehicleRepairButtonText.text = "Complete Repair";
		VehicleRepairButton.interactable = true;

		// Clearing before adding keeps a single repair handler however often the button is
		// enabled.
		VehicleRepairButton.onClick.RemoveAllListeners();
		VehicleRepairButton.onClick.AddListener(()=>{ActiveVehicle.CompleteRepair();});
	}



	
}
