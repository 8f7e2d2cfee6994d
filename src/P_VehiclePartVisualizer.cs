/*
 * Shows the condition of the one part type chosen in VPartType, for the vehicle passed by
 * VehicleBase's buyable-vehicle event.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_VehiclePartVisualizer : MonoBehaviour {
    public VehiclePart.vehiclePartTypes VPartType;

    public Text VehiclePartName;
    public Scrollbar VehiclePartCondition;
    public TXT_WriteVehicleStatus VehiclePartConditionText;
   
	// Use this for initialization
	void Awake () {

     VehicleBase.OnOpenBuyableVehicleData += this.UpdateVehiclePartVisualizerData;	
	}

	void OnDestroy () {
		VehicleBase.OnOpenBuyableVehicleData -= this.UpdateVehiclePartVisualizerData;
	}
	

    void UpdateVehiclePartVisualizerData(Vehicle VD)
    {
        VehiclePartName.text = VPartType.ToString();

        foreach (VehiclePart VP in VD.VehicleParts)
        {
            if (VP.VehiclePartType == VPartType)
            {
                // Part condition is read on a 0 to 100 scale: 75 shows as 0.75, and 130 is clamped
                // to 1. If no part matches, the bar and text keep their last values; if several
                // match, the last one wins.
                VehiclePartCondition.size = Mathf.Clamp(VP.VehiclePartCondition / 100f, 0f, 1f);
                VehiclePartConditionText.UpdateCondition(VehiclePartCondition.size);
            }
        }
    
          
    }


}
