/*
 * Represents one selectable language. The label shows the enum name without its prefix, and a
 * click sets the localization language to the full enum name. The background turns green while
 * that language is current and otherwise returns to the color it had at Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class UIC_LanguageBox : MonoBehaviour, IPointerClickHandler {
    public enum languageType{
        Localization_English,
        Localization_Spanish,
        Localization_Portuguese,
        Localization_Russian,
        Localization_French,
        Localization_Turkish,
        Localization_German,
        Localization_Hindi,
        Localization_Italian
    }

    public languageType LanguageType;
    public Text txt_LanguageValue;
    private Image BGImage;
    private Color32 DefaultColor;

    void Awake() {
        // For example, Localization_German is shown as "German".
        txt_LanguageValue.text = LanguageType.ToString().Replace("Localization_",string.Empty);
        BGImage = gameObject.GetComponent<Image>();
        // Captured before UpdateLanguage recolors anything, so this is the color set on the image
        // beforehand.
        DefaultColor = BGImage.color;
        XLocalization.OnLanguageChange  += UpdateLanguage;
        // Runs once after subscribing, so the highlight is right before any language change.
        UpdateLanguage();
    }

    void OnDestroy() {
        XLocalization.OnLanguageChange  -= UpdateLanguage;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The full name, prefix included, is the stored language value, and UpdateLanguage
        // compares against the same string.
        XLocalization.language = LanguageType.ToString();
    }

    private void UpdateLanguage() {
        if(XLocalization.language == LanguageType.ToString()) {
            BGImage.color = Color.green;
        }
        else {
            BGImage.color = DefaultColor;
        }
    }
}
