/*
 * Lays out a store's vehicles as a two-column grid of banner prefabs inside a UI container, and
 * rebuilds that grid when a store panel opens or a vehicle is sold or bought. Every rebuild goes
 * through UpdateStoreDataListContainer, which resizes the container, destroys the old banners
 * except the placeholder, and creates one banner per vehicle. The sale and purchase handlers
 * redraw ActiveStore, or the current user's selected store when ActiveStore is still null. Banner
 * size in pixels comes from the placeholder's rect, which is read in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_StoreVehicleList : MonoBehaviour
{
    public Transform DataListContainer;
    public RectTransform DataListContainerRT;
    public GameObject VehicleBannerPrefab;
    public RectTransform VehicleBannerPlaceholder;
    private Store ActiveStore;
    /// <summary>
    /// These four start as fractions of the container rect; top and left are scaled by its height
    /// and width on each rebuild, while Start replaces height and width with pixel sizes.
    /// </summary>
    private float BannerOffset_Top = 0.02f;
    private float BannerOffset_Left = 0.01f;
    private float BannerHeight = 0.2f;
    private float BannerWidth = 0.47f;

    private void Awake()
    {
        DataListContainerRT = DataListContainer.GetComponent<RectTransform>();
        // Two handlers are attached to the open-panel event, and both set ActiveStore to the same
        // store, so their order does not change the result.
        StoreBase.OnClickOpenStorePanel += this.UpdateStoreDataListContainer;
        VehicleBase.OnSellVehicle += this.UpdateVehicleList;
        StoreBase.OnVehicleBuyComplete += this.UpdateStore;
        StoreBase.OnClickOpenStorePanel += this.SetupStorePanels;
        StoreBase.OnNewVehicleBuy += this.UpdataAfterVehicleBuy;
    }

    private void OnDestroy()
    {
        StoreBase.OnClickOpenStorePanel -= this.UpdateStoreDataListContainer;
        VehicleBase.OnSellVehicle -= this.UpdateVehicleList;
        StoreBase.OnVehicleBuyComplete -= this.UpdateStore;
        StoreBase.OnClickOpenStorePanel -= this.SetupStorePanels;
        StoreBase.OnNewVehicleBuy -= this.UpdataAfterVehicleBuy;
    }

    void UpdataAfterVehicleBuy(Vehicle VD)
    {
        if (ActiveStore != null)
        {
            UpdateStoreDataListContainer(ActiveStore);
        }
        else
            if (User.currentUser.selectedStore != null)
            {
                UpdateStoreDataListContainer(User.currentUser.selectedStore);
            }
    }

    void SetupStorePanels(Store SData)
    {
       
        ActiveStore = SData;
    }

    void Start()
    {        
        // The placeholder supplies the banner size, and rebuilds never destroy it.
        BannerWidth = VehicleBannerPlaceholder.rect.width;
        BannerHeight = VehicleBannerPlaceholder.rect.height;

    }

    void UpdateVehicleList(Vehicle VData)
    {
        if (ActiveStore != null)
        {
            UpdateStoreDataListContainer(ActiveStore);
        }
        else
            if (User.currentUser.selectedStore != null)
            {
                UpdateStoreDataListContainer(User.currentUser.selectedStore);
            }
    }

    void UpdateStore()
    {

        if (ActiveStore != null)
        {
            UpdateStoreDataListContainer(ActiveStore);
        }
        else
            if (User.currentUser.selectedStore != null)
            {
                UpdateStoreDataListContainer(User.currentUser.selectedStore);
            }
    }

    public void UpdateStoreDataListContainer(Store SData)
    {
        ActiveStore = SData;

        if (SData.StoreVehicles.Count > 0)
        {
            float VehicleStartBannerPosition_Left = DataListContainerRT.rect.width * BannerOffset_Left;
            float VehicleStartBannerPosition_Top = DataListContainerRT.rect.height * BannerOffset_Top;
            float VehicleBannerOffset_Height = DataListContainerRT.rect.height * BannerOffset_Top;
            // Rows round up, since (count + 1) / 2 is floored: 5 vehicles give 3 rows and 4 give
            // 2.
            int NumOfLines = Mathf.FloorToInt((SData.StoreVehicles.Count + 1) / 2f);
            float ContentHeightPixels = (BannerHeight + VehicleBannerOffset_Height) * NumOfLines;
            // Content is never shorter than the container itself, so short lists still fill the
            // view; 3 rows of 100-pixel banners with a 10-pixel gap give 330.
            float finalHeight = Mathf.Clamp(ContentHeightPixels, DataListContainerRT.rect.height, Mathf.Infinity);

            DataListContainerRT.sizeDelta = new Vector2(0f, finalHeight);

            // Removes every child except the placeholder; Destroy takes effect at the end of the
            // frame.
            foreach (Transform VehicleBanner in DataListContainer)
            {
                if (VehicleBanner.gameObject != VehicleBannerPlaceholder.gameObject)
                {
                    Destroy(VehicleBanner.gameObject);
                }
            }
            int NumberOfVehicles = 0;
            foreach (Vehicle VehicleDataItem in SData.StoreVehicles)
            {
                GameObject VehicleShopBanner = GameObject.Instantiate(VehicleBannerPrefab);
                VehicleShopBanner.name = "StoreVehicleBannerPrefab";
                VehicleShopBanner.transform.SetParent(DataListContainer);
                RectTransform VehicleShopBannerRT = VehicleShopBanner.GetComponent<RectTransform>();
                // SetParent keeps world position by default, which can leave a non-unit local
                // scale, so the scale is reset to one.
                VehicleShopBannerRT.localScale = new Vector3(1, 1, 1);
                VehicleShopBanner.GetComponent<UIC_StoreVehicleBanner>().SetUpVehicleData(VehicleDataItem);

                // Even indices go in the left column and odd ones in the right; only the right
                // column advances the row, by a banner and a gap, so each pair shares one top inset.
                if (NumberOfVehicles % 2 == 1)
                {
                    VehicleShopBannerRT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, VehicleStartBannerPosition_Top + VehicleBannerOffset_Height, BannerHeight);
                    // The right column starts after the left inset, the banner width and two more
                    // insets: with width 1000 and banner 470, the left column sits at 10 and the
                    // right at 500.
                    VehicleShopBannerRT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, VehicleStartBannerPosition_Left * 3 + BannerWidth, BannerWidth);

                    VehicleStartBannerPosition_Top += BannerHeight + VehicleBannerOffset_Height;

                }
                else
                {
                    // The top inset adds one gap to the running row top: with height 500 and
                    // banner 100, the first row sits at 20 and the second at 130.
                    VehicleShopBannerRT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, VehicleStartBannerPosition_Top + VehicleBannerOffset_Height, BannerHeight);
                    VehicleShopBannerRT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, VehicleStartBannerPosition_Left, BannerWidth);

                }



                NumberOfVehicles++;
            }
        }
        else
        {
            // With no vehicles the banners are removed, but the container keeps its previous size.
            foreach (Transform VehicleBanner in DataListContainer)
            {
                if (VehicleBanner.gameObject != VehicleBannerPlaceholder.gameObject)
                {

                    Destroy(VehicleBanner.gameObject);
                }
            }
        }
    }
}
