/*
 * Defines the XML-serialized save container and the private-life items the player can buy, eat or
 * use. SaveDataClass puts the user, stores and private-life list each in its own XML namespace.
 * Each PrivateLife action first charges the current user through RemoveUserMoney, and only on
 * success updates the item, raises its own static event and then the shared status-change event,
 * plays a sound and sends an analytics event. The events are static, so one subscription hears
 * every item, with the item passed as the argument.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;


[System.Serializable]
[XmlRoot("SaveDataClass", Namespace = "http://SaveDataClass.JaldeRex.Com")]
public class SaveDataClass {
	[XmlElement("currentUser", Namespace = "http://currentUser.JaldeRex.Com")]
	public User currentUser;
	[XmlArray("UserStores", Namespace = "http://UserStores.JaldeRex.Com")]
	public List<Store> UserStores = new List<Store>();

	[XmlArray("UserPrivateLife", Namespace = "http://PrivateLife.JaldeRex.Com")]
	public List<PrivateLife> UserPrivateLife = new List<PrivateLife>();
}

[System.Serializable]
public class PrivateLife
{
	public string 	PrivateLifeName;
	public PLType 	PrivateLifeType;
	public string 	PrivateLifeTitle;
	public string 	PrivateLifeDescription;
	
	public int 		Price_Buy;
	public int 		Price_Eat;
	public int 		Price_Use;
	
	public bool 	Buyed;
	/// <summary>
	/// Counts successful eat and use actions together, while buying only sets Buyed.
	/// </summary>
	public int 		Used;
	
	public enum PLType
	{
		BUYABLE,
		EATABLE,
		USEABLE,
		BUYORUSABLE
	}
	
	public delegate void PrivateLifeAction(PrivateLife PrivateLifeValue);
	public static event PrivateLifeAction OnPrivateLifeBuy;
	public static event PrivateLifeAction OnPrivateLifeEat;
	public static event PrivateLifeAction OnPrivateLifeUse;
	public static event PrivateLifeAction OnPrivateLifeStatusChange;
	
	public void PrivateLifeItem_Buy(){
		// When RemoveUserMoney returns false, nothing else happens: no state change, event, sound
		// or analytics.
		if(User.currentUser.RemoveUserMoney(this.Price_Buy))
		{
			this.Buyed = true;
			
			// The specific event is raised before the general status-change event, so listeners on
			// the latter see the item already updated.
			On_PrivateLifeBuy(this);
			On_PrivateLifeStatusChange(this);
			SoundController.Instance.PlayPrivateLifeBuy();
			AndroidGoogleAnalytics.Instance.SendEvent("GameStats", "PrivateLifeBuy", this.PrivateLifeName, this.Price_Buy);
		}
	}
	
	public void PrivateLifeItem_Eat(){
		if(User.currentUser.RemoveUserMoney(this.Price_Eat))
		{
			this.Used++;
			
			On_PrivateLifeEat(this);
			On_PrivateLifeStatusChange(this);
			SoundController.Instance.PlayPrivateLifeEat();
			AndroidGoogleAnalytics.Instance.SendEvent("GameStats", "PrivateLifeEat", this.PrivateLifeName, this.Price_Eat);
		}
	}
	
	public void PrivateLifeItem_Use(){
		if(User.currentUser.RemoveUserMoney(this.Price_Use))
		{
			this.Used++;
			
			On_PrivateLifeUse(this);
			On_PrivateLifeStatusChange(this);
			SoundController.Instance.PlayPrivateLifeUse();
			AndroidGoogleAnalytics.Instance.SendEvent("GameStats", "PrivateLifeUse", this.PrivateLifeName, this.Price_Use);
		}
	}
	
	//// EVENTS
	public virtual void On_PrivateLifeBuy(PrivateLife PrivateLifeValue)
	{
		// An event with no subscribers is null, and invoking it would throw, so each raiser checks
		// first.
		if(OnPrivateLifeBuy != null)
		{
			OnPrivateLifeBuy(PrivateLifeValue);
		}
	}
	
	public virtual void On_PrivateLifeEat(PrivateLife PrivateLifeValue)
	{
		if(OnPrivateLifeEat != null)
		{
			OnPrivateLifeEat(PrivateLifeValue);
		}
	}
	
	public virtual void On_PrivateLifeUse(PrivateLife PrivateLifeValue)
	{
		if(OnPrivateLifeUse != null)
		{
			OnPrivateLifeUse(PrivateLifeValue);
		}
	}
	
	public virtual void On_PrivateLifeStatusChange(PrivateLife PrivateLifeValue)
	{
		if(OnPrivateLifeStatusChange != null)
		{
			OnPrivateLifeStatusChange(PrivateLifeValue);
		}
	}
}
