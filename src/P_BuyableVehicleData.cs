/*
 * Shows one buyable vehicle at a time and lets the player step backward and forward through
 * GC.BuyableVehicles as a ring. A VehicleBase.OnOpenBuyableVehicleData event stores the vehicle,
 * rebuilds the arrow buttons around its list position and opens the panel. Each arrow click passes
 * the neighbouring vehicle to On_OpenBuyableVehicleData on the vehicle currently shown. A
 * StoreBase.OnNewVehicleBuy event closes the panel only when the bought vehicle is the one on
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_BuyableVehicleData : Panels
{
    /// <summary>
    /// The vehicle on screen. Every open event replaces it, and it is read both to match purchases
    /// and, at click time, to call On_OpenBuyableVehicleData.
    /// </summary>
    private Vehicle ActiveVehicleData;

    public Text txt_VehicleName;
    public GameObject VehicleBackButton;
    public GameObject VehicleForButton;

    private GameController GC;

    public override void Awake()
    {
        // Needs an object tagged "GameController" with a GameController component in the scene, or
        // this line throws.
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        base.Awake();
        VehicleBase.OnOpenBuyableVehicleData += OpenBuyableVehicleData;
        StoreBase.OnNewVehicleBuy += ClosePanelAfterBuy;
        // The panel starts hidden, with both events already subscribed.
        ClosePanel();
    }

    void OnDestroy()
    {
        VehicleBase.OnOpenBuyableVehicleData -= OpenBuyableVehicleData;
        StoreBase.OnNewVehicleBuy -= ClosePanelAfterBuy;
    }

    private void ClosePanelAfterBuy(Vehicle VData)
    {
        if (ActiveVehicleData == VData)
        {
            ClosePanel();
        }
    }

    private void OpenBuyableVehicleData(Vehicle VData)
    {
        ActiveVehicleData = VData;
        CalculateBackForButtons(ActiveVehicleData);
        OpenPanel(true);
    }

    private void CalculateBackForButtons(Vehicle VData)
    {
        // With 2 vehicles, back and forward would reach the same vehicle, so only forward is
        // shown. With 0 vehicles, neither branch runs and the buttons keep their previous state.
        if (GC.BuyableVehicles.Count == 1)
        {
            VehicleBackButton.SetActive(false);
            VehicleForButton.SetActive(false);
        }
        else if (GC.BuyableVehicles.Count == 2)
        {
            VehicleBackButton.SetActive(false);
            VehicleForButton.SetActive(true);
        }
        else if (GC.BuyableVehicles.Count >= 3)
        {
            VehicleBackButton.SetActive(true);
            VehicleForButton.SetActive(true);
        }

        // FindIndex gives -1 when the vehicle isn't in the list, which sends back to the last
        // vehicle and forward to vehicle 0.
        int CurrentID = GC.BuyableVehicles.FindIndex(Vehicle => Vehicle == ActiveVehicleData);

        //-BACK BUTTON-
        if (VehicleBackButton.activeInHierarchy)
        {
            // Example with 4 vehicles: at index 0, back wraps to 3 and forward goes to 1; at index
            // 3, forward wraps to 0.
            int BackID = CurrentID - 1;

            if (BackID < 0)
                BackID = GC.BuyableVehicles.Count - 1;

            Button B = VehicleBackButton.GetComponent<Button>();
            // Clearing first keeps repeated openings from stacking runtime listeners, so one click
            // can't fire several times. Inspector-set listeners are not removed.
            B.onClick.RemoveAllListeners();
            B.onClick.AddListener(() =>
            {
                // BackID is fixed when the listener is wired, but ActiveVehicleData is read when
                // the button is clicked.
                ActiveVehicleData.On_OpenBuyableVehicleData(GC.BuyableVehicles[BackID]);
            });
        }

        //-FOR BUTTON-
        if (VehicleForButton.activeInHierarchy)
        {
            int ForID = CurrentID + 1;
            if (ForID > GC.BuyableVehicles.Count - 1)
                ForID = 0;

            Button F = VehicleForButton.GetComponent<Button>();
            F.onClick.RemoveAllListeners();
            F.onClick.AddListener(() =>
            {
                ActiveVehicleData.On_OpenBuyableVehicleData(GC.BuyableVehicles[ForID]);
            });
        }
    }

}
