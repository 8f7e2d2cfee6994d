/*
 * Fills a store upgrade panel with the chosen store's vehicle capacity and its money and energy
 * upgrade costs, and wires the two upgrade buttons. UpdateVizualData runs when a store panel opens
 * and when a store is upgraded, so the panel redraws after each upgrade. Each button is enabled
 * only while the current user can afford that cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIC_Upgrade_Storage : MonoBehaviour
{
    public Text txt_StoreLevel;
    public Text txt_StoreLevelUpgrade_Money;
    public Text txt_StoreLevelUpgrade_Energy;

    public Button UpgadeButton_Money;
    public Button UpgadeButton_Energy;

    /// <summary>
    /// Store the buttons act on; the click handlers read this field at click time rather than
    /// capturing the event argument.
    /// </summary>
    Store ActiveStore;

    void Awake()
    {
        StoreBase.OnClickOpenStorePanel   += UpdateVizualData;
        StoreBase.OnStoreUpgraded         += UpdateVizualData;
    }

    void OnDestroy()
    {
        StoreBase.OnClickOpenStorePanel   -= UpdateVizualData;
        StoreBase.OnStoreUpgraded         -= UpdateVizualData;
    }

    void UpdateVizualData(Store SData)
    {
        // Both buttons start disabled on every refresh and are re-enabled below only if the user
        // can afford that upgrade.
        UpgadeButton_Energy.interactable    = false;
        UpgadeButton_Money.interactable     = false;

        if (ActiveStore != null)
        {
            if (ActiveStore != SData)
                ActiveStore = SData;
        }
        else
            ActiveStore = SData;

       txt_StoreLevel.text                  = ActiveStore.Storage_Max_Vehicles.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
       txt_StoreLevelUpgrade_Money.text     = ActiveStore.getStoreUpgradeMoneyValue().ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
       txt_StoreLevelUpgrade_Energy.text    = ActiveStore.getStoreUpgradeEnergyValue().ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);

       // Listeners are cleared because this runs on every open and upgrade; without this each
       // refresh would add another handler and one click would upgrade several times.
       UpgadeButton_Money.onClick.RemoveAllListeners();
       UpgadeButton_Energy.onClick.RemoveAllListeners();
        UpgadeButton_Money.onClick.AddListener(() => 
        {
            // Disabled at once to block repeat clicks; the upgrade event then refreshes this panel
            // and re-enables the button if it is still affordable.
            UpgadeButton_Money.interactable = false;
            ActiveStore.UpgradeStoreWithMoney();
        });

        // Equal counts as affordable: 500 money against a cost of 500 enables the button.
        if ( User.currentUser.UserMoney >= ActiveStore.getStoreUpgradeMoneyValue())
            UpgadeButton_Money.interactable = true;

        UpgadeButton_Energy.onClick.AddListener(() =>
        {
            UpgadeButton_Energy.interactable = false;
            ActiveStore.UpgradeStoreWithEnergy();
        });

        if (User.currentUser.UserEnergy >= ActiveStore.getStoreUpgradeEnergyValue())
            UpgadeButton_Energy.interactable = true;
    }
}
