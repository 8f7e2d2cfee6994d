/*
 * Turns a click into a raise of the static convert-energy event and ignores the click when nothing
 * is subscribed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIC_EnergyConvertButton : MonoBehaviour, IPointerClickHandler {
    public delegate void EnergyConvertButtonAction();
    public static event EnergyConvertButtonAction OnConvertEnergyClick;

    public void OnPointerClick(PointerEventData eventData)
    {
        if(OnConvertEnergyClick != null) {
            OnConvertEnergyClick();
        }
    }
}
