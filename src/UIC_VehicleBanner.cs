/*
 * Fills a vehicle banner with the vehicle's name, buy price and condition, and enables the buy
 * button only when the user can afford it. SetVehicleData stores the vehicle and subscribes to the
 * shared vehicle-data change event. Any such change then redraws this banner from the stored
 * vehicle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class UIC_VehicleBanner : MonoBehaviour {

		private Vehicle VehicleData;

		public Text txt_VehicleName;
		public Text txt_VehicleBuyPrice; 

		public Scrollbar sb_VehicleCondition;
		public TXT_WriteVehicleStatus VehicleConditionChanger;

		public Button btn_VehicleBuyButton;

		public void SetVehicleData(Vehicle SVehicle){
			VehicleData = SVehicle;
			// Removing before adding keeps one handler however often this is called.
			VehicleBase.OnVehicleDataChange-=UpdateVehicleVisibleData;
			VehicleBase.OnVehicleDataChange+=UpdateVehicleVisibleData;
			UpdateVehicleVisibleData();

		}



		private void UpdateVehicleVisibleData(){
			txt_VehicleName.text = VehicleData.VehicleType.ToString();
			txt_VehicleBuyPrice.text = VehicleData.BuyPrice.ToString(GameSettings.LocationFormatetNumbers,GameSettings.LocationFormatProvider);

			// The normalized condition sets the scrollbar's handle size, and that size is passed
			// on to the status text writer.
			sb_VehicleCondition.size = VehicleData.VehicleConditionNormalized;
			VehicleConditionChanger.UpdateCondition(sb_VehicleCondition.size);

			// Clearing listeners first leaves one buy handler per redraw, and an unaffordable
			// vehicle leaves the button with none.
			btn_VehicleBuyButton.onClick.RemoveAllListeners();
			if(User.currentUser.UserMoney>=VehicleData.BuyPrice){
				btn_VehicleBuyButton.interactable = true;
				btn_VehicleBuyButton.onClick.AddListener(()=>{OpenBuyVehiclePanel(VehicleData);});

				
			}else{

				btn_VehicleBuyButton.interactable = false;
			}

		}

		private void OpenBuyVehiclePanel(Vehicle VData){
			VData.On_OpenBuyableVehicleData(VData);

		}

		void OnDestroy(){
			VehicleBase.OnVehicleDataChange-=UpdateVehicleVisibleData;
		}

	
}
