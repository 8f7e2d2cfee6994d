/*
 * Builds the scrolling list of private-life items that are already bought, mirroring the unbought
 * list but filtering on Buyed being true. It rebuilds when the "haves" tab button raises its event
 * or when any PrivateLife status changes, so a purchase moves the item into this list. Start takes
 * its banner size from the placeholder. Each rebuild sets the content height, removes the old
 * banners and adds one banner per owned item.
 */
using UnityEngine;
using UnityEngine.UI;
public class P_PrivateLifeHaveList : MonoBehaviour
{
	public Transform DataListContainer;
	public RectTransform DataListContainerRT;
	public GameObject PrivateLifeBannerPrefab;
	public RectTransform PrivateLifeBannerPlaceholder;
	private GameController GC;
	/// <summary>
	/// These are fractions of the container's size. The two size fields only hold defaults until
	/// Start copies the placeholder's rect.
	/// </summary>
	private float BannerOffset_Top = 0.02f;
	private float BannerOffset_Left = 0.01f;
	private float BannerHeight = 0.2f;
	private float BannerWidth = 0.98f;

	void Awake()
	{
		GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

		DataListContainerRT = DataListContainer.GetComponent<RectTransform>();
		P_PrivateLifePanelTabController.OnShowHavesButtonClick += HandleOnShowHavesButtonClick;
		PrivateLife.OnPrivateLifeStatusChange += HandleOnPrivateLifeStatusChange;
	}

	void OnDestroy()
	{
		P_PrivateLifePanelTabController.OnShowHavesButtonClick -= HandleOnShowHavesButtonClick;
		PrivateLife.OnPrivateLifeStatusChange -= HandleOnPrivateLifeStatusChange;
	}

	void Start()
	{
		BannerWidth = PrivateLifeBannerPlaceholder.rect.width;
		BannerHeight = PrivateLifeBannerPlaceholder.rect.height;
	}

	private void HandleOnPrivateLifeStatusChange(PrivateLife PrivateLifeValue)
	{
		HandleOnShowHavesButtonClick();
	}


	private void HandleOnShowHavesButtonClick()
	{
		// If there are no items at all, the container keeps its current banners and size.
		if (GC.UserPrivateLife.Count > 0)
		{
			float OffsetLeft = DataListContainerRT.rect.width * BannerOffset_Left;
			float OffsetTop = DataListContainerRT.rect.height * BannerOffset_Top;
			float OffsetBetweenBanners = DataListContainerRT.rect.height * BannerOffset_Top;

			// Banners stack one per line, and all items, bought or not, are counted, so the content
			// is never shorter than the banners shown.
			int NumOfLines = GC.UserPrivateLife.Count;
			float ScrollHeight = (BannerHeight + OffsetBetweenBanners) * NumOfLines;

			// The clamp only has a lower bound, the visible height. For example, with a 400
			// height, 80 banners and 8 spacing, four items need 352 and are raised to 400.
			ScrollHeight = Mathf.Clamp(ScrollHeight, DataListContainerRT.rect.height, float.PositiveInfinity);
			DataListContainerRT.sizeDelta = new Vector2(0, ScrollHeight);
			//Destroy all current PrivateLives
			foreach (Transform TempDestroyChild in DataListContainer)
			{
				// Every child except the placeholder is destroyed, and the placeholder's rect
				// supplies the banner size.
				if (TempDestroyChild.gameObject != PrivateLifeBannerPlaceholder.gameObject)
				{
					Destroy(TempDestroyChild.gameObject);
				}
			}
			foreach (PrivateLife item in GC.UserPrivateLife.FindAll(x => x.Buyed == true))
			{
				GameObject obj = Instantiate(PrivateLifeBannerPrefab);
				obj.name = "PrivateLifeBannerPrefab";
				obj.transform.SetParent(DataListContainer);
				RectTransform BannerRT = obj.GetComponent<RectTransform>();
				// The scale is reset after SetParent because keeping the world scale under a
				// scaled canvas changes the local scale.
				BannerRT.localScale = new Vector3(1, 1, 1);
				obj.GetComponent<UIC_PrivateLifeBanner>().SetUpBanner(item);
				// The first banner sits at two spacings from the top, and each next one moves down
				// by BannerHeight only. For example, a 400 height with 80 banners gives insets of
				// 16, 96 and 176.
				BannerRT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, OffsetTop + OffsetBetweenBanners, BannerHeight);
				BannerRT.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, OffsetLeft, BannerWidth);
				OffsetTop += BannerHeight;
			}
		}
	}
}
