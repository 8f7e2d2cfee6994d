/*
 * Fills a banner with one PrivateLife item's title and price and wires its button to the item's
 * buy, eat or use action, chosen by the item's type. The button does nothing until SetUpBanner is
 * called, and the banner listens to the static status-change event from Awake until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIC_PrivateLifeBanner : MonoBehaviour {

	public Text txt_PrivateLifeTitle;
	public Button btn_PrivateLifeBuy;
	public Text txt_PrivateLifeButtonText;
	public Text txt_PrivateLifePrice;
	
	public PrivateLife ActivePrivateLife;

	void Awake () {
		
		PrivateLife.OnPrivateLifeStatusChange += HandleOnPrivateLifeStatusChange;


	}

	/// <summary>
	/// The event is static, so without this removal it would keep calling into a destroyed banner.
	/// </summary>
	void OnDestroy () {
		PrivateLife.OnPrivateLifeStatusChange -= HandleOnPrivateLifeStatusChange;
	}
	
	public void SetUpBanner (PrivateLife PL) {
		ActivePrivateLife = PL;
		txt_PrivateLifeTitle.text = ActivePrivateLife.PrivateLifeTitle;
		// The buy price is the default. The EATABLE and USEABLE branches overwrite it with their
		// own price, while BUYABLE and BUYORUSABLE keep it.
		txt_PrivateLifePrice.text = ActivePrivateLife.Price_Buy.ToString (GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);



		// Clearing the listeners first stops repeated SetUpBanner calls from stacking several
		// actions on one click.
		btn_PrivateLifeBuy.onClick.RemoveAllListeners ();
		if (ActivePrivateLife.PrivateLifeType == PrivateLife.PLType.BUYABLE) {
			txt_PrivateLifeButtonText.text = "Buy";
			btn_PrivateLifeBuy.onClick.AddListener (() => {
				ActivePrivateLife.PrivateLifeItem_Buy ();
			});
		} else
		if (ActivePrivateLife.PrivateLifeType == PrivateLife.PLType.EATABLE) {
			txt_PrivateLifeButtonText.text = "Eat";
			txt_PrivateLifePrice.text = ActivePrivateLife.Price_Eat.ToString (GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
			btn_PrivateLifeBuy.onClick.AddListener (() => {
				ActivePrivateLife.PrivateLifeItem_Eat ();
			});
		} else
		if (ActivePrivateLife.PrivateLifeType == PrivateLife.PLType.USEABLE) {
			txt_PrivateLifeButtonText.text = "Use";
			txt_PrivateLifePrice.text = ActivePrivateLife.Price_Use.ToString (GameSettings.LocationFormatetNumbers, GameSettings.LocationFormatProvider);
			btn_PrivateLifeBuy.onClick.AddListener (() => {
				ActivePrivateLife.PrivateLifeItem_Use ();
			});
		} else
		if (ActivePrivateLife.PrivateLifeType == PrivateLife.PLType.BUYORUSABLE) {
			// BUYORUSABLE is shown and acts exactly like BUYABLE. A type matching no branch leaves
			// the button without a listener and the label text unchanged.
			txt_PrivateLifeButtonText.text = "Buy";
			btn_PrivateLifeBuy.onClick.AddListener (() => {
				ActivePrivateLife.PrivateLifeItem_Buy ();
			});
		}

	}

	void HandleOnPrivateLifeStatusChange (PrivateLife PrivateLifeValue) {
		if (ActivePrivateLife != null) {
			if (ActivePrivateLife == PrivateLifeValue) {
			}
		}
	}


	
}
