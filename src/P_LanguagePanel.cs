/*
 * Language picker: starts closed, opens on the change-language button event, and closes itself
 * when XLocalization reports a language change, so choosing a language dismisses it.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_LanguagePanel : Panels {

    public override void Awake ()
    {
        base.Awake ();
        ClosePanel();
        XLocalization.OnLanguageChange += ClosePanel;
        UIC_ChangeLanguageButton.OnChangeLanguageButtonClick += OpenLanguagePanel;
    }

    void OnDestroy ()
    {
        XLocalization.OnLanguageChange -= ClosePanel;
        UIC_ChangeLanguageButton.OnChangeLanguageButtonClick -= OpenLanguagePanel;
    }

    void OpenLanguagePanel ()
    {
        OpenPanel(true);
    }
}
