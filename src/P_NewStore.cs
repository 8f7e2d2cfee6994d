/*
 * Panel for creating a store. Opening it shows the money cost from GameSettings, and a successful
 * creation closes it. A name clash appends a suffix to the typed name instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_NewStore : Panels
{
    public GameObject StoreNameInput;
    public Text txt_NewStoreCreationCost;

    public override void Awake()
    {
        base.Awake();

        MC_Game.OnBuyNewStoreClick += OpenNewStorePanel;
        UserBase.OnUserCreateNewStore += ClosePanel;
        UserBase.OnNewStoreNameExists += StoreNameExistsWarning;
    }

    void OnDestroy()
    {
        MC_Game.OnBuyNewStoreClick -= OpenNewStorePanel;
        UserBase.OnUserCreateNewStore -= ClosePanel;
        UserBase.OnNewStoreNameExists -= StoreNameExistsWarning;
    }

    public override void Start()
    {
        base.Start();
        ClosePanel();
    }

    void OpenNewStorePanel()
    {
        txt_NewStoreCreationCost.text = GameSettings.StoreCreationCost_Money.ToString(GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
        OpenPanel(true);
    }

    public void StoreNameExistsWarning()
    {
        InputField StoreNameInputField = StoreNameInput.GetComponent<InputField>();
        // With 2 existing stores, "Shop" becomes "Shop_3". Another clash with the same count
        // yields "Shop_3_3".
        StoreNameInputField.text = StoreNameInputField.text + "_" + (User.currentUser.UserStores.Count + 1);
    }

}
