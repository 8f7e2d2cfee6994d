/*
 * A Panels subclass that stores the part passed by StoreBase.OnOpenVehiclePartDataPanel and then
 * slides itself in with the open sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_VehiclePartData : Panels {

    private VehiclePart ActiveVehiclePartData;
    public Text txt_VehiclePartName;
    public GameObject VehiclePartBackButton;
    public GameObject VehiclePartForButton;

    public override  void Awake()
    {
        // base.Awake sets up the RectTransform and tween that ClosePanel needs, so it must run
        // before ClosePanel.
        base.Awake();
        StoreBase.OnOpenVehiclePartDataPanel += OpenVehiclePartDataPanel;
        ClosePanel();
    }

    void OnDestroy()
    {
        StoreBase.OnOpenVehiclePartDataPanel -= OpenVehiclePartDataPanel;
    }

    void OpenVehiclePartDataPanel (VehiclePart VPData)
    {
        ActiveVehiclePartData = VPData;
        CalculateBackForButtons(ActiveVehiclePartData);
        OpenPanel(true);
    }

    void CalculateBackForButtons(VehiclePart VPData)
    {
    }
}
