/*
 * Shows the type and normalized condition of the vehicle opened through StoreBase. It keeps them
 * current by following that vehicle's status-change event, and moves the subscription whenever a
 * different vehicle opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_VehicleDataVisualizer : MonoBehaviour {

	public Text txt_VehicleName;

    public Scrollbar VehicleConditionBar;
    public TXT_WriteVehicleStatus VehicleConditionBarText;

    Vehicle ActiveVehicle;
	// Use this for initialization
	void Awake () {
        StoreBase.OnOpenVehicleDataPanel += this.UpdateVisualizerData;
	}

	void OnDestroy () {
		StoreBase.OnOpenVehicleDataPanel -= this.UpdateVisualizerData;
		if (ActiveVehicle != null)
		{
			ActiveVehicle.OnVehicleStatusChange -= UpdateVisualizerData;
		}
	}

	void UpdateVisualizerData(Vehicle VData){
        if (ActiveVehicle != null)
        {
            // Unsubscribing first keeps a single subscription, even when the same vehicle opens
            // again or reports a status change.
            ActiveVehicle.OnVehicleStatusChange -= UpdateVisualizerData;
        }
		ActiveVehicle = VData;
        ActiveVehicle.OnVehicleStatusChange += this.UpdateVisualizerData;
        txt_VehicleName.text = ActiveVehicle.VehicleType.ToString ();
        
        VehicleConditionBar.size = ActiveVehicle.VehicleConditionNormalized;
        // The text follows the bar's size, which the Scrollbar keeps within 0 to 1.
        VehicleConditionBarText.UpdateCondition(VehicleConditionBar.size);
	}
		
}
