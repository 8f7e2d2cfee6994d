/*
 * Holds one tutorial step's texts, energy reward and highlight targets, stores completion in
 * PlayerPrefs under the step's name, and announces start, completion and reward through static
 * events. Marking a target adds or re-enables a blink on it, and completion switches those blinks
 * off and empties the list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class TutorialStep{
	public string TutorialStepName;
	public string TutorialStepTitle;
	public string TutorialStepDescription;
	public int RewardEnergy;
	public string[] ObjectNamesToHighlight;
	public bool TutorialStepStarted;
	public bool TutorialStepCompleted;
	public bool TutorialRewardEarned;

	public List<GameObject> HighlightedObjects = new List<GameObject>();

	public static event TutorialStepAction OnTutorialStepStarted;
	public static event TutorialStepAction OnTutorialStepCompleted;
	public static event TutorialStepAction OnTutorialStepRewardCollected;

	#region delegates
	public delegate void TutorialStepAction(TutorialStep TStep);
	#endregion

	public virtual void On_TutorialStepStarted(TutorialStep TStep)
	{
		if(OnTutorialStepStarted!=null)
		{
			OnTutorialStepStarted(TStep);
		}
	}

	public virtual void On_TutorialStepCompleted(TutorialStep TStep)
	{
		if(OnTutorialStepCompleted!=null)
		{
			OnTutorialStepCompleted(TStep);
		}
	}

	public virtual void On_TutorialStepRewardCollected(TutorialStep TStep)
	{
		if(OnTutorialStepRewardCollected!=null)
		{
			OnTutorialStepRewardCollected(TStep);
		}
	}

	public void StartTutorialStep()
	{
		// Only the first call raises the started event; nothing here resets the flag.
		if(!TutorialStepStarted)
		{
			TutorialStepStarted = true;
			On_TutorialStepStarted(this);
		}
	}

	public bool checkPlayerPrefsStatus()
	{
		if(PlayerPrefs.GetInt(TutorialStepName,0)==1)
			return true;
		
		return false;
	}

	public void StepCompleted()
	{
		// Rereads the stored flag, so a step finished in an earlier session is not completed,
		// announced or reported again.
		TutorialStepCompleted = checkPlayerPrefsStatus();

		if(!TutorialStepCompleted)
		{
			TutorialStepCompleted = true;
			PlayerPrefs.SetInt(TutorialStepName,1);
			ResetHighlights();
			On_TutorialStepCompleted(this);
			
			SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Tutorial","StepCompleted",TutorialStepName);
		}
	}

	public void giveReward()
	{
		// The flag stops a second payout from this object; it is not written to PlayerPrefs here.
		if(!TutorialRewardEarned)
		{
			User.currentUser.AddUserEnergy(RewardEnergy);
			TutorialRewardEarned = true;
			On_TutorialStepRewardCollected(this);
		}
	}

	void ResetHighlights()
	{
		foreach (GameObject go in HighlightedObjects) {
			// Skips entries whose objects were destroyed after being marked.
			if(go){
				if(go.GetComponent<XTweenBlink>())
					go.GetComponent<XTweenBlink>().enabled = false;
				
				// The Image is switched back on once its blink is disabled.
				if(go.GetComponent<UnityEngine.UI.Image>())
					go.GetComponent<UnityEngine.UI.Image>().enabled = true;
			}
		}
		HighlightedObjects.Clear();
	}

	public void MarkTutorialSteps(GameObject GO)
	{
		HighlightedObjects.Add(GO);

		XTweenBlink BL;

		if(GO.GetComponent<XTweenBlink>()){
			BL = GO.GetComponent<XTweenBlink>();
		}else{
			BL = GO.AddComponent<XTweenBlink>();
		}
		
		// A blink that an earlier step's reset disabled blinks again for this step.
		BL.enabled = true;
		BL.from = 1f;
		BL.to = 0.1f;
		BL.deactivateWhenDone = false;
		BL.includeChildren = false;
	}

}
