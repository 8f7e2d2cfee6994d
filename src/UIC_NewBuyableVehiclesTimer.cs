/*
 * On Awake, hands its timer text to the current user's On_NoMoreVehiclesToBuy handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIC_NewBuyableVehiclesTimer : MonoBehaviour {

    public Text txt_Timer;

    // Use this for initialization
    void Awake () {
        User.currentUser.On_NoMoreVehiclesToBuy(txt_Timer);
    }


    void OnDestroy() {
        
    }

}
