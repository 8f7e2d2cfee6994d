/*
 * Controls the sell button on the vehicle data panel, taking its Button from this object and its
 * label from a child named Text. Each panel open moves the status-change subscription to the newly
 * shown vehicle, and both events re-run the sell check. When the check passes, a click forwards to
 * the vehicle's SellVehicleButtonClick.
 */
using UnityEngine;
using UnityEngine.UI;


	public class UIC_VehicleSellButton : MonoBehaviour {

		public Button VehicleSellButton;
		public Text VehicleSellButtonText;

		public Vehicle ActiveVehicle;

		void Awake(){
			VehicleSellButton = gameObject.GetComponent<Button>();
			VehicleSellButtonText = transform.FindChild("Text").GetComponent<Text>();

			StoreBase.OnOpenVehicleDataPanel += UpdateSellButton;
		}

		void OnDestroy(){
			StoreBase.OnOpenVehicleDataPanel -= UpdateSellButton;
			if(ActiveVehicle!=null){
				ActiveVehicle.OnVehicleStatusChange -= UpdateSellButton;
			}
		}

		private void UpdateSellButton(Vehicle VData){

			// Reset ActiveVehicle EventListeners
			if(ActiveVehicle!=null){
				// Without this, a vehicle shown earlier would keep redrawing the button on behalf
				// of the current one.
				ActiveVehicle.OnVehicleStatusChange -= UpdateSellButton;
			}

			ActiveVehicle = VData;
			// Listen on ActiveVehicle EventListeners
			ActiveVehicle.OnVehicleStatusChange += UpdateSellButton;


			// Selling requires the vehicle to be READY and every one of its parts to be ATTACHED; a
			// vehicle with no parts counts as ready.
			if(ActiveVehicle.VehicleStatus!=Vehicle.vehicleStatus.READY){
				ShowNotSellButton();
			}else{

				bool allPartsReady = true;
				// Scanning stops at the first part that is not ATTACHED.
				foreach(VehiclePart vp in ActiveVehicle.VehicleParts){
					if(vp.VehiclePartStatus!=VehiclePart.vehiclePartStatus.ATTACHED){
						allPartsReady = false;
						break;
					}
				}
				if(allPartsReady){
					ShowSellButton();
				}else{
					ShowNotSellButton();
				}

			}
		}

		private void ShowNotSellButton(){
	
			VehicleSellButton.interactable = false;
			
			VehicleSellButtonText.text = "Vehicle Not Ready";
		}




		private void ShowSellButton(){

			VehicleSellButtonText.text = "Sell Vehicle";
			VehicleSellButton.interactable = true;
			
			
			
			// Clearing first keeps one sell handler on the button however many times it is shown.
			VehicleSellButton.onClick.RemoveAllListeners();
			VehicleSellButton.onClick.AddListener(()=>{SellButtonClick();});
			

		}

		public void SellButtonClick(){
			ActiveVehicle.SellVehicleButtonClick();
	   }



}
