/*
 * Drives the tutorial panel. It lists unfinished steps as banners, highlights the interface
 * objects that the active step names, and completes steps when matching game events fire. Awake
 * subscribes handlers to static events of the step, store, vehicle, part, bonus, mini-game and
 * Google Play classes, and OnDestroy removes the same set, so the two lists must be kept matching.
 * Each game event maps to a fixed step name through CompleteTutorialStep.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialController : Panels {

	public GameObject TutorialStepPrefab;
	public GameObject TutorialStepsContainer;
	RectTransform TutorialStepsContainerRT;
	public RectTransform TutorialStepPlaceholder;

	public TutorialStep ActiveTutorialStep;

	public List<TutorialStep> TutorialSteps = new List<TutorialStep>();

	public override void Awake () {
		base.Awake();

		TutorialStep.OnTutorialStepStarted += HandleOnTutorialStepStarted;
		TutorialStep.OnTutorialStepCompleted += HandleOnTutorialStepCompleted;

		GooglePlayConnection.ActionConnectionResultReceived += HandleActionConnectionResultReceived;

		UserBase.OnUserCreateNewStore += FirstStore;
		StoreBase.OnNewVehicleBuy += FirstVehicle;
		VehiclePart.OnVehiclePartRemoved += FirstVehiclePartRemove;
		VehiclePart.OnVehiclePartRepaired += FirstVehiclePartRepair;
		VehicleBase.OnSellVehicle += FirstVehicleSell;
		UIC_TireCard.OnMiniGameCardSelected += OpenTicketCards;
		UIC_DailyBonusDayBox.OnDailyBonusCollected += CollectTickets;

	}

	void OnDestroy () {
		TutorialStep.OnTutorialStepStarted -= HandleOnTutorialStepStarted;
		TutorialStep.OnTutorialStepCompleted -= HandleOnTutorialStepCompleted;

		GooglePlayConnection.ActionConnectionResultReceived -= HandleActionConnectionResultReceived;

		UserBase.OnUserCreateNewStore -= FirstStore;
		StoreBase.OnNewVehicleBuy -= FirstVehicle;
		VehiclePart.OnVehiclePartRemoved -= FirstVehiclePartRemove;
		VehiclePart.OnVehiclePartRepaired -= FirstVehiclePartRepair;
		VehicleBase.OnSellVehicle -= FirstVehicleSell;
		UIC_TireCard.OnMiniGameCardSelected -= OpenTicketCards;
		UIC_DailyBonusDayBox.OnDailyBonusCollected -= CollectTickets;
	}
	
	void HandleActionConnectionResultReceived (GooglePlayConnectionResult result)
	{
		if(result.IsSuccess) ConnectedWithGoogle();
	}

	void HandleOnTutorialStepStarted (TutorialStep TStep)
	{
		ActiveTutorialStep = TStep;

		foreach(string sObject in ActiveTutorialStep.ObjectNamesToHighlight)
		{
			// Every transform under this object's parent is searched, inactive ones included, and
			// every name match is highlighted, so duplicate names all blink.
			List<GameObject> lObject = FindButtonAndMark(sObject);
			foreach(GameObject AO in lObject){
				ActiveTutorialStep.MarkTutorialSteps(AO);
			}
		}

		ClosePanel();
		// An existing connection completes the Google step at once. A connection still in progress
		// is restarted after clearing the default account; otherwise a fresh connect starts, and
		// HandleActionConnectionResultReceived completes the step on success.
		if(TStep.TutorialStepName=="ConnectWithGoogle"){
			if(GooglePlayConnection.State==GPConnectionState.STATE_CONNECTED)
			{
				ConnectedWithGoogle();
			}else if(GooglePlayConnection.State==GPConnectionState.STATE_CONNECTING)
			{
				SA_Singleton<GooglePlusAPI>.Instance.ClearDefaultAccount();
				SA_Singleton<GooglePlayConnection>.Instance.Connect();
			}else{
				SA_Singleton<GooglePlayConnection>.Instance.Connect();
			}
		}
	}

	void HandleOnTutorialStepCompleted (TutorialStep TStep)
	{
		OpenPanel(true);
	}

	List<GameObject> FindButtonAndMark(string ButtonName)
	{
		List<GameObject> LGO = new List<GameObject>();

		Transform[] Childs = this.transform.parent.gameObject.GetComponentsInChildren<Transform>(true);
		foreach(Transform T in Childs)
		{
			if(T.name == ButtonName)
			{
				LGO.Add(T.gameObject);
			}
		}

		return LGO;

	}

	// Use this for initialization
	public override void Start () {
		base.Start();

		TutorialStepsContainerRT = TutorialStepsContainer.GetComponent<RectTransform>();

		// Reserves one placeholder height per step, finished steps included, but never shrinks
		// below the container's current height. Example: 8 steps of 100 in a 1000-high container
		// stay at 1000, while 12 steps grow it to 1200.
		float DesiredHeight = Mathf.Clamp(TutorialStepPlaceholder.rect.height * TutorialSteps.Count, TutorialStepsContainerRT.rect.height, float.PositiveInfinity);
		TutorialStepsContainerRT.sizeDelta = new Vector2 (0,DesiredHeight);

		int newTutorialSteps=0;
		foreach(TutorialStep TS in TutorialSteps)
		{
			// Steps whose PlayerPrefs flag is set get no banner.
			if(!TS.checkPlayerPrefsStatus())
			{
				GameObject TutorialStepBanner = Instantiate(TutorialStepPrefab);
				TutorialStepBanner.transform.SetParent(TutorialStepsContainer.transform);
				
				RectTransform TutorialStepBannerRT = TutorialStepBanner.GetComponent<RectTransform>();
				TutorialStepBanner.GetComponent<UIC_TutorialStepBanner>().UpdateTutorialData(TS);
				// Zero offsets stretch the banner to its anchors, and the unit scale resets any
				// scale picked up while reparenting.
				TutorialStepBannerRT.offsetMin = new Vector2(0,0);
				TutorialStepBannerRT.offsetMax = new Vector2(0,0);
				TutorialStepBannerRT.localScale = new Vector3(1,1,1);
				newTutorialSteps++;
			}
		}
		if(newTutorialSteps>0)
			Invoke("FirstStart",0.1f);
	}

	void FirstStart()
	{
		OpenPanel(true);
		if(GooglePlayConnection.State==GPConnectionState.STATE_CONNECTED)
		{
			ConnectedWithGoogle();
		}
	}

	void FirstStore () {
		CompleteTutorialStep("FirstStore");
	}
	
	void FirstVehicle (Vehicle V) {
		CompleteTutorialStep("FirstVehicle");
		
	}
	
	void FirstVehiclePartRemove (VehiclePart VP) {
		CompleteTutorialStep("FirstVehiclePartRemove");
		
	}
	
	void FirstVehiclePartRepair (VehiclePart VP) {
		CompleteTutorialStep("FirstVehiclePartRepair");
	}
	
	void FirstVehicleSell (Vehicle V) {
		CompleteTutorialStep("FirstVehicleSell");
	}

	void ConnectedWithGoogle()
	{
		CompleteTutorialStep("ConnectWithGoogle");
	}

	void CollectTickets()
	{
		CompleteTutorialStep("CollectTickets");
	}

	void OpenTicketCards(int IntValue, GameObject GO)
	{
		CompleteTutorialStep("OpenTicketCards");
	}

	void CompleteTutorialStep(string TStepName)
	{
		// Takes the first step with exactly this name; if none exists, nothing happens.
		TutorialStep FoundStep= TutorialSteps.Find(delegate (TutorialStep TS){
			return TS.TutorialStepName==TStepName;
		});

		if(FoundStep!=null)
			FoundStep.StepCompleted();
	}

}
