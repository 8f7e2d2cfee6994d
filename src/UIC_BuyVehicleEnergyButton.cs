/*
 * Forwards a click to the assigned vehicle's energy purchase handler, passing that same vehicle as
 * the argument, and ignores clicks while no vehicle is assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIC_BuyVehicleEnergyButton : MonoBehaviour, IPointerClickHandler {
    public Vehicle BuyVehicle;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        if(BuyVehicle != null) {
            BuyVehicle.On_BuyVehicleWithEnergy(BuyVehicle);
            }
    }
}
