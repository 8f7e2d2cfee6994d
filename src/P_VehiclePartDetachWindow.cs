/*
 * A detail window for one selected part that shows its name, a condition bar and percentage, and
 * one set of action fields picked by the part's status. Part selection (a static event) and the
 * part's own status changes both go into UpdateDetachWindow. Opening a vehicle data panel and that
 * vehicle's status changes both go into SetUpDetachWindow. That method hides the window when the
 * part on show no longer belongs to the vehicle, and jumps to a working part while the vehicle is
 * busy. Each handler unsubscribes the previous vehicle or part before subscribing the new one.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_VehiclePartDetachWindow : MonoBehaviour
{
    public GameObject Container;
    public Text txt_VehiclePartName;
    public Scrollbar VehiclePartCondition;
    public Text txt_VehiclePartCondition;
    public GameObject VehiclePartDetachField;
    public Button btn_VehiclePartDetachTimer;
    public Text txt_VehiclePartDetachTimer;
    public GameObject VehiclePartRemovingStarted;
    public Text txt_VehiclePartRemovingStartedTimer;
    public GameObject VehiclePartRepairField;
    public Button btn_VehiclePartRepairTimer;
    public Text txt_VehiclePartRepairTimer;
    public GameObject VehiclePartReparingStarted;
    public Text txt_VehiclePartRepairingStartedTimer;
    public GameObject VehiclePartInstantRepairField;
    public Button btn_VehiclePartInstantRepair;
    public Text txt_VehiclePartInstantRepairCost;
    public GameObject VehiclePartFullRepairedField;

    private VehiclePart ActiveVehiclePart;
    private Vehicle ActiveVehicle;

    private void Awake()
    {
        VehiclePart.OnVehiclePartSelected += UpdateDetachWindow;
        StoreBase.OnOpenVehicleDataPanel += SetUpDetachWindow;
        // The container stays hidden until a part is selected or a busy vehicle yields a working
        // part.
        Container.SetActive(false);
    }

    private void OnDestroy()
    {
        VehiclePart.OnVehiclePartSelected -= UpdateDetachWindow;
        StoreBase.OnOpenVehicleDataPanel -= SetUpDetachWindow;
        if (ActiveVehicle != null)
        {
            ActiveVehicle.OnVehicleStatusChange -= SetUpDetachWindow;
        }
        ResetActiveVehiclePart();
    }

    /// <summary>
    /// This does nothing when no part is active, so OnDestroy can call it unconditionally.
    /// </summary>
    private void ResetActiveVehiclePart()
    {
        if(ActiveVehiclePart != null)
        {
            ActiveVehiclePart.OnVehiclePartStatusChange -= UpdateDetachWindow;
            ActiveVehiclePart = null;
        }
    }

    private void SetUpDetachWindow(Vehicle VData)
    {
        if(ActiveVehicle != null)
        {
            ActiveVehicle.OnVehicleStatusChange -= SetUpDetachWindow;
        }
        ActiveVehicle = VData;
        // A null VData throws here. Because this method is also the vehicle's status-change
        // handler, the unsubscribe above keeps it from being registered twice.
        ActiveVehicle.OnVehicleStatusChange += SetUpDetachWindow;

        if (ActiveVehiclePart != null)
        {
            // The window is hidden only when the part is missing from the new vehicle's list. If
            // the part is still there, the window keeps its current content.
            if (ActiveVehicle.VehicleParts.Contains(ActiveVehiclePart) == false)
            {
                ResetActiveVehiclePart();
                Container.SetActive(false);
            }
        }



        if (ActiveVehicle.VehicleStatus == Vehicle.vehicleStatus.REPAIRINGPARTS || ActiveVehicle.VehicleStatus == Vehicle.vehicleStatus.REMOVINGPARTS)
        {
            // A busy vehicle reopens straight on the first part found repairing or detaching;
            // UpdateDetachWindow unsubscribes the part shown before.
            VehiclePart WorkingPart = ActiveVehicle.VehicleParts.Find(x => x.VehiclePartStatus == VehiclePart.vehiclePartStatus.REPAIRING || x.VehiclePartStatus == VehiclePart.vehiclePartStatus.DETACHING);
            if (WorkingPart != null)
            {
                UpdateDetachWindow(WorkingPart);
            }
        }
    }

    private void UpdateDetachWindow(VehiclePart VP)
    {
        if (ActiveVehiclePart != null)
        {
            ResetActiveVehiclePart();
        }

        ActiveVehiclePart = VP;
        Container.SetActive(true);
        // The same handler is called again on each status change of this part. The reset above
        // stops it from stacking when the same part is passed again.
        ActiveVehiclePart.OnVehiclePartStatusChange += UpdateDetachWindow;
        txt_VehiclePartName.text = ActiveVehiclePart.VehiclePartType.ToString();
        VehiclePartCondition.size = ActiveVehiclePart.getVehiclePartConditionNormalized();
        // The number is formatted with the format string and provider held in GameSettings.
        txt_VehiclePartCondition.text = VehiclePartCondition.size.ToString(GameSettings.LocationFormatetPercent, GameSettings.LocationFormatProvider);

        // Every field is hidden first, and at most one status branch below turns fields back on. A
        // status that matches none of the four leaves only the name and condition visible.
        VehiclePartRepairField.SetActive(false);
        VehiclePartFullRepairedField.SetActive(false);
        VehiclePartDetachField.SetActive(false);
        VehiclePartInstantRepairField.SetActive(false);
        VehiclePartRemovingStarted.SetActive(false);
        VehiclePartReparingStarted.SetActive(false);

        if (ActiveVehiclePart.VehiclePartStatus == VehiclePart.vehiclePartStatus.DETACHED)
        {
            btn_VehiclePartRepairTimer.onClick.RemoveAllListeners();
            // These click lambdas read ActiveVehiclePart when clicked, not when added, so they act
            // on whichever part is on show at that moment.
            btn_VehiclePartRepairTimer.onClick.AddListener(() => ActiveVehiclePart.StartRepairing());
            VehiclePartRepairField.SetActive(true);
            txt_VehiclePartRepairTimer.text = GameSettings.FormattedTimer(ActiveVehiclePart.attachedToVehicle.getVehiclePartRepairTimer(ActiveVehiclePart));
        }
        else if(ActiveVehiclePart.VehiclePartStatus == VehiclePart.vehiclePartStatus.DETACHING)
        {
            VehiclePartRemovingStarted.SetActive(true);
            txt_VehiclePartRemovingStartedTimer.text = GameSettings.FormattedTimer(ActiveVehiclePart.VehiclePartDetaching);
        }
        else if(ActiveVehiclePart.VehiclePartStatus == VehiclePart.vehiclePartStatus.REPAIRING)
        {
            VehiclePartReparingStarted.SetActive(true);
            txt_VehiclePartRepairingStartedTimer.text = GameSettings.FormattedTimer(ActiveVehiclePart.VehiclePartRepairing);
        }
        else if(ActiveVehiclePart.VehiclePartStatus == VehiclePart.vehiclePartStatus.ATTACHED)
        {
            // An attached part at full condition offers no actions, only the fully repaired field.
            if (ActiveVehiclePart.VehiclePartCondition >= 100)
            {
                VehiclePartFullRepairedField.SetActive(true);
            }
            else
            {
                VehiclePartDetachField.SetActive(true);
                // Listeners are cleared before being added, so repeated updates do not make one
                // click fire several times.
                btn_VehiclePartInstantRepair.onClick.RemoveAllListeners();
                btn_VehiclePartDetachTimer.onClick.RemoveAllListeners();
                txt_VehiclePartDetachTimer.text = GameSettings.FormattedTimer(ActiveVehiclePart.attachedToVehicle.getVehiclePartDetachTimer(ActiveVehiclePart));
                VehiclePartInstantRepairField.SetActive(true);

                btn_VehiclePartDetachTimer.onClick.AddListener(() => ActiveVehiclePart.StartRemovingFromVehicle());
                btn_VehiclePartInstantRepair.onClick.AddListener(() => ActiveVehiclePart.InstantRepair());
                txt_VehiclePartInstantRepairCost.text = GameSettings.VehiclePartInstantRepairCost_Energy.ToString();
            }
        }
    }
}
