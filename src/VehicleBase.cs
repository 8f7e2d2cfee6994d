using System;

/// <summary>
/// Shared vehicle data and events; Vehicle adds parts, status and timers. The static events are
/// shared by every vehicle.
/// </summary>
[Serializable]
public class VehicleBase
{
	public enum vehicleTypes {Hatchback=0, Sedan, Coupe, StationWagon, Convertible, SUV, Pickup, Van, SportsCar, Limousine};

	public vehicleTypes VehicleType;

	public bool BuyableWithEnergy;
	public int EnergyBuyPrice;

	public int SellPrice;
	public int SellPrice_Min;
	public int SellPrice_Opt;
	public int SellPrice_Max;
	public int VehicleMaxPrice;

	//Seconds
	public float SellTime_Min = 60;
	public float SellTime_Max = 600;

	public float VehiclePartMultiplicator_Detach = 1f;
	public float VehiclePartMultiplicator_Repair = 1f;
	public float VehiclePartMultiplicator_Attach = 1f;

	public delegate void VehicleBaseAction(Vehicle VehicleValue);
	public delegate void VehicleBaseEventHandler();

	public static event VehicleBaseAction OnOpenBuyableVehicleData;
	public static event VehicleBaseAction OnSellVehicle;
	public static event VehicleBaseEventHandler OnVehicleDataChange;

	public virtual void On_OpenBuyableVehicleData(Vehicle VehicleValue)
	{
		if(OnOpenBuyableVehicleData!=null){
			OnOpenBuyableVehicleData(VehicleValue);
		}
	}

	public virtual void On_BuyVehicleWithMoney(Vehicle VehicleValue)
	{
		User.currentUser.BuyVehicleWithMoney(VehicleValue);
	}

	public virtual void On_BuyVehicleWithEnergy(Vehicle VehicleValue)
	{
		User.currentUser.BuyVehicleWithEnergy(VehicleValue);
	}

	/// <summary>
	/// The sold vehicle leaves the store that holds it and its SellPrice is paid before listeners
	/// hear of the sale, since they rebuild from the store's list.
	/// </summary>
	public virtual void On_SellVehicle(Vehicle VehicleValue)
	{
		foreach(Store S in User.currentUser.UserStores)
		{
			if(S.StoreVehicles.Remove(VehicleValue))
				break;
		}
		User.currentUser.AddUserMoney(VehicleValue.SellPrice);

		if(OnSellVehicle!=null){
			OnSellVehicle(VehicleValue);
		}
	}
}
