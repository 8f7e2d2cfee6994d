/*
 * One panel reused for three shortage messages: money, energy and tickets. Each handler sets the
 * title, writes the needed amount, shows only its own field, plays its sound and opens with
 * OpenPanel(false). A click on the energy-convert button closes it. CloseNoMoneyEnergyPanel hides
 * it and resets every label and field.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_NoMoneyEnergy : Panels
{
    public Text TitleText;
    public GameObject MoneyField;
    public Text MoneyValue;
    public GameObject EnergyField;
    public Text EnergyValue;
    public GameObject TicketsField;
    public Text TicketValue;


    public override void Awake()
    {
        base.Awake();

        UserBase.OnNotEnoughMoney += OpenNoMoneyPanel;
        UserBase.OnNotEnoughEnergy += OpenNoEnergyPanel;
        UserBase.OnNotEnoughTickets += OpenNoTicketsPanel;
        // P_EnergyToMoneyConverter opens on this same click, so this message gives way to it.
        UIC_EnergyConvertButton.OnConvertEnergyClick += ClosePanel;
        ClosePanel();
    }

    void OnDestroy()
    {
        UserBase.OnNotEnoughMoney -= OpenNoMoneyPanel;
        UserBase.OnNotEnoughEnergy -= OpenNoEnergyPanel;
        UserBase.OnNotEnoughTickets -= OpenNoTicketsPanel;
        UIC_EnergyConvertButton.OnConvertEnergyClick -= ClosePanel;
    }

    /// <summary>
    /// Money arrives as a float, while energy and tickets arrive as ints. All three use the same
    /// number formatting.
    /// </summary>
    void OpenNoMoneyPanel(float NeededValue)
    {
        TitleText.text = "Not Enough Money";
        MoneyValue.text = NeededValue.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
        MoneyField.SetActive(true);
        // Each opener sets all three fields explicitly, so a field from the previous message never
        // stays visible.
        EnergyField.SetActive(false);
        TicketsField.SetActive(false);
        SA_Singleton<SoundController>.Instance.PlayNoMoneyPanelOpen();
        OpenPanel(false);
    }

    void OpenNoEnergyPanel(int NeededValue)
    {
        TitleText.text = "Not Enough Energy";
        EnergyValue.text = NeededValue.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
        MoneyField.SetActive(false);
        EnergyField.SetActive(true);
        TicketsField.SetActive(false);
        SA_Singleton<SoundController>.Instance.PlayNoEnergyPanelOpen();
        OpenPanel(false);
    }

    void OpenNoTicketsPanel(int NeededValue)
    {
        TitleText.text = "Not Enough Tickets";
        TicketValue.text = NeededValue.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
        EnergyField.SetActive(false);
        MoneyField.SetActive(false);
        TicketsField.SetActive(true);
        SA_Singleton<SoundController>.Instance.PlayNoTicketPanelOpen();
        OpenPanel(false);
    }

    public void CloseNoMoneyEnergyPanel ()
    {
        ClosePanel();
        // The reset leaves a neutral title, zeros and no visible field until the next shortage
        // handler fills them in.
        TitleText.text = "Not Enough Money, Energy or Tickets";
        MoneyValue.text = "0";
        EnergyValue.text = "0";
        TicketValue.text = "0";
        MoneyField.SetActive(false);
        EnergyField.SetActive(false);
        TicketsField.SetActive(false);
    }
	
}
