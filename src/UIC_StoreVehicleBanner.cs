/*
 * Shows one store vehicle as a banner with its condition, its type name and one of three panels
 * (working, selling or free) chosen by the vehicle's status. SetUpVehicleData binds the vehicle
 * and subscribes to its status-change event, which calls SetUpVehicleData again, so each status
 * change redraws the banner. While parts are removed or repaired, the banner follows the first
 * working part's status events, whose handler writes the work label and timer. When the static
 * sell event reports this vehicle, the banner unsubscribes and destroys itself, and OnDestroy
 * drops the remaining subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIC_StoreVehicleBanner : MonoBehaviour, IPointerClickHandler {

	private Vehicle BannerVehicle;

	[Header("UI Panels - Elements")]
	public Text txt_VehicleCondition;
	public Text txt_VehicleName;

	public GameObject SB_GO_WorkingStatus;
	public Text txt_VehicleWorkType;
	public Text txt_VehicleWorkTimer;

	public GameObject SB_GO_SellingStatus;
	public Text txt_VehicleSellTimer;

	public GameObject VehicleFreeInfo;

	private VehiclePart WorkingVehiclePart;

	public void SetUpVehicleData( Vehicle VD )
	{

		// A repeat call with the same vehicle, as the status event makes, keeps the current
		// subscriptions; a different vehicle moves both subscriptions over to it.
		if(BannerVehicle != null)
		{
			if(BannerVehicle != VD)
			{
				BannerVehicle.OnVehicleStatusChange -= SetUpVehicleData;
				VehicleBase.OnSellVehicle -= VehicleSellCompleted;
				
				BannerVehicle = VD;
				BannerVehicle.OnVehicleStatusChange += SetUpVehicleData;
				VehicleBase.OnSellVehicle += VehicleSellCompleted;
			}
		}
		else
		{
			BannerVehicle = VD;
			BannerVehicle.OnVehicleStatusChange += SetUpVehicleData;
			VehicleBase.OnSellVehicle += VehicleSellCompleted;
		}

		UpdateBannerVisibleData();

	}

	void VehicleSellCompleted( Vehicle SellVehicle )
	{

		if(SellVehicle == BannerVehicle)
		{
			// Unsubscribed and cleared before Destroy, so clicks and OnDestroy treat the banner as
			// having no vehicle.
			BannerVehicle.OnVehicleStatusChange -= SetUpVehicleData;
			BannerVehicle = null;

			if(gameObject != null)
			{
				Destroy( gameObject );
			}

		}

	}

	void OnDestroy()
	{
	
		if(BannerVehicle != null)
		{
			BannerVehicle.OnVehicleStatusChange -= SetUpVehicleData;
		}
		// Removed whether or not a vehicle is still bound, because VehicleSellCompleted clears
		// BannerVehicle but leaves this static subscription in place.
		VehicleBase.OnSellVehicle -= VehicleSellCompleted;
		if(WorkingVehiclePart != null)
		{
			WorkingVehiclePart.OnVehiclePartStatusChange -= UpdateVehiclePartVizual;
		}

	}

	void UpdateBannerVisibleData()
	{

		txt_VehicleCondition.text = BannerVehicle.VehicleConditionNormalized.ToString(GameSettings.LocationFormatetPercent, GameSettings.LocationFormatProvider);
		txt_VehicleName.text = BannerVehicle.VehicleType.ToString();

		SB_GO_WorkingStatus.SetActive(false);
		SB_GO_SellingStatus.SetActive(false);
		VehicleFreeInfo.SetActive(false);
		
		// REMOVINGPARTS and REPAIRINGPARTS share the working panel, and SELLING gets the selling
		// panel; READY and any other status fall through to the free info.
		if(BannerVehicle.VehicleStatus == Vehicle.vehicleStatus.REMOVINGPARTS
		   || BannerVehicle.VehicleStatus == Vehicle.vehicleStatus.REPAIRINGPARTS)
		{
			SB_GO_WorkingStatus.SetActive(true);
			
			UpdateBannerWorkStatus();
		}	
		else if(BannerVehicle.VehicleStatus == Vehicle.vehicleStatus.SELLING)
		{
			SB_GO_SellingStatus.SetActive(true);
			
			UpdateBannerSellStatus();
		}
		else
		{
			VehicleFreeInfo.SetActive(true);
		}
		
		
	}

	void UpdateBannerWorkStatus()
	{

		VehiclePart vp = null;

		// Takes the first part that is detaching, attaching or repairing; vp stays null when no
		// part is working.
		foreach(VehiclePart p in BannerVehicle.VehicleParts)
		{
			if(p.VehiclePartStatus == VehiclePart.vehiclePartStatus.DETACHING || p.VehiclePartStatus == VehiclePart.vehiclePartStatus.ATTACHING || p.VehiclePartStatus == VehiclePart.vehiclePartStatus.REPAIRING)
			{
				vp = p;
				break;
			}
		}

		// If a different part (or none) now works, the handler moves to it; if it is the same
		// part, it is re-added once. Both paths return before the first-time subscription below.
		if(WorkingVehiclePart != null)
		{
			if(WorkingVehiclePart != vp)
			{
				WorkingVehiclePart.OnVehiclePartStatusChange -= UpdateVehiclePartVizual;

				WorkingVehiclePart = vp;
				if(WorkingVehiclePart != null)
					WorkingVehiclePart.OnVehiclePartStatusChange += UpdateVehiclePartVizual;

				return;
			}
			else
			{
				// Removing before adding keeps one handler while the same part goes on working.
				WorkingVehiclePart.OnVehiclePartStatusChange -= UpdateVehiclePartVizual;
				WorkingVehiclePart.OnVehiclePartStatusChange += UpdateVehiclePartVizual;

				return;
			}
		}

		if(vp != null)
		{
			WorkingVehiclePart = vp;
			WorkingVehiclePart.OnVehiclePartStatusChange += UpdateVehiclePartVizual;
		}

	}

	void UpdateVehiclePartVizual( VehiclePart VPart )
	{

		if(txt_VehicleWorkTimer != null)
		{
			if(VPart.VehiclePartStatus == VehiclePart.vehiclePartStatus.DETACHING)
			{
				txt_VehicleWorkType.text = "Removing " + VPart.VehiclePartType.ToString();
				txt_VehicleWorkTimer.text = GameSettings.FormattedTimer( VPart.VehiclePartDetaching );
			}
			else if(VPart.VehiclePartStatus == VehiclePart.vehiclePartStatus.ATTACHING)
			{
				txt_VehicleWorkType.text = "Attaching " + VPart.VehiclePartType.ToString();
				txt_VehicleWorkTimer.text = GameSettings.FormattedTimer( VPart.VehiclePartAttaching );
			}
			else if(VPart.VehiclePartStatus == VehiclePart.vehiclePartStatus.REPAIRING)
			{
				txt_VehicleWorkType.text = "Repairing " + VPart.VehiclePartType.ToString();
				txt_VehicleWorkTimer.text = GameSettings.FormattedTimer( VPart.VehiclePartRepairing );
			}
			else
			{
				// Any other status means the part stopped working, so the banner stops listening;
				// the field keeps the part until the next UpdateBannerWorkStatus replaces it.
				WorkingVehiclePart.OnVehiclePartStatusChange -= UpdateVehiclePartVizual;
			}
		}
	}

	void UpdateBannerSellStatus()
	{
		if(BannerVehicle != null)
		{
			// Written only when UpdateBannerVisibleData runs, so the text shows the time from the
			// last status change and is not refreshed on its own.
			txt_VehicleSellTimer.text = GameSettings.FormattedTimer(BannerVehicle.VehicleSelling);
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if(BannerVehicle != null)
		{
			// The data panel opens through the current user's selected store, not through the
			// vehicle itself.
			User.currentUser.selectedStore.On_OpenVehicleDataPanel(BannerVehicle);
		}
	}

}
