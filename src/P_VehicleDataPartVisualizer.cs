/*
 * A UI slot bound to one part type (VPartType) that, whenever a vehicle data panel opens, finds
 * that vehicle's part of this type and sets a button, two banners, a condition bar and the
 * background colour from the part's condition and status. SetUpVehiclePart also handles the
 * vehicle's status change and re-runs on each change. UpdateVehiclePart also handles the part's
 * status change, but it subscribes to it only for an attached part below full condition.
 * ActiveVehicle and ActiveVehiclePart are each unsubscribed before they are replaced, so neither
 * ends up with this handler twice. Clicking an enabled button calls SelectVehiclePart on whichever
 * part is active at click time.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class P_VehicleDataPartVisualizer : MonoBehaviour
{
    
    public VehiclePart.vehiclePartTypes VPartType;
    public Button VehiclePartButton;
    public GameObject AttachedBanner;
    public Text AttachedVehiclePartName;
    public Scrollbar VehiclePartCondition;
    public GameObject DetachedBanner;
    public Text DetachedVehiclePartName;
    
    public VehiclePart ActiveVehiclePart;
    public Vehicle ActiveVehicle;

	void Awake ()
    {
        // The button is read from this GameObject, replacing any value set in the inspector.
        VehiclePartButton = gameObject.GetComponent<Button>();
        // The event is static, so OnDestroy must remove this handler or the event would keep
        // calling into a destroyed object.
        StoreBase.OnOpenVehicleDataPanel += SetUpVehiclePart;
	}

	void OnDestroy()
	{
		StoreBase.OnOpenVehicleDataPanel -= SetUpVehiclePart;
		if (ActiveVehicle != null)
		{
			ResetActiveVehicle();
		}
		if (ActiveVehiclePart != null)
		{
			ResetActiveVehiclePart();
		}
	}

    private void ResetActiveVehiclePart()
    {
        ActiveVehiclePart.OnVehiclePartStatusChange -= UpdateVehiclePart;
        ActiveVehiclePart = null;
    }

    private void ResetActiveVehicle()
    {
        ActiveVehicle.OnVehicleStatusChange -= SetUpVehiclePart;
        ActiveVehicle = null;
    }

    /// <summary>
    /// This also runs as the vehicle's status-change handler, so it re-subscribes itself on every
    /// call. The reset just before that keeps it to one subscription. A null VD throws at the
    /// subscription.
    /// </summary>
    public void SetUpVehiclePart(Vehicle VD)
    {
        if (ActiveVehicle != null)
        {
            ResetActiveVehicle();
        }
        ActiveVehicle = VD;
        ActiveVehicle.OnVehicleStatusChange += SetUpVehiclePart;

        if (ActiveVehiclePart != null)
        {
            ResetActiveVehiclePart();
        }

        if(ActiveVehicle.VehicleStatus == Vehicle.vehicleStatus.READY)
        {
            // List.Find returns the first part of this type, or null if the vehicle has none. Only
            // the null case is logged.
            ActiveVehiclePart = VD.VehicleParts.Find(x => x.VehiclePartType == VPartType);
            if (ActiveVehiclePart != null)
            {
                UpdateVehiclePart(ActiveVehiclePart);
            }
            else
            {
                Debug.Log("ActiveVehiclePart NULL");
            }
        }
        else
        {
            // For a vehicle that is not READY, the slot shows a plain attached banner with a
            // disabled button and no click listeners.
            GetComponent<Image>().color = Color.white;
            VehiclePartButton.onClick.RemoveAllListeners();
            VehiclePartButton.interactable = false;
            DetachedBanner.SetActive(false);
            AttachedBanner.SetActive(true);
        }
    }

    /// <summary>
    /// This also runs as the part's status-change handler, so VP can be the part already active.
    /// The reset below then unsubscribes it before the attached branch may subscribe it again.
    /// </summary>
    public void UpdateVehiclePart(VehiclePart VP)
    {
        GetComponent<Image>().color = Color.white;
        VehiclePartButton.onClick.RemoveAllListeners();
        AttachedVehiclePartName.text = VPartType.ToString();
        if (ActiveVehiclePart != null)
        {
            ResetActiveVehiclePart();
        }
        ActiveVehiclePart = VP;
        // The condition is mapped onto a 0–100 scale and clamped, so 75 gives 0.75 and 130 gives
        // 1.
        VehiclePartCondition.size = Mathf.Clamp(ActiveVehiclePart.VehiclePartCondition / 100f, 0f, 1f);

        // Full condition is checked before status, so a fully repaired part always shows green
        // with an enabled button.
        if (ActiveVehiclePart.VehiclePartCondition >= 100)
        {
            ShowFullRepairedBanner();
        }
        else if(ActiveVehiclePart.VehiclePartStatus == VehiclePart.vehiclePartStatus.ATTACHED)
        {
            VehiclePartButton.interactable = true;
            AttachedBanner.SetActive(true);
            DetachedBanner.SetActive(false);
            VehiclePartButton.onClick.AddListener(() => ActiveVehiclePart.SelectVehiclePart());
            ActiveVehiclePart.OnVehiclePartStatusChange += UpdateVehiclePart;
        }
        else if(ActiveVehiclePart.VehiclePartStatus == VehiclePart.vehiclePartStatus.DETACHED)
        {
            ShowDetachedBanner();
        }

        if (ActiveVehiclePart != null)
        {
            // This runs after whichever branch ran above, so a vehicle busy removing or repairing
            // parts disables the button even if that branch enabled it.
            if (ActiveVehiclePart.attachedToVehicle.VehicleStatus == Vehicle.vehicleStatus.REMOVINGPARTS || ActiveVehiclePart.attachedToVehicle.VehicleStatus == Vehicle.vehicleStatus.REPAIRINGPARTS)
            {
                VehiclePartButton.interactable = false;
            }
            // Yellow is set last, so it overrides the white, green or clear colour set earlier for
            // a part being repaired or detached.
            if (ActiveVehiclePart.VehiclePartStatus == VehiclePart.vehiclePartStatus.REPAIRING || ActiveVehiclePart.VehiclePartStatus == VehiclePart.vehiclePartStatus.DETACHING)
            {
                GetComponent<Image>().color = Color.yellow;
            }
        }
    }

    private void ShowDetachedBanner()
    {
        // A clear colour makes the slot's background image invisible while the detached banner is
        // shown.
        GetComponent<Image>().color = Color.clear;
        VehiclePartButton.onClick.RemoveAllListeners();
        DetachedVehiclePartName.text = VPartType.ToString();
        VehiclePartButton.interactable = true;
        AttachedBanner.SetActive(false);
        DetachedBanner.SetActive(true);
        VehiclePartButton.onClick.AddListener(()=> ActiveVehiclePart.SelectVehiclePart());
    }

    private void ShowFullRepairedBanner()
    {
        AttachedBanner.SetActive(true);
        DetachedBanner.SetActive(false);
        GetComponent<Image>().color = Color.green;
        VehiclePartButton.interactable = true;
        VehiclePartButton.onClick.RemoveAllListeners();
        VehiclePartButton.onClick.AddListener(() => ActiveVehiclePart.SelectVehiclePart());
    }
}
