/*
 * Shows one vehicle of the user's selected store in a panel, with back and forward buttons that
 * step through that store's vehicle list and wrap around at either end. An open request from
 * StoreBase records the vehicle, rebuilds the button listeners and opens the panel. If the vehicle
 * on show is sold, the panel reopens on a random remaining vehicle, or closes if none are left.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

public class P_VehicleData : Panels
{
    private Vehicle ActiveVehicleData;
    public Text txt_VehicleName;
    public GameObject VehicleBackButton;
    public GameObject VehicleForButton;

    public override void Awake()
    {
        base.Awake();
        StoreBase.OnOpenVehicleDataPanel += this.OpenVehicleDataPanel;
        VehicleBase.OnSellVehicle += VehicleSale;
        ClosePanel();
    }

    void OnDestroy()
    {
        StoreBase.OnOpenVehicleDataPanel -= this.OpenVehicleDataPanel;
        VehicleBase.OnSellVehicle -= VehicleSale;
    }

    void VehicleSale(Vehicle VData)
    {
        if (ActiveVehicleData == VData)
        {

            if (User.currentUser.selectedStore.StoreVehicles.Count >= 1)
            {
                // Integer Random.Range excludes its upper bound, so it picks an index from 0 to
                // Count - 1.
                User.currentUser.selectedStore.On_OpenVehicleDataPanel(User.currentUser.selectedStore.StoreVehicles[UnityEngine.Random.Range(0,User.currentUser.selectedStore.StoreVehicles.Count)]);
            }
            else
            {
                ClosePanel();
            }
        }
    }


    void OpenVehicleDataPanel(Vehicle VData)
    {

        ActiveVehicleData = VData;
        CalculateBackForButtons(ActiveVehicleData);
        OpenPanel(true);
    }

    void CalculateBackForButtons(Vehicle VData)
    {

        // With one vehicle both buttons are hidden; with two only forward shows, because it wraps
        // to the other vehicle either way; with zero both buttons keep their previous state.
        if (User.currentUser.selectedStore.StoreVehicles.Count == 1)
        {
            
            VehicleBackButton.SetActive(false);
            VehicleForButton.SetActive(false);

        }
        else if (User.currentUser.selectedStore.StoreVehicles.Count == 2)
        {

            VehicleBackButton.SetActive(false);
            VehicleForButton.SetActive(true);

        }
        else if (User.currentUser.selectedStore.StoreVehicles.Count >= 3)
        {
          
            VehicleBackButton.SetActive(true);
            VehicleForButton.SetActive(true);

        }


        // FindIndex returns -1 when the vehicle is not in the list; back then wraps to the last
        // vehicle and forward to the first.
        int VehicleIndex = User.currentUser.selectedStore.StoreVehicles.FindIndex(delegate(Vehicle Vehicle) { return Vehicle == ActiveVehicleData; });

        if (VehicleBackButton.activeInHierarchy == true)
        {
            

            int BackID = VehicleIndex - 1;
            if (BackID < 0)
            {
                // Wraps from the first vehicle to the last: with 4 vehicles, index 0 goes back to
                // 3.
                BackID = User.currentUser.selectedStore.StoreVehicles.Count - 1;
            }

            Button VehicleBackBTN = VehicleBackButton.GetComponent<Button>();
            // Clears listeners added on earlier opens, so one click opens only one vehicle.
            VehicleBackBTN.onClick.RemoveAllListeners();
            VehicleBackBTN.onClick.AddListener(() => { User.currentUser.selectedStore.On_OpenVehicleDataPanel(User.currentUser.selectedStore.StoreVehicles[BackID]); });

        }

        if (VehicleForButton.activeInHierarchy == true)
        {
           

            int ForID = VehicleIndex + 1;
            if (ForID > User.currentUser.selectedStore.StoreVehicles.Count - 1)
            {
                // Wraps past the end: with 3 vehicles, index 2 goes forward to 0.
                ForID = 0;
            }

            Button VehicleForBTN = VehicleForButton.GetComponent<Button>();
            VehicleForBTN.onClick.RemoveAllListeners();
            VehicleForBTN.onClick.AddListener(() => { User.currentUser.selectedStore.On_OpenVehicleDataPanel(User.currentUser.selectedStore.StoreVehicles[ForID]); });


        }



    }
}
