/*
 * Models a vehicle the player buys, strips, repairs and sells, built from a list of VehiclePart
 * objects whose conditions and worth drive its condition, prices and timers. CreateVehicleParts
 * fills the part list and sets BuyPrice and the sell price bounds. CalculateSellPrice stores a
 * chosen SellPrice, which CalculateSellTimeSpan and getInstantSellEnergyValue then read. A timed
 * sale runs from StartSellVehicle through VehicleSellUpdate, which is hooked onto
 * CustomClassUpdate.OnUpdate and compares a stored deadline with UnbiasedTime on each tick. The
 * deadline is also kept with GameSettings under the key from getVehiclePrefsName. Status changes
 * go out through OnVehicleStatusChange, which the parts also drive while they detach or repair.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
[XmlRoot(ElementName="Vehicle",Namespace="http://Vehicle.JaldeRex.Com")]
public class Vehicle : VehicleBase
{	
	/// <summary>
	/// CancelVehicleSell and VehicleSellUpdate act only in SELLING, a sale can start only from
	/// READY, and parts set REMOVINGPARTS and REPAIRINGPARTS while their timers run.
	/// </summary>
	public enum vehicleStatus {READY=0,REMOVINGPARTS,REPAIRINGPARTS,SELLING};
	/// <summary>
	/// Read by CreateVehicleParts as the car price each new part's worth is computed from, then
	/// overwritten there from the summed part worth.
	/// </summary>
	public int BuyPrice;
	
	/// <summary>
	/// Cache rewritten on every read of VehicleCondition; nothing else reads it.
	/// </summary>
	private float vehicleCondition=0;
	
	
	/// <summary>
	/// Backing field of VehicleStatus; it is private, so the XML serializer sees the status only
	/// through the public property.
	/// </summary>
	[System.NonSerialized] vehicleStatus vStatus;
	
	[XmlArray("VehicleParts")]
	[XmlArrayItem("VehiclePart")]
	public List<VehiclePart> VehicleParts = new List<VehiclePart>();
	
	/// <summary>
	/// The sale deadline reaches XML through the string property below, to whole seconds, since the
	/// format drops fractions.
	/// </summary>
	[XmlIgnore]
	public DateTime Countdown_VehicleSell{ get; set; }
	[XmlElement("Countdown_VehicleSellString")]
	public string Countdown_VehicleSellString{
		get{
			return Countdown_VehicleSell.ToString("yyyy-MM-dd HH:mm:ss");
		}set{
			Countdown_VehicleSell = DateTime.Parse(value);
		}
	}
	
	[XmlIgnore]
	public TimeSpan VehicleSelling{ get; set; }
	/// <summary>
	/// Remaining sale time as a string in TimeSpan's default format, which TimeSpan.Parse reads
	/// back.
	/// </summary>
	[XmlElement("VehicleSelling")]
	public string VehicleSellingString {
		get{
			return VehicleSelling.ToString();
		}set{
			VehicleSelling = TimeSpan.Parse(value);
		}
	}
	
/// <summary>
/// Sum of part conditions, each weighted by its percent share: parts with 50% shares and conditions
/// 80 and 60 give 40+30=70. It reaches 100 only when the shares add up to 100, and it is 0 with no
/// parts.
/// </summary>
public float VehicleCondition
{
	get
	{
		if(VehicleParts.Count>0){
			float tempCondition = 0;
			
			foreach (VehiclePart VP in VehicleParts)
			{
				tempCondition+=VP.VehiclePartCondition*(VP.VehiclePartProcentValue/100);
			}
			
			vehicleCondition = tempCondition;
		}else{
			vehicleCondition = 0;	
		}

	
		return vehicleCondition;
	}
}

/// <summary>
/// VehicleCondition mapped into 0..1, so 70 gives 0.7 and anything above 100 gives 1.
/// </summary>
public float VehicleConditionNormalized{
	get {
		return Mathf.Clamp(VehicleCondition/100,0,1);	
	}
}

	public delegate void VehicleActionHandler(Vehicle VehicleValue);
	public delegate void VehicleEventHandler();
	public event VehicleEventHandler OnSellVehicleButtonClicked;
	public event VehicleEventHandler OnVehicleSellStartButtonClicked;
	public event VehicleActionHandler OnVehicleStatusChange;
	
	/// <summary>
	/// The setter raises OnVehicleStatusChange on every assignment, even when the value is
	/// unchanged, so code that runs each tick compares first.
	/// </summary>
	public vehicleStatus VehicleStatus
	{
		get {
			return vStatus;
		}
		set {
			vStatus = value;
			
			if (OnVehicleStatusChange != null) 
            {
                OnVehicleStatusChange(this);
            }
	
		}
	}
	
	/// <summary>
	/// Stops a running sale: unhooks the countdown, stores the current time as the deadline and
	/// returns to READY; in any other status it does nothing.
	/// </summary>
	public void CancelVehicleSell(){
		if(VehicleStatus == vehicleStatus.SELLING){
			CustomClassUpdate.OnUpdate -= VehicleSellUpdate;
			Countdown_VehicleSell = UnbiasedTime.Instance.Now().AddSeconds(0);
			GameSettings.WriteTimestamp(getVehiclePrefsName(), Countdown_VehicleSell);
			VehicleStatus = vehicleStatus.READY;
		}
	}
	
	/// <summary>
	/// Repairs every part at once for energy; nothing happens when no part is below 100 (cost 0) or
	/// when RemoveUserEnergy returns false. A repair achievement is counted for each part,
	/// including parts already at 100.
	/// </summary>
	public void CompleteRepair(){
		if(getCompleteRepairEnergyValue()>0){
			if(User.currentUser.RemoveUserEnergy(getCompleteRepairEnergyValue())){
				foreach(VehiclePart VP in VehicleParts){
					VP.VehiclePartStatus= VehiclePart.vehiclePartStatus.ATTACHED;
					VP.VehiclePartCondition = 100;
					Achievements.Instance.VehiclePart_Repaired();
				}
				User.currentUser.AddUserPoints(GameSettings.Points_Vehicle_CompleteRepairing);
				VehicleStatus = vehicleStatus.READY;
			}				
		}


	}
		
	/// <summary>
	/// Adds the per-part energy cost for each part below 100 and caps the sum at 50; 4 damaged
	/// parts at a cost of 15 give 60, clamped to 50.
	/// </summary>
	public int getCompleteRepairEnergyValue(){
		int VehicleCompleteRepareCost = 0;
		
		foreach(VehiclePart VP in VehicleParts){
			if(VP.VehiclePartCondition<100){
				VehicleCompleteRepareCost+=GameSettings.VehicleCompleteRepairCost_Energy;
				
			}
		}
		
		return Mathf.Clamp( VehicleCompleteRepareCost,0,50);
	}
	
	/// <summary>
	/// Sells at once for energy, from READY or during a running sale; in SELLING the countdown
	/// handler is also unhooked so it cannot complete the sale a second time. The price comes from
	/// getInstantSellEnergyValue, so it depends on the SellPrice chosen beforehand.
	/// </summary>
	public void InstantSellVehicle(){
		if(VehicleStatus == vehicleStatus.READY){
			if(User.currentUser.RemoveUserEnergy(getInstantSellEnergyValue())){
				GameSettings.DeleteTimestamp(getVehiclePrefsName());
				User.currentUser.AddUserPoints(GameSettings.Points_Vehicle_InstantSell);
				User.currentUser.increaseVehicleSellCount();
				Achievements.Instance.Vehicle_Sell();
				On_SellVehicle(this);	
			}		
		}else if(VehicleStatus == vehicleStatus.SELLING){
			if(User.currentUser.RemoveUserEnergy(getInstantSellEnergyValue())){
				CustomClassUpdate.OnUpdate -= VehicleSellUpdate;
				GameSettings.DeleteTimestamp(getVehiclePrefsName());
				User.currentUser.AddUserPoints(GameSettings.Points_Vehicle_InstantSell);
				User.currentUser.increaseVehicleSellCount();
				Achievements.Instance.Vehicle_Sell();
				On_SellVehicle(this);	
			}			
		}
	}
	
	

	/// <summary>
	/// Resumes a sale already in SELLING by writing the stored deadline back and hooking the
	/// countdown; each call adds the handler once more.
	/// </summary>
	public void checkIfSellingStarted(){
		if(VehicleStatus == vehicleStatus.SELLING){
			GameSettings.WriteTimestamp(getVehiclePrefsName(), Countdown_VehicleSell);
			CustomClassUpdate.OnUpdate += VehicleSellUpdate;	
		}
	}
	
	/// <summary>
	/// The deadline is now plus CalculateSellTimeSpan, so SellPrice must already be set. The
	/// handler is hooked before the status becomes SELLING, the only status in which
	/// VehicleSellUpdate acts.
	/// </summary>
	public void StartSellVehicle(){
		if(VehicleStatus == vehicleStatus.READY){
			DateTime StartTime =UnbiasedTime.Instance.Now();

			Countdown_VehicleSell = StartTime.AddSeconds(CalculateSellTimeSpan().TotalSeconds);
			GameSettings.WriteTimestamp(getVehiclePrefsName(), Countdown_VehicleSell);

			CustomClassUpdate.OnUpdate += VehicleSellUpdate;

			VehicleStatus = vehicleStatus.SELLING;

			if (OnVehicleSellStartButtonClicked != null)
			{
				OnVehicleSellStartButtonClicked();
			}
		}
	}
	/// <summary>
	/// Runs once per CustomClassUpdate tick. While time remains it raises OnVehicleStatusChange for
	/// the display. Once the deadline passes it first unhooks itself, then clears the stored
	/// timestamp, awards points, counts the sale and passes the vehicle to On_SellVehicle.
	/// </summary>
	void VehicleSellUpdate(){
		if(VehicleStatus == vehicleStatus.SELLING){
			// Remaining time is recomputed from the clock each tick, so the sale ends at the
			// deadline however often the handler runs.
			VehicleSelling = Countdown_VehicleSell-UnbiasedTime.Instance.Now();
			
			if(VehicleSelling.TotalSeconds>0){
				Countdown_VehicleSell.AddSeconds(-1);
				if (OnVehicleStatusChange != null) {
		           	OnVehicleStatusChange(this);
		        }
			}else{	
				CustomClassUpdate.OnUpdate -= VehicleSellUpdate;
				GameSettings.DeleteTimestamp(getVehiclePrefsName());
					
				User.currentUser.AddUserPoints(GameSettings.Points_Vehicle_Sell);
				User.currentUser.increaseVehicleSellCount();
				Achievements.Instance.Vehicle_Sell();
				On_SellVehicle(this);			
			}
		}		
	}
	
	/// <summary>
	/// Maps a slider value linearly onto SellPrice_Min..SellPrice_Max and stores the result in
	/// SellPrice; with min 1000, max 2000 and 0.5 it gives 1500. The value is not clamped, so the
	/// caller keeps it within 0..1.
	/// </summary>
	public int CalculateSellPrice(float SellScrollBar){
		int pDifference = SellPrice_Max-SellPrice_Min;
		SellPrice= Convert.ToInt32(SellPrice_Min + (pDifference) * SellScrollBar);
		return SellPrice;	
	}
	/// <summary>
	/// Sell time grows with both the price's position in its range and the vehicle's damage. With
	/// SellPrice at 25% of the range and condition 80, the factor is 0.25+0.2=0.45; with
	/// SellTime_Max 600 that is 270 seconds, kept between SellTime_Min and ten times SellTime_Max.
	/// </summary>
	public TimeSpan CalculateSellTimeSpan(){
		float sPricePercent = ((float)SellPrice-SellPrice_Min)/((float)SellPrice_Max-SellPrice_Min);
	
		float conditionPercent = 1-(VehicleCondition/100); 
		float newSellTime = (sPricePercent+conditionPercent);
		float sellTimeInSeconds =Mathf.Clamp(SellTime_Max*newSellTime, SellTime_Min, SellTime_Max*10);
		return TimeSpan.FromSeconds(sellTimeInSeconds);
	}
	
	public string getFormattedCalculateSellTimer(){
		return GameSettings.FormattedTimer(CalculateSellTimeSpan());
	}
	/// <summary>
	/// The energy cost scales with sale time: minutes divided by VehicleInstantSellCost_Minutes,
	/// times VehicleInstantSellCost_Energy, clamped to 2..100 and truncated. For example, 30
	/// minutes at 5 energy per 10 minutes gives 15.
	/// </summary>
	public int getInstantSellEnergyValue(){
		TimeSpan SellTimeSpan = CalculateSellTimeSpan();
		return (int)Mathf.Clamp((float)(SellTimeSpan.TotalMinutes/GameSettings.VehicleInstantSellCost_Minutes*GameSettings.VehicleInstantSellCost_Energy),2,100);
	}

	
	// Vehicle Dingen
	

	public void CreateVehicleParts(List<VehiclePart> VParts){
		// Builds fresh parts from templates: each copies the template's share and type, gets a
		// level-based condition and a worth, and receives detach, repair and attach time factors
		// raised by a random 0.01..0.25.
		int AddVehiclePartWorth = 0;
		float totalCondition = 0;			
		foreach(VehiclePart VPart in VParts){
			
			VehiclePart VP = new VehiclePart();
			
			VP.relevantToVehicleType=VehicleType;
			VP.setAttachedToVehicle(this);
			
			VP.VehiclePartProcentValue = VPart.VehiclePartProcentValue;
			VP.VehiclePartType = VPart.VehiclePartType;
			
			// BuyPrice here still holds its value from before this call; it is replaced only after
			// the loop.
			VP.calculateStatusAndWorthForUserLevel(User.currentUser.UserLevel, BuyPrice);
			
			
			VP.VehiclePartDetachTime = VPart.VehiclePartDetachTime + UnityEngine.Random.Range(0.01f,0.25f);
			VP.VehiclePartRepairTime = VPart.VehiclePartRepairTime + UnityEngine.Random.Range(0.01f,0.25f);
			VP.VehiclePartAttachTime = VPart.VehiclePartAttachTime + UnityEngine.Random.Range(0.01f,0.25f);
			
			AddVehiclePartWorth+=VP.VehiclePartWorth;
			totalCondition += VP.VehiclePartCondition;
			VehicleParts.Add(VP);
			
		}
		
		// The buy price is the summed part worth times a random 0.9..1.1, the minimum sell price
		// is that sum, and the optimal price is 20% above it; a worth of 1000 gives a buy price of
		// 900..1100, a minimum of 1000 and an optimum of 1200.
		float RandomWorth = UnityEngine.Random.Range(0.9f,1.1f);
		
		BuyPrice = (int)(AddVehiclePartWorth*RandomWorth); // 1,1
		
		SellPrice_Min = (int)(AddVehiclePartWorth*1.0f); // 1,0
		SellPrice_Opt = (int)(AddVehiclePartWorth*1.2f);
		
		// The top of the sell range is taken from VehicleMaxPrice, not from the part worth.
		SellPrice_Max = VehicleMaxPrice;	
	}
	
	/// <summary>
	/// Plain sum of VehiclePartWorth over the current parts; 0 with none.
	/// </summary>
	public float getTotalPartWorth(){
		float Worth = 0;
		foreach(VehiclePart VP in VehicleParts){
			Worth+=VP.VehiclePartWorth;
		}
		return Worth;
	}
	
	/// <summary>
	/// Unweighted mean of part conditions, unlike VehicleCondition: parts at 80 and 60 give 70, or
	/// 0.7 when normalized. The unnormalized value is rounded to a whole number.
	/// </summary>
	public float getTotalCondition(bool Normalized){
		float con = 0;
		foreach(VehiclePart VP in VehicleParts){
			con+=VP.VehiclePartCondition;
		}
		// With no parts the condition is 0.
		float Condition = VehicleParts.Count > 0 ? con/VehicleParts.Count : 0;
		
		if(Normalized)
			return Mathf.Clamp(Condition/100,0,1);
		else
			return Mathf.Round(Condition);
	}
	

	
	/// <summary>
	/// Only a part that is in this vehicle's list and already DETACHED is taken out; it loses its
	/// back-reference, and the vehicle returns to READY, raising OnVehicleStatusChange.
	/// </summary>
	public void RemoveVehiclePart(VehiclePart VP){
		if(VehicleParts.Contains(VP)){
			if(VP.VehiclePartStatus== VehiclePart.vehiclePartStatus.DETACHED){
				VehicleParts.Remove(VP);
				VP.setAttachedToVehicle(null);
				VehicleStatus = vehicleStatus.READY;
			}
		}
	}
	
	
	/// <summary>
	/// The part's own detach span scaled by this vehicle's detach multiplier through ticks; 60
	/// seconds with a multiplier of 1.5 gives 90 seconds.
	/// </summary>
	public TimeSpan getVehiclePartDetachTimer(VehiclePart VP){		
		TimeSpan VPartTime = VP.CalculateDetachTimeSpan();
		
		return TimeSpan.FromTicks((long)(VPartTime.Ticks*VehiclePartMultiplicator_Detach));
	}
	
	public string getFormattedVehiclePartDetachTimer(VehiclePart VP){
		return GameSettings.FormattedTimer(getVehiclePartDetachTimer(VP));
			
	}

	/// <summary>
	/// Same scaling as the detach timer, using the repair span and multiplier.
	/// </summary>
	public TimeSpan getVehiclePartRepairTimer(VehiclePart VP){
		TimeSpan VPartTime = VP.CalculateRepairTimeSpan();
		
		return TimeSpan.FromTicks((long)(VPartTime.Ticks*VehiclePartMultiplicator_Repair));
	}
	public string getFormattedVehiclePartRepairTimer(VehiclePart VP){
		return GameSettings.FormattedTimer(getVehiclePartRepairTimer(VP));
			
	}

	/// <summary>
	/// Same scaling, using the attach span and multiplier.
	/// </summary>
	public TimeSpan getVehiclePartAttachingTimer(VehiclePart VP){
		TimeSpan VPartTime = VP.CalculateAttachTimeSpan();
		return TimeSpan.FromTicks((long)(VPartTime.Ticks*VehiclePartMultiplicator_Attach));
		
	}
	public string getFormattedVehiclePartAttachTimer(VehiclePart VP){
		return GameSettings.FormattedTimer(getVehiclePartAttachingTimer(VP));
			
	}

	/// <summary>
	/// Only raises OnSellVehicleButtonClicked; it changes no state.
	/// </summary>
	public void SellVehicleButtonClick(){
		if (OnSellVehicleButtonClicked != null) 
        {
            OnSellVehicleButtonClicked();  
        }
	}
	
	/// <summary>
	/// On pause the sale deadline is written; on resume it is read back, with the current time
	/// passed as the default.
	/// </summary>
	void OnApplicationPause(bool paused){
		if(paused){
			GameSettings.WriteTimestamp(getVehiclePrefsName(), Countdown_VehicleSell);
		}else{
			Countdown_VehicleSell = GameSettings.ReadTimestamp(getVehiclePrefsName(), UnbiasedTime.Instance.Now().AddSeconds(0));
		}	
	}
	
	void OnApplicationQuit(){
		GameSettings.WriteTimestamp(getVehiclePrefsName(),Countdown_VehicleSell);

	}
	

	/// <summary>
	/// Key for this vehicle's stored sale deadline, built from its hash code; every write and
	/// delete of the timestamp in this class uses it.
	/// </summary>
	public string getVehiclePrefsName(){
		return "VehicleSell_"+GetHashCode();
	}
	
}
