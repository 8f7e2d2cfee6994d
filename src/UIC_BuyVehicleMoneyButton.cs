/*
 * Routes a click to the assigned vehicle's money purchase handler, passing the vehicle itself, and
 * does nothing while no vehicle is assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIC_BuyVehicleMoneyButton : MonoBehaviour, IPointerClickHandler {
    public Vehicle BuyVehicle;

    public void OnPointerClick(PointerEventData eventData) {
        if (BuyVehicle != null) {
            BuyVehicle.On_BuyVehicleWithMoney(BuyVehicle);
        }
    }
}
