/*
 * Builds the scrolling list of private-life items that are not yet bought. The list is rebuilt
 * when the tab's show button raises its event or when any PrivateLife status changes. Start
 * replaces the fractional banner size defaults with the placeholder's pixel size. Each rebuild
 * resizes the container, destroys the old banners but keeps the placeholder, and then creates one
 * banner per unbought item, stacked down from the top.
 */
using UnityEngine;
using UnityEngine.UI;
public class P_PrivateLifeAbleList : MonoBehaviour
{
	public Transform DataListContainer;
	public RectTransform DataListContainerRT;
	public GameObject PrivateLifeBannerPrefab;
	public RectTransform PrivateLifeBannerPlaceholder;
	private GameController GC;
	/// <summary>
	/// The offset fractions multiply the container's size. BannerHeight and BannerWidth are
	/// overwritten in Start with the placeholder's pixel size.
	/// </summary>
	private float BannerOffset_Top = 0.02f;
	private float BannerOffset_Left = 0.01f;
	private float BannerHeight = 0.2f;
	private float BannerWidth = 0.98f;
	

	void Awake()
	{
		GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		DataListContainerRT = DataListContainer.GetComponent<RectTransform>();
		P_PrivateLifePanelTabController.OnShowAbleButtonClick += HandleOnShowAbleButtonClick;
		
		PrivateLife.OnPrivateLifeStatusChange += HandleOnPrivateLifeStatusChange;
	}

	void OnDestroy()
	{
		P_PrivateLifePanelTabController.OnShowAbleButtonClick -= HandleOnShowAbleButtonClick;
		PrivateLife.OnPrivateLifeStatusChange -= HandleOnPrivateLifeStatusChange;
	}

	void Start()
	{
		BannerWidth = PrivateLifeBannerPlaceholder.rect.width;
		BannerHeight = PrivateLifeBannerPlaceholder.rect.height;
	}

	private void HandleOnPrivateLifeStatusChange(PrivateLife PrivateLifeValue)
	{
		HandleOnShowAbleButtonClick();
	}

	private void HandleOnShowAbleButtonClick()
	{
		// With an empty list nothing is rebuilt, and the banners already shown stay.
		if (GC.UserPrivateLife.Count > 0)
		{
			float OffsetLeft = DataListContainerRT.rect.width * BannerOffset_Left;
			float OffsetTop = DataListContainerRT.rect.height * BannerOffset_Top;
			float OffsetBetweenBanners = DataListContainerRT.rect.height * BannerOffset_Top;
			
			// Banners stack one per line, so each item, owned or not, counts as a line; the content
			// is never shorter than the banners shown.
			int NumOfLines = GC.UserPrivateLife.Count;
			float ScrollHeight = (BannerHeight + OffsetBetweenBanners) * NumOfLines;
			
			// Example: banner height 100 and container height 500 give a spacing of 10. Three
			// items give (100+10)*3 = 330, which is clamped up to 500.
			ScrollHeight = Mathf.Clamp(ScrollHeight, DataListContainerRT.rect.height, float.PositiveInfinity);
			DataListContainerRT.sizeDelta = new Vector2(0, ScrollHeight);
			//Destroy all current PrivateLives
			foreach (Transform TempDestroyChild in DataListContainer)
			{
				// The placeholder is kept because Start reads its size. Destroy takes effect at
				// the end of the frame, so the loop does not change the children it is iterating
				// over.
				if (TempDestroyChild.gameObject != PrivateLifeBannerPlaceholder.gameObject)
				{
					Destroy(TempDestroyChild.gameObject);
				}
			}
			foreach (PrivateLife item in GC.UserPrivateLife.FindAll(x => x.Buyed == false))
			{			
				GameObject obj = Instantiate(PrivateLifeBannerPrefab);
				obj.name = "PrivateLifeBannerPrefab";
				obj.transform.SetParent(DataListContainer);
				RectTransform BannerRT = obj.GetComponent<RectTransform>();
				// SetParent keeps the world scale by default, so the local scale is reset to 1 so
				// that the banner is sized in parent units.
				BannerRT.localScale = new Vector3(1, 1, 1);
				obj.GetComponent<UIC_PrivateLifeBanner>().SetUpBanner(item);
				// OffsetTop grows by BannerHeight alone. Example: container height 500 and banner
				// height 100 give top insets of 20, 120 and 220.
				BannerRT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, OffsetTop + OffsetBetweenBanners, BannerHeight);
				BannerRT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, OffsetLeft, BannerWidth);
				OffsetTop += BannerHeight;
			}
		}
	}
}
