/*
 * New-vehicle list panel: starts closed and opens when StoreBase raises
 * OnOpenNewVehicleButtonClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_NewVehicle : Panels
{
    public override void Awake()
    {
        base.Awake();

        StoreBase.OnOpenNewVehicleButtonClick += OpenNewVehicleList;
        ClosePanel();
    }

    void OnDestroy()
    {
        StoreBase.OnOpenNewVehicleButtonClick -= OpenNewVehicleList;
    }

    void OpenNewVehicleList()
    {
        OpenPanel(true);
    }
}
