using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Purchasing;
using Stores;
using TMPro;

[AddComponentMenu("Gaspump_Frontend/Panels/MainGame/P_StoreList")]
public class P_StoreList : MonoBehaviour
{
    public Transform StoreListContainer;
    public RectTransform StoreListContainerRT;
    public GameObject StoreBannerPrefab;
    public RectTransform StoreBannerPlaceholder;

    private float BannerOffset_Top = 0.02f, BannerOffset_Left = 0.01f;        //Offset
    private float BannerHeight = 0.30666f, BannerWidth = 0.48f;
    // Use this for initialization
    void Awake()
    {
        UserBase.OnUserStoresUpdated += UpdateStoreContainer;
        StoreListContainerRT = StoreListContainer.GetComponent<RectTransform>();
    }

    void OnDestroy()
    {
        UserBase.OnUserStoresUpdated -= UpdateStoreContainer;
    }

    void GameStarted(Store SData)
    {
        UpdateStoreContainer();
    }
    void Start()
    {
        // Banner size is taken from the placeholder so the layout follows whatever size the
        // placeholder has in the scene.
        BannerWidth = StoreBannerPlaceholder.rect.width;         //Width of first banner
        BannerHeight = StoreBannerPlaceholder.rect.height;       //Hight of first banner
    }

    void UpdateStoreContainer()
    {
        // Read again on each rebuild because the placeholder rect can change after Start.
        BannerWidth = StoreBannerPlaceholder.rect.width;         //Width of first banner
        BannerHeight = StoreBannerPlaceholder.rect.height;       //Hight of first banner

        // With no stores nothing is rebuilt, so existing banners stay.
        if (User.currentUser.UserStores.Count > 0)
        {
            float BannerPosX = BannerOffset_Left * StoreListContainerRT.rect.width;
            float BannerPosY = BannerOffset_Top * StoreListContainerRT.rect.height;

            float BannerOffset = BannerOffset_Top * StoreListContainerRT.rect.height;                                           //Offset between the banners
            // Rows needed for two columns: 5 stores give (5+1)/2 = 3 rows. The integer division
            // already rounds down.
            int NumOfLines = Mathf.FloorToInt((User.currentUser.UserStores.Count + 1) / 2);    //Determines the if odd or even number -> column
            // Example: banner height 200 and offset 20 with 3 rows give a content height of 660.
            float NewContainerHeight = (BannerHeight + BannerOffset) * NumOfLines;              //Calculates the new height of the container

            // The content never shrinks below the visible container height.
            float clampedHeight = Mathf.Clamp(NewContainerHeight, StoreListContainerRT.rect.height, Mathf.Infinity);   //If new container height is smaller than the contrainers
            StoreListContainerRT.sizeDelta = new Vector2(0, clampedHeight);                     //Reset the container size based 

            //First destroy all containers
            foreach (Transform Child in StoreListContainer)
            {
                // The placeholder is kept because its rect defines the banner size for later
                // rebuilds.
                if (Child.gameObject != StoreBannerPlaceholder.gameObject)
                {
                    Destroy(Child.gameObject);
                }
            }

            //Creation of new banners
            int count = 0;
            foreach (Store BD in User.currentUser.UserStores)
            {
                GameObject Go = Instantiate(StoreBannerPrefab);
                Go.name = "StoreBannerPrefab";                                      //Connected to GC.storeuiactions
                Go.transform.SetParent(StoreListContainer);                         //Set Parent to ScrollView

                RectTransform RT = Go.GetComponent<RectTransform>();
                RT.localScale = new Vector3(1, 1, 1);                               //Default scale

                Go.GetComponent<UIC_StoreBanner>().SetStoreData(BD);              //Visuial represenation will be init's

                // Even counts go in the left column, odd counts in the right. The row moves down
                // only after the right banner is placed.
                if (count % 2 == 0)                                                     //If we have an even number then we must attach the banner to the left 
                {
                    RT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, BannerPosY + BannerOffset, BannerHeight);
                    RT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, BannerPosX, BannerWidth);
                }
                else                                                                    //Otherwiese the components are added to the right side
                {
                    RT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, BannerPosY + BannerOffset, BannerHeight);
                    // The right column starts after the left inset and banner width. Three left
                    // insets are used to leave a gap between the columns.
                    RT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, (BannerPosX * 3) + BannerWidth, BannerWidth);
                    // The row advances by banner height only, so the top inset stays the same for
                    // every row.
                    BannerPosY += BannerHeight;                                         //Updating Y offset of the Banner
                }
                count++;
            }
        }
    }
}
