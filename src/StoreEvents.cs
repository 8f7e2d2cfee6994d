/*
 * Models a garage with a vehicle capacity and a logarithmic upgrade price, and supplies the events
 * through which purchases, panel openings, capacity limits and store changes are broadcast. An
 * upgrade is paid through User.currentUser in money or energy, raises capacity by one and is
 * announced through OnStoreUpgraded and the achievements singleton. Most events in StoreBase are
 * static, so a listener hears every store; the two click events belong to one instance. Each On_
 * method checks its event for null before invoking it, so raising an event that has no subscribers
 * does nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Главный класс, Вариации Гаражей
/// </summary>
[Serializable]
[XmlRootAttribute("Store", Namespace = "http://Store.JaldeRex.Com")]
public class Store : StoreBase
{
	public string StoreName;
	public int Storage_Max_Vehicles = 6;
	/// <summary>
	/// Log base of the cost formula; it starts at 6, but the first upgrade clamps it into 1..3,
	/// after which it falls by 0.1 per upgrade and the price climbs faster.
	/// </summary>
	public float Storage_UpgradeLogar = 6;
	/// <summary>
	/// Base coin price, which is also the lower bound of the money cost; the upper bound is 100
	/// times this.
	/// </summary>
	private int UpgradeMoneyCost = 2000;
	private int UpgradeEnergyCost = 2000;
	//Текущие транспортные средства в хранилище 
	[XmlArray("Vehicles")]
	[XmlArrayItemAttribute("Vehicle", Namespace = "http://Vehicle.JaldeRex.Com")]
	public List<Vehicle> StoreVehicles = new List<Vehicle>();
	
	public Store()
	{
	}
			
	/// <summary>
	/// Изменить имя Гаража
	/// </summary>
	public virtual void ChangeStoreName(string SName)
	{
		StoreName = SName;
		On_StoreDataChange(this);
	}
	
	/// <summary>
	/// Как только гараж создан, мы вызываем действие, чтобы все зарегистрированные функции знали об этом.
	/// </summary>
	public void InitizlizeStore()
	{
		// Raises the upgrade event without changing anything, so upgrade listeners are told once
		// about the store's starting state.
		On_StoreUpgraded(this);
	}

	/// <summary>
	/// Обновление гаража, если все мы собираем нужное кол-во денег.
	/// </summary>
	public void UpgradeStoreWithMoney()
	{
		// The price comes from the capacity before it is raised, and nothing changes unless the
		// removal call returns true.
		if(User.currentUser.RemoveUserMoney(getStoreUpgradeMoneyValue()))
		{
			Storage_Max_Vehicles++;
			// Example: from the starting 6, 6-0.1 = 5.9 clamps to 3; after that it goes 2.9, 2.8
			// and so on until it rests at 1.
			Storage_UpgradeLogar = Mathf.Clamp(Storage_UpgradeLogar-0.1f,1f,3f);
			On_StoreUpgraded(this);
			SA_Singleton<Achievements>.Instance.StoreUpdated();
		}
	}

	/// <summary>
	/// Обновление гаража, если все мы собираем нужное кол-во энергии
	/// </summary>
	public void UpgradeStoreWithEnergy()
	{
		if(User.currentUser.RemoveUserEnergy(getStoreUpgradeEnergyValue()))
		{
			Storage_Max_Vehicles++;
			Storage_UpgradeLogar = Mathf.Clamp(Storage_UpgradeLogar-0.1f,1f,3f);
			On_StoreUpgraded(this);
			SA_Singleton<Achievements>.Instance.StoreUpdated();

		}
	}

	/// <summary>
	/// Стоимость энергии для  гаража
	/// </summary>
	public int getStoreUpgradeEnergyValue()
	{
		// Coin price divided by UpgradeEnergyCost, truncated and kept within 1..50. Example: 2000
		// coins give 1 energy, 3542 coins give 1.77 and truncate to 1, and 100000 coins or more
		// give the cap of 50.
		return Mathf.Clamp((int)((float)getStoreUpgradeMoneyValue()/UpgradeEnergyCost), 1 , 50);
	}

	/// <summary>
	/// Количество монет, необходимых для обновления Гаража
	/// </summary>
	public int getStoreUpgradeMoneyValue()
	{
		// Cost is 2000·ln(capacity)/ln(base), clamped to 2000..200000 and truncated. Example: 6
		// slots with base 6 give exactly 2000; after one upgrade, 7 slots with base 3 give
		// 2000·1.946/1.099 ≈ 3542. Once the base is clamped to 1, its log is 0, the quotient is
		// infinite and the cost sits at 200000.
		return (int)Mathf.Clamp(UpgradeMoneyCost*Mathf.Log(Storage_Max_Vehicles)/Mathf.Log(Storage_UpgradeLogar),UpgradeMoneyCost,UpgradeMoneyCost*100); 
	}

	/// <summary>
	/// Stores count as equal when their names match; no other field is compared.
	/// </summary>
	public bool Equals(Store other)
	{
		if (this.StoreName==other.StoreName)
		{
			return true;
		}else{
			return false;
		}
	}
}


[Serializable]
public class StoreBase
{

	public event StoreEventHandler OnShowVehicleListClicked;
	public event StoreEventHandler OnShowUpgradesClicked;

	public static event StoreAction OnVehicleBuyComplete;
	public static event StoreAction OnOpenNewVehicleButtonClick;

	public static event StoreAction OnStorageMaxValueReached_Vehicles;
	public static event StoreAction OnStorageMaxValueReached_Employees;
	public static event StoreAction OnStorageMaxValueReached_VehicleParts;

	public static event StoreStoreAction OnClickOpenStorePanel;
	public static event StoreStoreAction OnStoreDataChange;

	public static event StoreVehicleAction OnNewVehicleBuy;
	public static event StoreVehicleAction OnOpenVehicleDataPanel;

	public static event StoreVehiclePartAction OnOpenVehiclePartDataPanel;

	public static event StoreActionHandler OnStoreUpgraded;

	#region delegates

	public delegate void StoreEventHandler();
	public delegate void StoreAction();
	public delegate void StoreStoreAction(Store StoreValue);
	public delegate void StoreVehicleAction(Vehicle VehicleValue);
	public delegate void StoreVehiclePartAction(VehiclePart VehiclePartValue);
	public delegate void StoreActionHandler(Store StoreValue);
	
	#endregion


	/// <summary>
	///  Вызов функций OnVehicleBuyComplete если существует подписчики OnVehicleBuyComplete.
	/// </summary>
	public virtual void On_VehicleBuyComplete()
	{
		//Если функция VehicleBuyComplete подписана, вызываем действие.
		if(OnVehicleBuyComplete!=null){
		    OnVehicleBuyComplete();
		}
	}

	public void On_ShowVehicleListClicked()
	{
		if(OnShowVehicleListClicked!=null){
			OnShowVehicleListClicked();
		}
	}

	public void On_ShowUpgradesClicked()
	{
		if(OnShowUpgradesClicked!=null){
			OnShowUpgradesClicked();
		}
	}

	public virtual void On_OpenNewVehicleButtonClick()
	{
		//Если функция OpenNewVehicleButtonClick подписана, вызываем действие.
		if(OnOpenNewVehicleButtonClick!=null){
		    OnOpenNewVehicleButtonClick();
		}
	}

	public virtual void On_StorageMaxValueReached_Vehicles()
	{
		if(OnStorageMaxValueReached_Vehicles!=null){
		    OnStorageMaxValueReached_Vehicles();
		}
	}

	public virtual void On_StorageMaxValueReached_Employees()
	{
		if(OnStorageMaxValueReached_Employees!=null){
		    OnStorageMaxValueReached_Employees();
		}
	}

	public virtual void On_StorageMaxValueReached_VehicleParts()
	{
		if(OnStorageMaxValueReached_VehicleParts!=null){
		    OnStorageMaxValueReached_VehicleParts();
		}
	}

	//open store panels
	public virtual void On_ClickOpenStorePanel(Store StoreValue)
	{
		if(OnClickOpenStorePanel!=null){
		    OnClickOpenStorePanel(StoreValue);
		}
	}

	//store name changed
	public virtual void On_StoreDataChange(Store StoreValue)
	{
		if(OnStoreDataChange!=null){
		    OnStoreDataChange(StoreValue);
		}
	}

	public virtual void On_NewVehicleBuy(Vehicle VehicleValue)
	{
		// Subscribers to the vehicle event run first, then the general purchase-complete event
		// fires, so one purchase notifies both groups.
		if(OnNewVehicleBuy!=null){
		    OnNewVehicleBuy(VehicleValue);
		}

		if(OnVehicleBuyComplete!=null){
		    OnVehicleBuyComplete();
		}
	}

	//open vehicle panel
	public virtual void On_OpenVehicleDataPanel(Vehicle VehicleValue)
	{
		if(OnOpenVehicleDataPanel!=null){
		    OnOpenVehicleDataPanel(VehicleValue);
		}
	}

	public virtual void On_OpenVehiclePartDataPanel(VehiclePart VehiclePartValue)
	{
		if(OnOpenVehiclePartDataPanel!=null){
		    OnOpenVehiclePartDataPanel(VehiclePartValue);
		}
	}

	public virtual void On_StoreUpgraded(Store StoreValue)
	{
		if(OnStoreUpgraded!=null){
		    OnStoreUpgraded(StoreValue);
		}
	}
}
