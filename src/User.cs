/*
 * Holds the player's stores and the selected store on top of the encrypted resources in UserBase,
 * and carries out vehicle purchases and store creation. Purchases and creation check capacity or
 * name first, then spend money or energy through the base class, and only on success change the
 * store list and raise store and achievement notifications. The methods act on the static
 * currentUser and its selectedStore rather than on the instance, so selectedStore must be set
 * before buying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

[Serializable]
[XmlRootAttribute("User", Namespace = "http://User.JaldeRex.Com")]
public class User : UserBase
{
    /// <summary>
    /// The first User built with the parameterised constructor becomes this shared instance; later
    /// ones leave it unchanged.
    /// </summary>
    [XmlIgnore ]
    [NonSerialized]
   public  static User currentUser;

    [XmlIgnore ]
    [NonSerialized]
    public Store selectedStore;

    [XmlIgnore ]
    [NonSerialized]
    public List<Store> UserStores = new List<Store>();

    /// <summary>
    /// Sets nothing; new User() binds here rather than to the constructor with defaults, so such a
    /// user gets no starting values and no store-creation subscription.
    /// </summary>
    public User() { }

    public User(int StartMoney = 0,int StartEnergy = 0)
    {
        UserMoney       = StartMoney;
        UserEnergy      = StartEnergy;
        UserLevel       = 1;
        UserPoints      = 0;
        LastLoginDate   = "0";
        DaysSinceLastLogin = 0;
        UserTickets     = 0;

        if (currentUser == null)
            currentUser = this;

        // The static event keeps this instance reachable and calls CreateNewStore whenever a new
        // store is accepted.
        MC_Game.OnNewStoreCreationAcepted += CreateNewStore; 
    }

	// vehicle stuffs

	#region user method

    public void BuyVehicleWithMoney(Vehicle NewVehicle)
    {
        // Capacity and duplicates are checked before any money is taken, and the vehicle is added
        // only if the payment succeeds.
        if (BuyVehicle(NewVehicle))
            if (currentUser.RemoveUserMoney(NewVehicle.BuyPrice))
            {
                currentUser.selectedStore.StoreVehicles.Add(NewVehicle);
                currentUser.selectedStore.On_NewVehicleBuy(NewVehicle);
                SA_Singleton<Achievements>.Instance.Vehicle_Buyed();
            }
    }

    public void BuyVehicleWithEnergy(Vehicle NewVehicle)
    {
        if (BuyVehicle(NewVehicle))
			if (currentUser.RemoveUserEnergy (NewVehicle.EnergyBuyPrice))
            {
                currentUser.selectedStore.StoreVehicles.Add(NewVehicle);
                currentUser.selectedStore.On_NewVehicleBuy(NewVehicle);
                SA_Singleton<Achievements>.Instance.Vehicle_Buyed();
            }
    }

    /// <summary>
    /// True only when the vehicle is not already in the selected store and the store is below
    /// capacity; with a maximum of 5 and 5 vehicles it raises the storage-full notification and
    /// returns false, while a duplicate returns false without any notification.
    /// </summary>
    bool BuyVehicle(Vehicle NewVehicle)
    {
        if (!currentUser.selectedStore.StoreVehicles.Contains(NewVehicle))
        {
            if (currentUser.selectedStore.StoreVehicles.Count < currentUser.selectedStore.Storage_Max_Vehicles)
                return true;
            else
            {
                currentUser.selectedStore.On_StorageMaxValueReached_Vehicles();
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public void InitializeUserStores()
    {
        On_UserStoresUpdated();
    }

    public void CreateNewStore(string NewStoreName)
    {
        bool Exists = false;
        foreach (Store S in currentUser.UserStores)
        {
            // Exact, case-sensitive match against the current user's store names; a match raises
            // OnNewStoreNameExists and nothing is charged.
            if (S.StoreName == NewStoreName)
            {
                Exists = true;
                break;
            }
        }

        if (!Exists)
        {
            if(RemoveUserMoney(GameSettings.StoreCreationCost_Money))
            {
                Store NewStore = new Store();

                // An empty name becomes Store_ plus the next count, so with two stores the new one
                // is Store_3.
                if (NewStoreName == string.Empty)
                {
                    int index = currentUser.UserStores.Count + 1;
                    NewStoreName = "Store_" + index;
                }

                NewStore.StoreName = NewStoreName;
                UserStores.Add(NewStore);
                On_UserCreateNewStore();
                On_UserStoresUpdated();
                SA_Singleton<Achievements>.Instance.NewStoreCreated();
            }
        }
        else
        {
            On_NewStoreNameExists();
        }
    }

	#endregion
}
