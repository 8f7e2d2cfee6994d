/*
 * Fills five shop slots with store prices and buy actions once the payment manager reports its
 * loaded product list. Setting up that subscription depends on the Google Play connection. When
 * connected or connecting, OnEnable initializes the manager and subscribes directly. Otherwise
 * OnEnable waits for the player-connected event, whose handler initializes, subscribes and
 * detaches itself. OnDisable drops the store subscription and OnDestroy drops the connection one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIC_ShopController : MonoBehaviour {

	/// <summary>
	/// Price labels; slot n shows the localized price of the SKU that UpdateShopItems maps to n.
	/// </summary>
	public Text txt_Product_1_value;
	public Text txt_Product_2_value;
	public Text txt_Product_3_value;
	public Text txt_Product_4_value;
	public Text txt_Product_5_value;
	
	/// <summary>
	/// Each slot has a pair of buttons that are enabled and disabled together, but only the
	/// matching inVisible button gets the purchase listener.
	/// </summary>
	public Button btn_VisibleBuyProduct_1;
	public Button btn_VisibleBuyProduct_2;
	public Button btn_VisibleBuyProduct_3;
	public Button btn_VisibleBuyProduct_4;
	public Button btn_VisibleBuyProduct_5;
	
	public Button btn_inVisibleBuyProduct_1;
	public Button btn_inVisibleBuyProduct_2;
	public Button btn_inVisibleBuyProduct_3;
	public Button btn_inVisibleBuyProduct_4;
	public Button btn_inVisibleBuyProduct_5;
	
	/// <summary>
	/// Awake subscribes when already connected, and OnEnable subscribes again after removing any
	/// earlier subscription, so one handler stays and OnDisable removes it.
	/// </summary>
	void Awake () {
		
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			JaldeRexPaymentManager.init ();
			JaldeRexPaymentManager.OnStoreDataLoaded += UpdateShopItems;   
		} 
		
	}
	void OnEnable() {
		
		// Connecting counts as ready here, so init and the subscription run before the connection
		// completes; only a disconnected state defers setup to OnPlayerConnected.
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED && GooglePlayConnection.State != GPConnectionState.STATE_CONNECTING) {
			GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		} else {
			
			JaldeRexPaymentManager.init ();
			JaldeRexPaymentManager.OnStoreDataLoaded -= UpdateShopItems;
			JaldeRexPaymentManager.OnStoreDataLoaded += UpdateShopItems;
			
		}
		
	}
	void OnDisable() {
		JaldeRexPaymentManager.OnStoreDataLoaded -= UpdateShopItems;   
	}
	void OnDestroy() {
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
	}
	
	private void OnPlayerConnected() {

		JaldeRexPaymentManager.init ();
		JaldeRexPaymentManager.OnStoreDataLoaded += UpdateShopItems;   
		
		// Detaching here means a later connection event does not initialize the manager or add the
		// handler a second time.
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		
	}
	
	void UpdateShopItems(List<GoogleProductTemplate> ShopProducts) {
		
		// All ten buttons start disabled on every load, so a slot whose SKU is missing from
		// ShopProducts stays unbuyable even if an earlier load enabled it.
		btn_VisibleBuyProduct_1.interactable = false;
		btn_VisibleBuyProduct_2.interactable = false;
		btn_VisibleBuyProduct_3.interactable = false;
		btn_VisibleBuyProduct_4.interactable = false;
		btn_VisibleBuyProduct_5.interactable = false;
		
		btn_inVisibleBuyProduct_1.interactable = false;
		btn_inVisibleBuyProduct_2.interactable = false;
		btn_inVisibleBuyProduct_3.interactable = false;
		btn_inVisibleBuyProduct_4.interactable = false;
		btn_inVisibleBuyProduct_5.interactable = false;
		
		// Only five SKUs are recognized and any other product is ignored; if an SKU appears twice,
		// the later entry's price overwrites the label and its listener replaces the earlier one.
		foreach(GoogleProductTemplate gpt in ShopProducts) {
			
			if(gpt.SKU == "energypack1") {
				
				txt_Product_1_value.text = gpt.LocalizedPrice;
				btn_VisibleBuyProduct_1.interactable = true;
				btn_inVisibleBuyProduct_1.interactable = true;
				
				// Clearing first means repeated store loads leave one purchase call per click
				// rather than stacking listeners.
				btn_inVisibleBuyProduct_1.onClick.RemoveAllListeners();
				btn_inVisibleBuyProduct_1.onClick.AddListener(delegate {
					
					JaldeRexPaymentManager.purchase ("energypack1");
					
				});
				
			} else if(gpt.SKU == "energypack2") {
				
				txt_Product_2_value.text = gpt.LocalizedPrice;
				btn_VisibleBuyProduct_2.interactable = true;
				btn_inVisibleBuyProduct_2.interactable = true;
				
				btn_inVisibleBuyProduct_2.onClick.RemoveAllListeners();
				btn_inVisibleBuyProduct_2.onClick.AddListener(delegate {
					
					JaldeRexPaymentManager.purchase ("energypack2");
					
				});
				
			} else if(gpt.SKU == "energypack3") {
				
				txt_Product_3_value.text = gpt.LocalizedPrice;
				btn_VisibleBuyProduct_3.interactable = true;
				btn_inVisibleBuyProduct_3.interactable = true;
				
				btn_inVisibleBuyProduct_3.onClick.RemoveAllListeners();
				btn_inVisibleBuyProduct_3.onClick.AddListener(delegate {
					
					JaldeRexPaymentManager.purchase ("energypack3");
					
				});
				
			} else if(gpt.SKU == "bigenergypack") {
				
				txt_Product_4_value.text = gpt.LocalizedPrice;
				btn_VisibleBuyProduct_4.interactable = true;
				btn_inVisibleBuyProduct_4.interactable = true;
				
				btn_inVisibleBuyProduct_4.onClick.RemoveAllListeners();
				btn_inVisibleBuyProduct_4.onClick.AddListener(delegate {
					
					JaldeRexPaymentManager.purchase ("bigenergypack");
					
				});
				
			} else if(gpt.SKU == "megaenergypack") {
				
				txt_Product_5_value.text = gpt.LocalizedPrice;
				btn_VisibleBuyProduct_5.interactable = true;
				btn_inVisibleBuyProduct_5.interactable = true;
				
				btn_inVisibleBuyProduct_5.onClick.RemoveAllListeners();
				btn_inVisibleBuyProduct_5.onClick.AddListener(delegate {
					
					JaldeRexPaymentManager.purchase ("megaenergypack");
					
				});
				
			}
			
		}
		
	}
	
}
