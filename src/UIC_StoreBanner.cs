using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIC_StoreBanner : MonoBehaviour, IPointerClickHandler {

	private Store StoreData;

	[Header("UI - Elements")]
	public Text txt_StoreName;

	public Scrollbar sb_StoreLevelBar;
	public Text txt_StoreLevelStatusValue;
	public Text txt_RemovingParts_Value;
	public Text txt_RepairingParts_Value;
	public Text txt_SellingVehicles_Value;
	public Text txt_FreeVehicles_Value;

	void Awake()
	{

	}

	public void SetStoreData( Store SData )
	{

		StoreData = SData;

		// Removing before adding keeps exactly one handler, because SetStoreData runs again on
		// every change of this store and would otherwise stack subscriptions.
		StoreBase.OnStoreDataChange -= HandleOnStoreDataChange;
		StoreBase.OnStoreDataChange += HandleOnStoreDataChange;

		txt_StoreName.text = StoreData.StoreName;

		// Cancel first so repeated calls keep a single one-second refresh loop instead of starting
		// another each time.
		CancelInvoke("UpdateStoreVehicleStatus");
		UpdateStoreVehicleStatus();
	}

	/// <summary>
	/// The static event fires for every store, so only a change of this banner's own store redraws
	/// it.
	/// </summary>
	void HandleOnStoreDataChange( Store SData )
	{
		if(SData == StoreData)
			SetStoreData(SData);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		StoreData.On_ClickOpenStorePanel(StoreData);
	}

	void OnDestroy()
	{
		StoreBase.OnStoreDataChange -= HandleOnStoreDataChange;
	}

	void UpdateStoreVehicleStatus()
	{

		// Bar fill is the occupied share, e.g. 3 of 12 vehicles gives 0.25.
		sb_StoreLevelBar.size = (float)StoreData.StoreVehicles.Count / StoreData.Storage_Max_Vehicles;
		txt_StoreLevelStatusValue.text = StoreData.StoreVehicles.Count + " / " + StoreData.Storage_Max_Vehicles;

		int Used_RemovingParts 	= 0;
		int Used_RepairingParts = 0;
		int Used_Selling		= 0;
		int Used_Free			= 0;

		// Each of the four statuses has its own count, so the four totals sum to the vehicle count.
		foreach(Vehicle CV in StoreData.StoreVehicles)
		{
			if(CV.VehicleStatus == Vehicle.vehicleStatus.READY)
			{
				Used_Free++;
			}
			else if(CV.VehicleStatus == Vehicle.vehicleStatus.REMOVINGPARTS)
			{
				Used_RemovingParts++;
			}
			else if(CV.VehicleStatus == Vehicle.vehicleStatus.REPAIRINGPARTS)
			{
				Used_RepairingParts++;
			}
			else if(CV.VehicleStatus == Vehicle.vehicleStatus.SELLING)
			{
				Used_Selling++;
			}
		}

		txt_RemovingParts_Value.text = Used_RemovingParts.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
		txt_RepairingParts_Value.text = Used_RepairingParts.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
		txt_SellingVehicles_Value.text = Used_Selling.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
		txt_FreeVehicles_Value.text = Used_Free.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);

		// Reschedules itself, refreshing every second until cancelled or the banner is destroyed.
		Invoke("UpdateStoreVehicleStatus", 1);
	}
}
