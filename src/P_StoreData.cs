/*
 * Shows the store panel for the store named by StoreBase.OnClickOpenStorePanel. It displays the
 * store's name, makes it the user's selected store, and sets up previous and next buttons that
 * cycle through User.currentUser.UserStores with wraparound. Each button calls
 * On_ClickOpenStorePanel with the neighbouring store.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Purchasing;
using Stores;
using TMPro;

[AddComponentMenu("Gaspump_Frontend/Panels/MainGame/P_StoreData")]
public class P_StoreData : Panels
{
	private Store ActiveStoreData;

	public Text txt_StoreName;

	public GameObject StoreBackButton;
	public GameObject StoreForButton;

	// Use this for initialization
	public override void Awake () 
	{
        base.Awake();
        StoreBase.OnClickOpenStorePanel += HandleOnClickOpenStorePanel;

        ClosePanel();
    }

	void OnDestroy()
	{
		StoreBase.OnClickOpenStorePanel -= HandleOnClickOpenStorePanel;
	}

	void HandleOnClickOpenStorePanel(Store StoreValue)
	{
		ActiveStoreData = StoreValue;

		txt_StoreName.text = ActiveStoreData.StoreName;			//Init Store name

		CalculateBackForButtons(ActiveStoreData);

		// The selection is set before OpenPanel, so code reacting to the opening sees the new
		// store.
		User.currentUser.selectedStore = StoreValue;			//Choosing new active store (for singleton events)
		OpenPanel(true);
	}

	void CalculateBackForButtons(Store StoreValue)
	{
		// Visibility depends on the store count: one store shows neither button, two show only
		// next, three or more show both. With zero stores the buttons keep their previous state.
		if(User.currentUser.UserStores.Count==1)
		{
			StoreBackButton.SetActive(false);
			StoreForButton.SetActive(false);

		}
		else if(User.currentUser.UserStores.Count ==2)
		{
			StoreBackButton.SetActive(false);
			StoreForButton.SetActive(true);
		}
		else if(User.currentUser.UserStores.Count>=3)
		{
			StoreBackButton.SetActive(true);
			StoreForButton.SetActive(true);
		}
		
		// FindIndex gives -1 if the store is not in the list. Back then becomes -2, which wraps to
		// the last store, and next becomes 0.
		int StoreID = User.currentUser.UserStores.FindIndex(stores => stores == ActiveStoreData);

		//Prev button
		if (StoreBackButton.activeInHierarchy==true) {
			// Example with 3 stores and index 0: back goes to -1, which wraps to 2. Next goes to
			// 1. At index 2, next goes to 3, which wraps to 0.
			int BackID = StoreID -1;
			if (BackID < 0) BackID = User.currentUser.UserStores.Count - 1;


			Button BackButton = StoreBackButton.GetComponent<Button> ();
			// Old listeners are removed so the button opens only the store computed for this
			// opening.
			BackButton.onClick.RemoveAllListeners ();
			BackButton.onClick.AddListener (() => {
				ActiveStoreData.On_ClickOpenStorePanel ( User.currentUser.UserStores [BackID] );
			});
		}

		//Next button
		if(StoreForButton.activeInHierarchy==true)
		{
			int ForID = StoreID + 1;
			if(ForID > (User.currentUser.UserStores.Count-1)) ForID = 0;

			Button ForButton = StoreForButton.GetComponent<Button>();
			ForButton.onClick.RemoveAllListeners();
			ForButton.onClick.AddListener(() => {
				ActiveStoreData.On_ClickOpenStorePanel(User.currentUser.UserStores[ForID]);
			});
		}
	}
}
