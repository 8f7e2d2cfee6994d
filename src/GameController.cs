using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AvoEx;

/// <summary>
/// Owns the running game on the object tagged GameController: starts a new game or continues the
/// saved one, creates buyable vehicles and saves on pause and quit.
/// </summary>
public class GameController : MonoBehaviour
{
	public List<Vehicle> BuyableVehicles = new List<Vehicle>();
	public List<PrivateLife> UserPrivateLife = new List<PrivateLife>();

	/// <summary>
	/// Inspector templates for new buyable vehicles: type, base price in BuyPrice, max price, sell
	/// times, energy price and the template parts.
	/// </summary>
	public List<Vehicle> VehicleTemplates = new List<Vehicle>();

	private Text NewBuyableVehiclesTimerText;
	private float NewBuyableVehiclesCountdown;
	private bool NewBuyableVehiclesCountdownStarted;
	private bool ContinuedGame;

	void Awake()
	{
		StoreBase.OnNewVehicleBuy += RemoveBuyableVehicle;
		UserBase.OnNoMoreVehiclesToBuy += StartNewBuyableVehiclesCountdown;

		ContinuedGame = PlayerPrefs.GetInt("ContinueOldGame", 0) == 1 && LoadGame();
		if(ContinuedGame)
		{
			foreach(Store S in User.currentUser.UserStores)
				foreach(Vehicle V in S.StoreVehicles)
				{
					V.checkIfSellingStarted();
					foreach(VehiclePart VP in V.VehicleParts)
						VP.checkIfTimerStarted();
				}
		}
		else
		{
			new User(GameSettings.UserFirstStart_Money, GameSettings.UserFirstStart_Energy);
		}
		CreateAndAddNewBuyableVehicles();
	}

	void OnDestroy()
	{
		StoreBase.OnNewVehicleBuy -= RemoveBuyableVehicle;
		UserBase.OnNoMoreVehiclesToBuy -= StartNewBuyableVehiclesCountdown;
	}

	void Start()
	{
		// Restored once every listener has subscribed in Awake, so the HUD shows the loaded values.
		if(ContinuedGame)
			RestoreUserValues();
		User.currentUser.InitializeUserStores();

		if(User.currentUser.LastLoginDate != JaldeRexTime.GetFormattedTime())
			User.currentUser.AddDaysSinceLastLogin();
	}

	/// <summary>
	/// Loads the save file; money, energy, tickets and points follow in RestoreUserValues.
	/// </summary>
	bool LoadGame()
	{
		SaveDataClass SDC = PlayerSaveData.LoadData();
		if(SDC == null || SDC.currentUser == null)
			return false;

		User.currentUser = SDC.currentUser;
		User.currentUser.UserStores = SDC.UserStores;
		UserPrivateLife = SDC.UserPrivateLife;
		// Wired as the constructor wires a new user.
		MC_Game.OnNewStoreCreationAcepted += User.currentUser.CreateNewStore;

		foreach(Store S in User.currentUser.UserStores)
			foreach(Vehicle V in S.StoreVehicles)
				foreach(VehiclePart VP in V.VehicleParts)
					VP.setAttachedToVehicle(V);
		return true;
	}

	/// <summary>
	/// Money, energy, tickets and points are kept out of the XML, so they come back from
	/// PlayerPrefs, where SaveGame keeps them encrypted.
	/// </summary>
	void RestoreUserValues()
	{
		User.currentUser.UserMoney = AesEncryptor.DecryptInt(PlayerPrefs.GetString("userMoney"));
		User.currentUser.UserEnergy = AesEncryptor.DecryptInt(PlayerPrefs.GetString("userEnergy"));
		User.currentUser.UserTickets = AesEncryptor.DecryptInt(PlayerPrefs.GetString("userTickets"));
		User.currentUser.UserPoints = AesEncryptor.DecryptInt(PlayerPrefs.GetString("userPoints"));
	}

	void SaveGame()
	{
		PlayerPrefs.SetString("userMoney", AesEncryptor.Encrypt(User.currentUser.UserMoney));
		PlayerPrefs.SetString("userEnergy", AesEncryptor.Encrypt(User.currentUser.UserEnergy));
		PlayerPrefs.SetString("userTickets", AesEncryptor.Encrypt(User.currentUser.UserTickets));
		PlayerPrefs.SetString("userPoints", AesEncryptor.Encrypt(User.currentUser.UserPoints));
		PlayerPrefs.Save();
		PlayerSaveData.SaveData(this);
	}

	void OnApplicationPause(bool paused)
	{
		if(paused)
			SaveGame();
	}

	void OnApplicationQuit()
	{
		SaveGame();
	}

	public void CreateAndAddNewBuyableVehicles()
	{
		for(int i = 0; i < GameSettings.CreateBuyableVehicleCount; i++)
		{
			Vehicle T = VehicleTemplates[UnityEngine.Random.Range(0, VehicleTemplates.Count)];
			Vehicle V = new Vehicle();
			V.VehicleType = T.VehicleType;
			V.BuyPrice = T.BuyPrice;
			V.VehicleMaxPrice = T.VehicleMaxPrice;
			V.SellTime_Min = T.SellTime_Min;
			V.SellTime_Max = T.SellTime_Max;
			V.BuyableWithEnergy = T.BuyableWithEnergy;
			V.EnergyBuyPrice = T.EnergyBuyPrice;
			V.VehiclePartMultiplicator_Detach = T.VehiclePartMultiplicator_Detach;
			V.VehiclePartMultiplicator_Repair = T.VehiclePartMultiplicator_Repair;
			V.VehiclePartMultiplicator_Attach = T.VehiclePartMultiplicator_Attach;
			// Needs the base price in BuyPrice, which it then replaces with the parts' worth.
			V.CreateVehicleParts(T.VehicleParts);
			BuyableVehicles.Add(V);
		}
		NewBuyableVehiclesCountdownStarted = false;
		User.currentUser.On_NewBuyableVehiclesCreated();
	}

	void RemoveBuyableVehicle(Vehicle VData)
	{
		BuyableVehicles.Remove(VData);
	}

	/// <summary>
	/// The timer banner shown when no buyable vehicle is left hands in its Text; one countdown runs,
	/// shown in the latest banner.
	/// </summary>
	void StartNewBuyableVehiclesCountdown(Text TimerText)
	{
		NewBuyableVehiclesTimerText = TimerText;
		if(!NewBuyableVehiclesCountdownStarted)
		{
			NewBuyableVehiclesCountdown = GameSettings.creatingNewBuyableCarsTimer;
			NewBuyableVehiclesCountdownStarted = true;
		}
	}

	void Update()
	{
		if(NewBuyableVehiclesCountdownStarted)
		{
			NewBuyableVehiclesCountdown -= Time.deltaTime;
			if(NewBuyableVehiclesCountdown > 0)
			{
				if(NewBuyableVehiclesTimerText)
					NewBuyableVehiclesTimerText.text = GameSettings.FormattedTimer(TimeSpan.FromSeconds(NewBuyableVehiclesCountdown));
			}
			else
			{
				CreateAndAddNewBuyableVehicles();
			}
		}
	}
}
