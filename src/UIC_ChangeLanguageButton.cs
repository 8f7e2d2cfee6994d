/*
 * Raises a static click event for any subscribers and keeps a label showing the current language's
 * name, refreshing it whenever the localization language changes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIC_ChangeLanguageButton : MonoBehaviour, IPointerClickHandler {
    public delegate void ChangeLanguageAction();
    public static event ChangeLanguageAction OnChangeLanguageButtonClick;
    public Text txt_SelectetLanguage;
    public void OnPointerClick(PointerEventData eventData)
    {
        // With no subscribers the click does nothing.
        if(OnChangeLanguageButtonClick != null) {
            OnChangeLanguageButtonClick();
        }
    }
    void Awake() {
        // The label is filled before subscribing, so it is correct before any language change;
        // OnDestroy removes the handler, so a destroyed button is not called.
        UpdateSelectetLanguage();
        XLocalization.OnLanguageChange  += UpdateSelectetLanguage;
    }

    void OnDestroy() {
        XLocalization.OnLanguageChange  -= UpdateSelectetLanguage;
    }

    void UpdateSelectetLanguage() {
        txt_SelectetLanguage.text = XLocalization.getLanguageName(XLocalization.language);
    }
}
