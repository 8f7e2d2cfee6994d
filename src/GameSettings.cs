/*
 * Holds game-wide tuning values, number-format settings and small static helpers for logging,
 * timer text and saved timestamps. Timestamps live in PlayerPrefs as the string form of
 * DateTime.ToBinary, and a stored value of 0 means "not set".
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class GameSettings
{
	//Konstanten       
	public static float SellSpeed = 1f;
    public static float RepairSpeed = 1f;
    public static bool DebugModeActive = true;
    public static int UserFirstStart_Money = 19000;
    public static int UserFirstStart_Energy = 0;
    public static int StoreCreationCost_Money = 10000;
    public static float creatingNewBuyableCarsTimer = 10 * 60; //The time after a new buyable car spawns.
    public static int CreateNewBuyableVehicleEnergyCost = 5;
    public static int CreateBuyableVehicleCount = 6; //How many cars autogenerate

    //Locations
    public static string LocationFormatetCurrency = "C2";
    public static string LocationFormatetNumbers = "N0";
    public static string LocationFormatetPercent = "P0";
    /// <summary>
    /// Formatting uses a fixed en-US culture rather than the device locale, so 19000 with "C2"
    /// always renders as "$19,000.00".
    /// </summary>
    public static CultureInfo LocationFormatProvider = new CultureInfo("en-US");

    //Energy for instants
    public static int VehiclePartInstantRepairCost_Energy = 2;
    public static int VehicleCompleteRepairCost_Energy = 3;
 
    //Energy and Moneyfor instant sells
    public static int VehicleInstantSellCost_Minutes = 5;
    public static int VehicleInstantSellCost_Energy = 1;

    //Points per interaction with vehicle parts or the entire vehicle
    public static int Points_VehiclePart_Detaching = 1;
    public static int Points_VehiclePart_Repairing= 1;
    public static int Points_VehiclePart_InstantRepairing = 3;
    public static int Points_Vehicle_CompleteRepairing = 50;
    public static int Points_Vehicle_Sell = 5;
    public static int Points_Vehicle_InstantSell = 10;

    //Available Languages
    public static List<string> AvailableLanguages = new List<string>{"English"};

    //EnergyBonusAdvertising
    public static int Advertising_Energy_Bonus_Unity = 5;

    //Functionen
    public static void DebugLog(string DebugText, UnityEngine.Object GO = null) {
        // When DebugModeActive is false every call is a no-op; passing GO lets the console entry
        // highlight that object when selected.
        if (DebugModeActive) {
            if (GO != null)
            {
                Debug.Log("#JALDEREX: " + DebugText, GO);
            }
            else
            {
                Debug.Log("#JALDEREX: " + DebugText);
            }
        }
    }

    public static string FormattedTimer(TimeSpan TS)
    {
         // Only the Hours component is printed, so whole days are dropped: 26 h 5 min shows as
         // "02:05:00".
         return String.Format("{0:D2}:{1:D2}:{2:D2}", TS.Hours, TS.Minutes, TS.Seconds);    
    }

    public static DateTime ReadTimestamp(string key, DateTime defaultValue) {
        // A missing key yields "0" and thus the default; a DateTime whose binary form is 0 reads
        // back as the default too.
        Int64 temp = System.Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
        if (temp == 0) {
            return defaultValue;
        }
        return DateTime.FromBinary(temp);
    }

    public static void WriteTimestamp(string key, DateTime time) {
        // Stored as a string because PlayerPrefs has no 64-bit integer setter, and ToBinary keeps
        // the DateTime's Kind.
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

    public static void DeleteTimestamp(string key) {
        // After deletion ReadTimestamp returns the caller's default for this key.
        PlayerPrefs.DeleteKey(key);
    }

}
