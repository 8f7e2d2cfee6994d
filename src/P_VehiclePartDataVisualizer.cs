/*
 * Fills a name label and a condition bar from the vehicle opened through StoreBase. It follows
 * that vehicle's status-change event and moves the subscription to each newly opened vehicle.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_VehiclePartDataVisualizer : MonoBehaviour {

	public Text txt_VehiclePartName;

    public Scrollbar VehiclePartConditionBar;
    public TXT_WriteVehicleStatus VehiclePartConditionBarText;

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
            // Removing the old handler first keeps one subscription, so repeated opens do not
            // redraw twice per change.
            ActiveVehicle.OnVehicleStatusChange -= UpdateVisualizerData;            
        }
		
		ActiveVehicle = VData;
       
        ActiveVehicle.OnVehicleStatusChange += this.UpdateVisualizerData;
        // The label and bar show the vehicle's own type and condition, not those of any single
        // part.
        txt_VehiclePartName.text = ActiveVehicle.VehicleType.ToString();

        VehiclePartConditionBar.size = ActiveVehicle.VehicleConditionNormalized;
       
        VehiclePartConditionBarText.UpdateCondition(VehiclePartConditionBar.size);

	}

	
}
