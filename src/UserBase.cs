/*
 * Keeps the player's money, energy, tickets, level and points as encrypted strings, decrypting on
 * every read and re-encrypting on every write, and raises a static event after each write so UI
 * can redraw. The login date and day count live in PlayerPrefs instead of fields, so they persist
 * apart from this object. Spend methods check the balance first and report the shortfall through a
 * not-enough event; add and spend methods log and return false on any exception. Points drive the
 * level through a fixed threshold table and are submitted to a leaderboard, as are the per-object
 * counters.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using AvoEx;
using UnityEngine.UI;

[Serializable]
public class UserBase
{
	public delegate void UserAction();
	public delegate void UserFloatAction(float FloatValue);
	public delegate void UserIntAction(int IntValue);

	public delegate void UserTextAction(Text TextValue);

    /// <summary>
    /// Static events are shared by all instances, so changes on any user object reach the same
    /// listeners.
    /// </summary>
    public static event UserAction OnUserActiveQuestUpdated;
    public static event UserAction OnUserScoreSubmited;
    public static event UserAction OnNewBuyableVehiclesCreated;
    public static event UserAction OnUserCreateNewStore;
    public static event UserAction OnNewStoreNameExists;
    public static event UserAction OnUserStoresUpdated;
    public static event UserAction OnUserMoneyChange;
    public static event UserAction OnUserEnergyChange;

    public static event UserFloatAction OnNotEnoughMoney;

    public static event UserIntAction OnUserLevelUp;
    public static event UserIntAction OnDaysSinceLastLoginChange;
    public static event UserIntAction OnNotEnoughEnergy;
    public static event UserIntAction OnNotEnoughTickets;
    public static event UserIntAction OnUserTicketsChange;
    public static event UserIntAction OnUserLevelChange;
    public static event UserIntAction OnUserPointsChange;

    public static event UserTextAction OnNoMoreVehiclesToBuy;

	/// <summary>
	/// These counters live only in this object and start at zero, so each submitted score counts
	/// actions since the object was created.
	/// </summary>
	GP_Quest activeGPQuest;
	int VehicleSellCount = 0;
	int VehiclePartRemoveCount = 0;
	int VehiclePartRepairCount = 0;

    string lastLoginDate;
    string daysSinceLastLogin;

    public GP_Quest ActiveGPQuest
    {
        get
        {
            return activeGPQuest;
        }

        set
        {
            activeGPQuest = value;
            On_UserActiveQuestUpdated();
        }
    }

	/// <summary>
	/// Each call submits the running total, not the increment, to its leaderboard.
	/// </summary>
	public void increaseVehicleSellCount()
	{
		VehicleSellCount++;

		SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("LEADERBOARD_ID_VEHICLES_SOLD", VehicleSellCount);
    }

	public void increaseVehiclePartRemoveCount()
	{
		VehiclePartRemoveCount++;

		SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("LEADERBOARD_ID_PARTS_REMOVED", VehiclePartRemoveCount);
    }

	public void increaseVehiclePartRepairCount()
	{
		VehiclePartRepairCount++;

		SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("LEADERBOARD_ID_PARTS_REPAIRED", VehiclePartRepairCount);
    }

	// settings

    public int getUserLevel(int Points)
    {
        // Lower bounds are exclusive and upper bounds inclusive: 0 to 50 gives 1, 100 gives 2, 101
        // gives 3, anything above 2500 gives 10, and negative points fall through to 1.
        int UserLevel = 1;

        if (Points > 50 && Points <= 100)
            UserLevel = 2;
        else if (Points > 100 && Points <= 150)
            UserLevel = 3;
        else if (Points > 150 && Points <= 250)
            UserLevel = 4;
        else if (Points > 250 && Points <= 500)
            UserLevel = 5;
        else if (Points > 500 && Points <= 750)
            UserLevel = 6;
        else if (Points > 750 && Points <= 1000)
            UserLevel = 7;
        else if (Points > 1000 && Points <= 1500)
            UserLevel = 8;
        else if (Points > 1500 && Points <= 2500)
            UserLevel = 9;
        else if (Points > 2500)
            UserLevel = 10;

        return UserLevel;
    }

    /// <summary>
    /// Cipher-text backing fields; the public properties decrypt them on read.
    /// </summary>
    string userTickets;
    string userLevel;
    string userPoints;

    public string LastLoginDate
    {
        get
        {
            // Read straight from PlayerPrefs and decrypted, with an encrypted "0" as the default
            // when the key is missing; the lastLoginDate field only holds the last written cipher
            // text.
            return AesEncryptor.DecryptString(PlayerPrefs.GetString("lastLoginDate", AesEncryptor.Encrypt("0")));
        }
        set
        {
           // Each write saves PlayerPrefs at once so the value persists even if the app stops
           // right after.
           lastLoginDate  = AesEncryptor.Encrypt(value);
           PlayerPrefs.SetString("lastLoginDate",lastLoginDate);
           PlayerPrefs.Save();
        }
    }

    public int DaysSinceLastLogin
    {
        get
        {
            return AesEncryptor.DecryptInt(PlayerPrefs.GetString("daysSinceLastLogin", AesEncryptor.Encrypt("0")));
        }
        set
        {
            daysSinceLastLogin = AesEncryptor.Encrypt(value);
            PlayerPrefs.SetString("daysSinceLastLogin", daysSinceLastLogin);
            PlayerPrefs.Save();
        }
    }

    public void AddDaysSinceLastLogin()
    {
        // The increment goes through the getter and setter, so it reads, adds one and saves back
        // to PlayerPrefs.
        DaysSinceLastLogin++;
        LastLoginDate = JaldeRexTime.GetFormattedTime();
        // Passes the freshly stored count, read back from PlayerPrefs.
        On_DaysSinceLastLoginChange(DaysSinceLastLogin);
    }

    /// <summary>
    /// XmlIgnore keeps XmlSerializer from writing or restoring this property; UserLevel lacks it
    /// and so would be written as a plain number if serialized.
    /// </summary>
    [XmlIgnore]
    public int UserTickets
    {
        get
        {
            return AesEncryptor.DecryptInt(userTickets);
        }
        set
        {
            userTickets = AesEncryptor.Encrypt(value);
            // Listeners receive the plain value, not the cipher text.
            On_UserTicketsChange(value);
        }

    }

    public int UserLevel
    {
        get
        {
            return AesEncryptor.DecryptInt(userLevel);
        }
        set
        {
            userLevel= AesEncryptor.Encrypt(value);
            On_UserLevelChange(value);
        }

    }

    [XmlIgnore]
    public int UserPoints
    {
        get
        {
            return AesEncryptor.DecryptInt(userPoints);
        }
        set
        {
            userPoints = AesEncryptor.Encrypt(value);

            // The level is re-derived from the new total; when it differs, in either direction, it
            // is stored (raising OnUserLevelChange) and then OnUserLevelUp fires. Going from 95 to
            // 120 points moves level 2 to 3.
            if(UserLevel != getUserLevel(value))
            {
                UserLevel = getUserLevel(value);
                On_UserLevelUp(UserLevel);
            }

			// The full points total is submitted on every write, before the points-change event.
			SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("LEADERBOARD_ID_USER_POINTS", value);
            On_UserPointsChange(value);
        }
    }

    string userMoney;
    string userEnergy;

    [XmlIgnore]
    public int UserMoney
    {
        get
        {

            // Decrypted on each read, so a += or -= costs one decrypt and one encrypt.
            return AesEncryptor.DecryptInt(userMoney);
        }
        set
        {
            userMoney = AesEncryptor.Encrypt(value);
            // Money listeners, such as the money label, redraw from this.
            On_UserMoneyChange();
        }
    }

    [XmlIgnore]
    public int UserEnergy
    {
        get
        {
            return AesEncryptor.DecryptInt(userEnergy);
        }
        set
        {
            userEnergy = AesEncryptor.Encrypt(value);
            On_UserEnergyChange();
        }
    }

    // events

    #region Events

    public virtual void On_UserActiveQuestUpdated()
    {
        // Each raiser checks for subscribers first because invoking an event with none throws;
        // they are virtual so a subclass can add behaviour around them.
        if (OnUserActiveQuestUpdated != null)
            OnUserActiveQuestUpdated();
    }

    public virtual void On_UserScoreSubmited()
    {
        if (OnUserScoreSubmited != null)
            OnUserScoreSubmited();
    }

    public virtual void On_NewBuyableVehiclesCreated()
    {
        if (OnNewBuyableVehiclesCreated != null)
            OnNewBuyableVehiclesCreated();
    }

    public virtual void On_UserCreateNewStore()
    {
        if (OnUserCreateNewStore != null)
            OnUserCreateNewStore();
    }

    public virtual void On_NewStoreNameExists()
    {
        if (OnNewStoreNameExists != null)
            OnNewStoreNameExists();
    }

    public virtual void On_UserStoresUpdated()
    {
        if (OnUserStoresUpdated != null)
            OnUserStoresUpdated();
    }

    public virtual void On_UserMoneyChange()
    {
        if (OnUserMoneyChange != null)
            OnUserMoneyChange();
    }

    public virtual void On_UserEnergyChange()
    {
        if (OnUserEnergyChange != null)
            OnUserEnergyChange();
    }

    public virtual void On_NotEnoughMoney(float FloatValue)
    {
        if (OnNotEnoughMoney != null)
            OnNotEnoughMoney(FloatValue);
    }

    public virtual void On_UserLevelUp(int IntValue)
    {
        if (OnUserLevelUp != null)
            OnUserLevelUp(IntValue);
    }

    public virtual void On_DaysSinceLastLoginChange(int IntValue)
    {
        if (OnDaysSinceLastLoginChange != null)
            OnDaysSinceLastLoginChange(IntValue);
    }

    public virtual void On_NotEnoughEnergy(int IntValue)
    {
        if (OnNotEnoughEnergy != null)
            OnNotEnoughEnergy(IntValue);
    }

    public virtual void On_NotEnoughTickets(int IntValue)
    {
        if (OnNotEnoughTickets != null)
            OnNotEnoughTickets(IntValue);
    }

    public virtual void On_UserTicketsChange(int IntValue)
    {
        if (OnUserTicketsChange != null)
            OnUserTicketsChange(IntValue);
    }

    public virtual void On_UserLevelChange(int IntValue)
    {
        if (OnUserLevelChange != null)
            OnUserLevelChange(IntValue);
    }

    public virtual void On_UserPointsChange(int IntValue)
    {
        if (OnUserPointsChange != null)
            OnUserPointsChange(IntValue);
    }

    public virtual void On_NoMoreVehiclesToBuy(Text TextValue)
    {
        if (OnNoMoreVehiclesToBuy != null)
            OnNoMoreVehiclesToBuy(TextValue);
    }

    #endregion

    // Methods

    #region Methods

    // gets user items to spend and checks for errors
    public bool RemoveUserMoney(int removeValue)
    {
        // Any exception, whether from decryption or from a change listener, is logged and reported
        // as false.
        try
        {
            // A balance equal to the cost is enough; the subtraction fires OnUserMoneyChange
            // through the setter.
            if (UserMoney >= removeValue)
            {
                UserMoney -= removeValue;
                return true;
            }

            else
            {
                // Shortfall passed to listeners: a cost of 100 with 30 money reports 70.
                float ReaminingValue = removeValue -  UserMoney;
                On_NotEnoughMoney(ReaminingValue);
                return false;
            }
        }
        catch (Exception e)
        {
            GameSettings.DebugLog(e.Message);
            return false;
        }
    }

    public bool AddUserMoney(int addValue)
    {
        try
        {
            // Negative values are not rejected, so a negative argument lowers the balance.
            UserMoney += addValue;
            return true;
        }
        catch (Exception e)
        {
            GameSettings.DebugLog(e.Message);
            return false;
        }
    }

	public bool AddUserPoints(int addValue)
	{
		try
		{
			// Goes through the UserPoints setter, so adding can also change the level and submits
			// the leaderboard score.
			UserPoints += addValue;
			return true;
		}
		catch (Exception e)
		{
			GameSettings.DebugLog(e.Message);
			return false;
		}
	}

    public bool RemoveUserEnergy(int removeValue)
	{
		try {


            if (UserEnergy >= removeValue)
			{
				UserEnergy -= removeValue;
				return true;
			}

			else
			{
                // Shortfall as an int: 40 energy needed with 15 held reports 25.
                int ReaminingValue = removeValue - UserEnergy;
                On_NotEnoughEnergy(ReaminingValue);

                return false;
			}
		} 
        catch (Exception e) 
        {
            GameSettings.DebugLog(e.Message);
            return false;
		}
	}

    public bool RemoveUserTicket(int removeValue)
    {
        try
        {
            // Same pattern for tickets, whose setter passes the new count to OnUserTicketsChange.
            if (UserTickets >= removeValue)
            {
                UserTickets -= removeValue;
                return true;
            }

            else
            {
                int ReaminingValue = removeValue - UserTickets;
                On_NotEnoughTickets(ReaminingValue);

                return false;
            }
        }
        catch (Exception e)
        {
            GameSettings.DebugLog(e.Message);
            return false;
        }
    }

	public bool AddUserEnergy(int addValue)
	{
		try
		{
			// Raises OnUserEnergyChange through the setter.
			UserEnergy += addValue;
			return true;
		}
		catch (Exception e)
		{
			GameSettings.DebugLog(e.Message);
			return false;
		}
	}

    #endregion
}
