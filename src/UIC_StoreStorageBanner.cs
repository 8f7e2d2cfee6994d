/*
 * Shows one stored vehicle part as a banner: SetUpStorageData keeps the part and refreshes the
 * labels at once, hiding the working-status object and showing the free marker.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIC_StoreStorageBanner : MonoBehaviour, IPointerClickHandler {

	private VehiclePart BannerStorage;

	public Text txt_VehiclePartCondition;
	public Text txt_VehiclePartName;
	public GameObject SB_GO_WorkingStatus;
	public GameObject FreeInfo;

	public void SetUpStorageData(VehiclePart VD) {
		
		BannerStorage = VD;
		UpdateBannerVisibleData();
		
	}
	
	private void UpdateBannerVisibleData() {
		
		// The percent sign is prepended by hand, and the number is formatted with the GameSettings
		// format string and provider rather than the device culture.
		txt_VehiclePartCondition.text = "%" +  BannerStorage.VehiclePartCondition.ToString(GameSettings.LocationFormatetPercent, GameSettings.LocationFormatProvider);
		txt_VehiclePartName.text = BannerStorage.VehiclePartType.ToString();
		SB_GO_WorkingStatus.SetActive(false);
		FreeInfo.SetActive(true);
		
	}

	public void OnPointerClick (PointerEventData eventData) {
		// do nothing here
	}

}
