/*
 * Displays one tutorial step and moves its button through two phases. UpdateTutorialData binds the
 * step, fills the title, description and energy reward, and wires the button as Start. Every
 * banner hears the static step-completed and reward-collected events and acts only when the
 * event's step is its own. Completion moves the banner first among its siblings and rewires the
 * button as Collect. Reward collection fades the banner out over one second and destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIC_TutorialStepBanner : MonoBehaviour {

	private TutorialStep ActiveTutorialStep;
	
	public Text txt_TutorialTitle;
	public Text txt_TutorialDescription;
	public Text txt_TutorialRewardValue;
	public Sprite spr_TutorialActionStartImage;
	public Sprite spr_TutorialActionCollectImage;
	public Button btn_TutorialActionButton;
	public Text txt_TutorialActionButton;
	
	/// <summary>
	/// These static events are unsubscribed in OnDestroy, so a destroyed banner's handlers go with
	/// it.
	/// </summary>
	private void Awake() {
		TutorialStep.OnTutorialStepCompleted += HandleOnTutorialStepCompleted;
		TutorialStep.OnTutorialStepRewardCollected += HandleOnTutorialStepRewardCollected;
	}
	
	private void OnDestroy() {
		TutorialStep.OnTutorialStepCompleted -= HandleOnTutorialStepCompleted;
		TutorialStep.OnTutorialStepRewardCollected -= HandleOnTutorialStepRewardCollected;
	}
	
	private void HandleOnTutorialStepRewardCollected(TutorialStep TStep) {
		
		if(ActiveTutorialStep == TStep) {
			
			XTweenAlpha XTA = gameObject.AddComponent<XTweenAlpha>();
			XTA.from = 1.0f;
			XTA.to = 0.0f;
			XTA.duration = 1.0f;
			
			// The 1.25 s delay outlasts the 1 s fade added above, so the banner finishes fading
			// before it is removed.
			Destroy(gameObject, 1.25f);
			
		}
		
	}
	
	public void UpdateTutorialData(TutorialStep TStep) {
		
		ActiveTutorialStep = TStep;
		txt_TutorialTitle.text = ActiveTutorialStep.TutorialStepTitle;
		txt_TutorialDescription.text = ActiveTutorialStep.TutorialStepDescription;
		txt_TutorialRewardValue.text = ActiveTutorialStep.RewardEnergy.ToString();
		txt_TutorialActionButton.text = "Start";
		btn_TutorialActionButton.GetComponent<Image>().sprite = spr_TutorialActionStartImage;
		// Clearing listeners keeps a reused banner from starting both its old step and its new one
		// on a single click.
		btn_TutorialActionButton.onClick.RemoveAllListeners();
		btn_TutorialActionButton.onClick.AddListener(delegate {
			
			ActiveTutorialStep.StartTutorialStep();
			
		});
		
	}
	
	private void HandleOnTutorialStepCompleted(TutorialStep TStep) {
		
		if(ActiveTutorialStep == TStep) {
			
			gameObject.GetComponent<RectTransform>().SetAsFirstSibling();
			txt_TutorialActionButton.text = "Collect";
			btn_TutorialActionButton.GetComponent<Image>().sprite = spr_TutorialActionCollectImage;
			btn_TutorialActionButton.onClick.RemoveAllListeners();
			btn_TutorialActionButton.onClick.AddListener(delegate {
				
				ActiveTutorialStep.giveReward();
				
			});
			
		}
		
	}
	
}
