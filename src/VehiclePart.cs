/*
 * Models one part of a vehicle: its condition, its worth, and a status that moves from ATTACHED
 * through DETACHING to DETACHED, and from there through REPAIRING back to ATTACHED at full
 * condition. Starting a timer sets a deadline of UnbiasedTime plus the owning vehicle's scaled
 * timer. It stores that deadline with GameSettings under the key from getVehiclePartPrefsName and
 * hooks VehiclePartUpdate onto CustomClassUpdate.OnUpdate. That handler drives the vehicle's
 * status and awards points when the deadline passes. attachedToVehicle must be set before a timer
 * or an instant repair starts, because those paths call into it. Condition changes go out through
 * an instance event; selection, removal and repair go through static events shared by every part.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;


[System.Serializable]
[XmlRoot(ElementName="VehiclePart",Namespace="http://VehiclePart.JaldeRex.Com")]
public class VehiclePart
{	
	public enum vehiclePartStatus {ATTACHED=0,ATTACHING,REPAIRING,DETACHED,DETACHING,STORAGE};
	public enum vehiclePartTypes {Engine=0, Body, Electronics, Seats, Breaks, Radiator, WheelsRims, Exhaust, FuelTank, Battery};
	
	public VehiclePart.vehiclePartTypes VehiclePartType;
	public vehiclePartStatus VehiclePartStatus;
	/// <summary>
	/// Copied from the owning vehicle's VehicleType when the vehicle builds its parts.
	/// </summary>
	public Vehicle.vehicleTypes relevantToVehicleType;
	/// <summary>
	/// Back-reference to the owning vehicle; it is left out of XML, so after loading it is null
	/// until setAttachedToVehicle is called.
	/// </summary>
	[NonSerialized][XmlIgnore]public Vehicle attachedToVehicle;
	
	
	/// <summary>
	/// Condition on a 0..100 scale; new parts get whole-number values in that range, and repairs
	/// set it to 100.
	/// </summary>
	private float vehiclePartCondition;
	/// <summary>
	/// Set once in calculateStatusAndWorthForUserLevel; the vehicle sums it into its buy and sell
	/// prices.
	/// </summary>
	public int VehiclePartWorth;
	
	private DateTime Countdown_VehiclePartDetaching;
	private DateTime Countdown_VehiclePartAttaching;
	private DateTime Countdown_VehiclePartRepairing;
	
	/// <summary>
	/// The deadlines are saved in the same format as a vehicle's sale deadline, so a part still
	/// detaching or repairing goes on after loading.
	/// </summary>
	[XmlElement("Countdown_VehiclePartDetachingString")]
	public string Countdown_VehiclePartDetachingString{
		get{
			return Countdown_VehiclePartDetaching.ToString("yyyy-MM-dd HH:mm:ss");
		}set{
			Countdown_VehiclePartDetaching = DateTime.Parse(value);
		}
	}
	[XmlElement("Countdown_VehiclePartRepairingString")]
	public string Countdown_VehiclePartRepairingString{
		get{
			return Countdown_VehiclePartRepairing.ToString("yyyy-MM-dd HH:mm:ss");
		}set{
			Countdown_VehiclePartRepairing = DateTime.Parse(value);
		}
	}
	
	/// <summary>
	/// Remaining times, recomputed from the deadlines on each update for display.
	/// </summary>
	public TimeSpan VehiclePartDetaching;
	public TimeSpan VehiclePartAttaching;
	public TimeSpan VehiclePartRepairing;
	
	/// <summary>
	/// This part's percent share of the vehicle's condition and worth; it also scales the detach
	/// and repair times.
	/// </summary>
	public float VehiclePartProcentValue = 100.0f;
	/// <summary>
	/// Time factors in seconds per condition point, used by the Calculate...TimeSpan methods.
	/// </summary>
	public float VehiclePartDetachTime = 1f;
	public float VehiclePartRepairTime = 1f;
	public float VehiclePartAttachTime = 1f;
	
	public delegate void VehiclePartEventHandler(VehiclePart VP);
	/// <summary>
	/// Raised on each condition assignment, on every timer tick and when a timer completes.
	/// </summary>
	public event VehiclePartEventHandler OnVehiclePartStatusChange;
	
	public delegate void VehiclePartAction(VehiclePart VehiclePartValue);
	
	/// <summary>
	/// Static events, so a listener hears them from every part, not from one.
	/// </summary>
	public static event VehiclePartAction OnVehiclePartSelected;
	public static event VehiclePartAction OnVehiclePartRemoved; 
	public static event VehiclePartAction OnVehiclePartRepaired;
	
	/// <summary>
	/// The setter raises OnVehiclePartStatusChange on every assignment, even with the same value.
	/// </summary>
	public float VehiclePartCondition
	{
		get { return vehiclePartCondition; }
		set { 
			vehiclePartCondition = value;
			if (OnVehiclePartStatusChange != null) 
            {
                OnVehiclePartStatusChange(this);
            }
		}
	}

	/// <summary>
	/// Higher player levels allow lower conditions: level 1 rolls 75..100, level 10 rolls 10..80,
	/// and any other level, including 0 or above 10, rolls 5..70, rounded. Worth is CarPrice/100 ×
	/// share/100 × condition, so a price of 10000, a share of 20 and a condition of 80 give 1600.
	/// </summary>
	public void calculateStatusAndWorthForUserLevel(int uLevel, float CarPrice){
		switch(uLevel){
		
		case 1:	VehiclePartCondition = UnityEngine.Mathf.Round(UnityEngine.Random.Range(75f,100f));		break;
		case 2:	VehiclePartCondition = UnityEngine.Mathf.Round(UnityEngine.Random.Range(70f,95f));		break;
		case 3:	VehiclePartCondition = UnityEngine.Mathf.Round(UnityEngine.Random.Range(65f,95f));		break;
		case 4:	VehiclePartCondition = UnityEngine.Mathf.Round(UnityEngine.Random.Range(60f,95f));		break;
		case 5:	VehiclePartCondition = UnityEngine.Mathf.Round(UnityEngine.Random.Range(55f,95f));		break;
		case 6:	VehiclePartCondition = UnityEngine.Mathf.Round(UnityEngine.Random.Range(50f,95f));		break;
		case 7:	VehiclePartCondition = UnityEngine.Mathf.Round(UnityEngine.Random.Range(45f,95f));		break;
		case 8:	VehiclePartCondition = UnityEngine.Mathf.Round(UnityEngine.Random.Range(35f,95f));		break;
		case 9:	VehiclePartCondition = UnityEngine.Mathf.Round(UnityEngine.Random.Range(25f,90f));		break;
		case 10:VehiclePartCondition = UnityEngine.Mathf.Round(UnityEngine.Random.Range(10f,80f));		break;
		default:VehiclePartCondition = UnityEngine.Mathf.Round(UnityEngine.Random.Range(5f,70f));			break;
			
		}
		
		VehiclePartWorth = (int)((CarPrice/100)*VehiclePartProcentValue/100*VehiclePartCondition);
	}
	
	/// <summary>
	/// Only an ATTACHED part below 100 is repaired, and only when RemoveUserEnergy returns true;
	/// the owning vehicle is then set to READY.
	/// </summary>
	public void InstantRepair(){	
		if(VehiclePartStatus==vehiclePartStatus.ATTACHED){
			if(VehiclePartCondition<100){
				if(User.currentUser.RemoveUserEnergy(GameSettings.VehiclePartInstantRepairCost_Energy)){
					this.VehiclePartCondition=100;
					User.currentUser.AddUserPoints(GameSettings.Points_VehiclePart_InstantRepairing);
					User.currentUser.increaseVehiclePartRepairCount();
					Achievements.Instance.VehiclePart_Repaired();
					attachedToVehicle.VehicleStatus = Vehicle.vehicleStatus.READY;
				}
			}
		}
	}
	
	public void setAttachedToVehicle(Vehicle AVehicle){
		attachedToVehicle = AVehicle;
	}
	
	/// <summary>
	/// Deadline is now plus the vehicle's scaled detach timer. The prefs key holds whichever
	/// deadline was written last, since StartRepairing writes to the same key.
	/// </summary>
	public void StartRemovingFromVehicle() {		
		if(VehiclePartStatus==vehiclePartStatus.ATTACHED){
			VehiclePartStatus = vehiclePartStatus.DETACHING;
			DateTime StartTime =UnbiasedTime.Instance.Now();
			Countdown_VehiclePartDetaching = StartTime.AddSeconds(attachedToVehicle.getVehiclePartDetachTimer(this).TotalSeconds);
			GameSettings.WriteTimestamp(getVehiclePartPrefsName(), Countdown_VehiclePartDetaching);
			CustomClassUpdate.OnUpdate += VehiclePartUpdate;
		}else{
			
			Debug.Log("VehiclePartStatus already Detached: "+VehiclePartStatus+" ");
			
		}
	}
	
	/// <summary>
	/// Repair can start only from DETACHED; the deadline uses the vehicle's scaled repair timer.
	/// </summary>
	public void StartRepairing(){
		
		if(VehiclePartStatus==vehiclePartStatus.DETACHED){
			VehiclePartStatus = vehiclePartStatus.REPAIRING;
			DateTime StartTime =UnbiasedTime.Instance.Now();
			Countdown_VehiclePartRepairing = StartTime.AddSeconds(attachedToVehicle.getVehiclePartRepairTimer(this).TotalSeconds);
			GameSettings.WriteTimestamp(getVehiclePartPrefsName(), Countdown_VehiclePartRepairing);
			CustomClassUpdate.OnUpdate += VehiclePartUpdate;
		}else{
			Debug.Log("VehiclePartStatus already Detached: "+VehiclePartStatus+" ");
			
		}	
	}
	
	/// <summary>
	/// Resumes a part that is already DETACHING or REPAIRING, for example after loading.
	/// </summary>
	public void checkIfTimerStarted(){
		if(VehiclePartStatus==vehiclePartStatus.DETACHING || VehiclePartStatus==vehiclePartStatus.REPAIRING)
			CustomClassUpdate.OnUpdate += VehiclePartUpdate;
	}
	
	/// <summary>
	/// Runs every tick while hooked. While time remains it raises the change event and sets the
	/// vehicle's status only when it differs, because that setter raises the vehicle's event on
	/// each assignment.
	/// </summary>
	void VehiclePartUpdate(){
		if(VehiclePartStatus==vehiclePartStatus.DETACHING){
			
			VehiclePartDetaching = Countdown_VehiclePartDetaching-UnbiasedTime.Instance.Now();
			
			if(VehiclePartDetaching.TotalSeconds>0){
				Countdown_VehiclePartDetaching.AddSeconds(-1);
					if (OnVehiclePartStatusChange != null) {
		           		OnVehiclePartStatusChange(this);
		        	}
				if(attachedToVehicle.VehicleStatus!= Vehicle.vehicleStatus.REMOVINGPARTS)
					attachedToVehicle.VehicleStatus = Vehicle.vehicleStatus.REMOVINGPARTS;					
			}else{								
				// The status changes before the events are raised, so listeners already see
				// DETACHED; the handler then unhooks itself and awards the detach points.
				VehiclePartStatus=vehiclePartStatus.DETACHED;
				attachedToVehicle.VehicleStatus = Vehicle.vehicleStatus.READY;
				
				
				if (OnVehiclePartStatusChange != null) {
		           OnVehiclePartStatusChange(this);
		        }
				
				On_VehiclePartRemoved(this);
					
				CustomClassUpdate.OnUpdate -= VehiclePartUpdate;
				
				User.currentUser.AddUserPoints(GameSettings.Points_VehiclePart_Detaching);
				User.currentUser.increaseVehiclePartRemoveCount();
				Achievements.Instance.VehiclePart_Removed();
			}
			
		
		
			
		}else if(VehiclePartStatus==vehiclePartStatus.REPAIRING){
			
			VehiclePartRepairing = Countdown_VehiclePartRepairing-UnbiasedTime.Instance.Now();
			
			if(VehiclePartRepairing.TotalSeconds > 0){
				Countdown_VehiclePartRepairing.AddSeconds(-1);
					if (OnVehiclePartStatusChange != null) {
		           		OnVehiclePartStatusChange(this);
		        	}
				if(attachedToVehicle.VehicleStatus!= Vehicle.vehicleStatus.REPAIRINGPARTS)
					attachedToVehicle.VehicleStatus = Vehicle.vehicleStatus.REPAIRINGPARTS;					
			}else{								
				// Finishing a repair restores full condition and returns the part to ATTACHED, the
				// status that InstantRepair and StartRemovingFromVehicle accept.
				VehiclePartCondition=100;
				VehiclePartStatus=vehiclePartStatus.ATTACHED;
				attachedToVehicle.VehicleStatus = Vehicle.vehicleStatus.READY;
				
				On_VehiclePartRepaired(this);
				
				if (OnVehiclePartStatusChange != null) {
		           OnVehiclePartStatusChange(this);
		        }
				
					
				CustomClassUpdate.OnUpdate -= VehiclePartUpdate;
				User.currentUser.AddUserPoints(GameSettings.Points_VehiclePart_Repairing);
				User.currentUser.increaseVehiclePartRepairCount();
				Achievements.Instance.VehiclePart_Repaired();
			}
			
		}
		
	}
	/// <summary>
	/// Only the detach deadline is saved on pause and read back on resume, with the current time
	/// passed as the default.
	/// </summary>
	void OnApplicationPause(bool paused){
		if(paused){
			GameSettings.WriteTimestamp(getVehiclePartPrefsName(), Countdown_VehiclePartDetaching);
		}else{
			Countdown_VehiclePartDetaching = GameSettings.ReadTimestamp(getVehiclePartPrefsName(), UnbiasedTime.Instance.Now().AddSeconds(0));
		}	
	}
	
	void OnApplicationQuit(){
			GameSettings.WriteTimestamp(getVehiclePartPrefsName(),Countdown_VehiclePartDetaching);
	}
	/// <summary>
	/// Condition mapped into 0..1, so 80 gives 0.8.
	/// </summary>
	public float getVehiclePartConditionNormalized(){
		return Mathf.Clamp(VehiclePartCondition/100,0,1);
	}
	
	/// <summary>
	/// Detach time grows with damage and share: (100 − condition) × DetachTime × share/100 seconds,
	/// clamped to 3..300. Condition 60, factor 1.1 and share 20 give 8.8 seconds, and a part at 100
	/// still takes 3.
	/// </summary>
	public System.TimeSpan CalculateDetachTimeSpan(){
		float DetachSpan = ((100-VehiclePartCondition)* VehiclePartDetachTime*(VehiclePartProcentValue/100));
		return TimeSpan.FromSeconds(Mathf.Clamp(DetachSpan,3,300));
	}
	/// <summary>
	/// Attach time grows with condition instead: condition 90 with factor 1.1 gives 99 seconds,
	/// clamped to 3..300.
	/// </summary>
	public System.TimeSpan CalculateAttachTimeSpan(){
		return TimeSpan.FromSeconds(Mathf.Clamp(VehiclePartCondition* VehiclePartAttachTime,3, 300));
	}
	/// <summary>
	/// Same shape as the detach time, with the repair factor: condition 50, factor 2 and share 50
	/// give 50 seconds.
	/// </summary>
	public System.TimeSpan CalculateRepairTimeSpan(){
		float RepairSpan=( (100-VehiclePartCondition) *VehiclePartRepairTime);
		return TimeSpan.FromSeconds(Mathf.Clamp(RepairSpan*(VehiclePartProcentValue/100),3, 300));
	}


	/// <summary>
	/// Raises the static selection event with this part; On_VehiclePartSelected does the same for
	/// any part passed to it.
	/// </summary>
	public void SelectVehiclePart(){
		if (OnVehiclePartSelected != null) 
        {
            OnVehiclePartSelected(this);
        }

	}
		
	/// <summary>
	/// Key for this part's stored deadline, built from its hash code.
	/// </summary>
	public string getVehiclePartPrefsName(){
		return "VehiclePart_"+GetHashCode();
	}
	

	public virtual void On_VehiclePartSelected(VehiclePart VehiclePartValue)
 	{
         // if there is anyone listening to this event
         if (OnVehiclePartSelected != null) 
         {
             OnVehiclePartSelected(VehiclePartValue);  
         }
     }
	public virtual void On_VehiclePartRemoved(VehiclePart VehiclePartValue)
 	{
         // if there is anyone listening to this event
         if (OnVehiclePartRemoved != null) 
         {
             OnVehiclePartRemoved(VehiclePartValue);  
         }
     }
	public virtual void On_VehiclePartRepaired(VehiclePart VehiclePartValue)
 	{
         // if there is anyone listening to this event
         if (OnVehiclePartRepaired != null) 
         {
             OnVehiclePartRepaired(VehiclePartValue);  
         }
     }
	
}
