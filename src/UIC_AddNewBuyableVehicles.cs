/*
 * On a click, spends the configured energy cost from the current user and, only if that removal
 * succeeds, asks the game controller to create and add new buyable vehicles.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class UIC_AddNewBuyableVehicles : MonoBehaviour, IPointerClickHandler {
    private GameController GC;

    void Start()
    {
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // No energy is taken when Start found no controller, because this check runs before the
        // removal.
        if(GC) { 
            if(User.currentUser.RemoveUserEnergy(GameSettings.CreateNewBuyableVehicleEnergyCost))
                GC.CreateAndAddNewBuyableVehicles();
            }
    }
}
