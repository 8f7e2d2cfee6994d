using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Purchasing;
using Stores;
using TMPro;

[AddComponentMenu("Gaspump_Frontend/Panels/Other/P_StoreList_Vehicles")]
public class P_StoreList_Vehicles : MonoBehaviour
{
	private GameController GC;

    public GameObject NewBuyableVehicleTimerPrefab;
    public Transform VehicleListContainer;
	public RectTransform VehicleListContainerRT;
	public GameObject VehicleBannerPrefab;
	public RectTransform VehicleBannerPlaceholder;

	private float BannerOffset_Top = 0.02F, BannerOffset_Left = 0.01F;        //Offset
	private float BannerHeight = 0.30F, BannerWidth = 0.48F;
	// Use this for initialization
	void Awake () 
	{
		VehicleListContainerRT = VehicleListContainer.GetComponent<RectTransform> ();
		// GC stays null when no object with the GameController tag exists.
		if(GameObject.FindGameObjectWithTag("GameController")) GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        StoreBase.OnOpenNewVehicleButtonClick += UpdateNewVehicleContainer;
        StoreBase.OnNewVehicleBuy += UpdataAfterVehicleBuy;
        StoreBase.OnVehicleBuyComplete += OnVehicleBuyComplete;
        UserBase.OnNewBuyableVehiclesCreated += UpdateNewVehicleContainer;
	}

	void OnDestroy()
	{
		StoreBase.OnOpenNewVehicleButtonClick -= UpdateNewVehicleContainer;
		StoreBase.OnNewVehicleBuy -= UpdataAfterVehicleBuy;
		StoreBase.OnVehicleBuyComplete -= OnVehicleBuyComplete;
		UserBase.OnNewBuyableVehiclesCreated -= UpdateNewVehicleContainer;
	}

    /// <summary>
    /// Each of these events rebuilds the whole buyable list.
    /// </summary>
    void OnVehicleBuyComplete()
    {
        UpdateNewVehicleContainer();
    }

    void Start()
    {
        BannerWidth = VehicleBannerPlaceholder.rect.width;         //Width of First banner
        BannerHeight = VehicleBannerPlaceholder.rect.height;       //Hight of First banner
    }

    void UpdataAfterVehicleBuy(Vehicle VD)
    {
        UpdateNewVehicleContainer();
    }

    void UpdateNewVehicleContainer()
    {
		// Read again on each rebuild because the placeholder rect can change after Start.
		BannerWidth = VehicleBannerPlaceholder.rect.width;         //Width of First banner
		BannerHeight = VehicleBannerPlaceholder.rect.height;       //Hight of First banner

        if (GC.BuyableVehicles.Count > 0)
        {
			float BannerPosX = BannerOffset_Left * VehicleListContainerRT.rect.width;
			float BannerPosY = BannerOffset_Top * VehicleListContainerRT.rect.height;

			float BannerOffset = BannerOffset_Top * VehicleListContainerRT.rect.height;  			//Offset between the banners
			// Rows needed for two columns: 5 vehicles give (5+1)/2 = 3 rows.
			int NumOfLines = Mathf.FloorToInt ((GC.BuyableVehicles.Count + 1) / 2); 		//Determines the if odd or even number -> column
			float NewContainerHeight = (BannerHeight + BannerOffset) * NumOfLines;          //Calculates the new height of the container

			// The content never shrinks below the visible container height.
			float clampedHeight = Mathf.Clamp (NewContainerHeight, VehicleListContainerRT.rect.height, Mathf.Infinity);   //If new container height is smaller than the contrainers
			VehicleListContainerRT.sizeDelta = new Vector2 (0, clampedHeight);                     //Reset the container size based 

			//First destroy all containers
			foreach (Transform Child in VehicleListContainer) {
				// The placeholder is kept because its rect defines the banner size for later
				// rebuilds.
				if (Child.gameObject != VehicleBannerPlaceholder.gameObject)
                {
                    Destroy(Child.gameObject);
                }
            }

            //Creation of banners
            int count = 0;
            foreach (Vehicle VD in GC.BuyableVehicles)
            {
                GameObject Go = Instantiate(VehicleBannerPrefab);
                Go.name = "VehicleBannerPrefab";                                      //Connected to GC.storeuiactions
                Go.transform.SetParent(VehicleListContainer);                         //Set Parent to ScrollView

                RectTransform RT = Go.GetComponent<RectTransform>();
                RT.localScale = new Vector3(1, 1, 1);                               //Default scale

				Go.GetComponent<UIC_VehicleBanner>().SetVehicleData(VD);              //Visuial represenation will be init's

                // Even counts go left and odd counts go right. Y advances only after the right
                // banner, so each pair shares a row.
                if (count % 2 == 0)                                                     //If we have an even number then we must attach the banner to the left 
                {
					RT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, BannerPosY+BannerOffset, BannerHeight);
					RT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, BannerPosX, BannerWidth);
                }
                else                                                                    //Otherwiese the components are added to the right side
                {
					RT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, BannerPosY+BannerOffset, BannerHeight);
					RT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, (BannerPosX*3)+BannerWidth, BannerWidth); 
					BannerPosY +=BannerHeight;                                         //Updating Y offset of the Banner
                }
                count++;   
            }
        }else
        {
            // An empty list clears the old banners and shows the timer prefab instead.
            foreach (Transform Child in VehicleListContainer)
            {
				if (Child.gameObject != VehicleBannerPlaceholder.gameObject)
                {
                    Destroy(Child.gameObject);
                }
            }

            GameObject Go = Instantiate(NewBuyableVehicleTimerPrefab);
            Go.transform.SetParent(VehicleListContainer);                         //Set Parent to ScrollView

            RectTransform RT = Go.GetComponent<RectTransform>();
            RT.localScale = new Vector3(1, 1, 1); 

            // Zero offsets stretch the timer to fill the container, assuming the prefab uses
            // stretched anchors.
            RT.offsetMin = new Vector2(0, 0);
            RT.offsetMax = new Vector2(0, 0);
        }
    }
}
