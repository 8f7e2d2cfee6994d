using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class UIC_TireCard : MonoBehaviour, IPointerClickHandler {

	public Image 	CardBG;
	public Image    CardInnerBG;

	public Text		txt_CardValue;

	private int		CardTireCount;

	public delegate void TireCardAction( int IntValue, GameObject GO );
	public static event TireCardAction OnMiniGameCardSelected;

	private Button CardButton;

	public delegate void TireCardEventAction();
	public static event TireCardEventAction OnTireEventSubmit;

	void Awake()
	{
		UserBase.OnUserTicketsChange += checkTicket;
		OnMiniGameCardSelected += SetupCard;
		
		SetupCard();
		checkTicket(User.currentUser.UserTickets);
	}

	void OnDestroy()
	{
		UserBase.OnUserTicketsChange -= checkTicket;
		OnMiniGameCardSelected -= SetupCard;
	}

	void checkTicket(int IntValue)
	{
		if(IntValue <= 0)
		{
			gameObject.GetComponent<Button>().interactable = false;
		}
		else
		{
			gameObject.GetComponent<Button>().interactable = true;
		}
	}

	void ShowNumber( int IntValue )
	{
		if(User.currentUser.ActiveGPQuest != null)
		{
			#if UNITY_ANDROID
			SA_Singleton<GooglePlayEvents>.instance.SumbitEvent("YOUR_GOOGLE_PLAY_EVENT_ID", IntValue);
			
			SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent ("Stats", "Event", "SumbitEvent");
			
			User.currentUser.ActiveGPQuest.CurrentProgress += IntValue;
			#endif
		}

		if(OnTireEventSubmit != null)
		{
			OnTireEventSubmit();
		}

		if(IntValue == 0)
		{
			txt_CardValue.color = Color.red;
		}
		else if(IntValue >= 5)
		{
			txt_CardValue.color = Color.blue;
		}
		else
		{
			txt_CardValue.color = Color.black;
		}

		txt_CardValue.text = IntValue.ToString();

		UnityEngine.Color c 	= CardBG.color;
		c.a 					= 255;
		CardBG.color 			= c;

		UnityEngine.Color al 	= CardInnerBG.color;
		al.a 					= 255;
		CardInnerBG.color 		= al;
	}

	void ResetNumber()
	{
		txt_CardValue.text = string.Empty;

		UnityEngine.Color c 	= CardBG.color;
		c.a 					= 100f / 255f;
		CardBG.color 			= c;

		UnityEngine.Color al 	= CardInnerBG.color;
		al.a 					= 100f / 255f;
		CardInnerBG.color 		= al;
	}

	void SetupCard( int IntValue = 0, GameObject GO = null)
	{

		if(GO == gameObject)
		{
			ShowNumber( IntValue );
		}
		else
		{
			ResetNumber();
		}
	
		changeCardTireCount();
	}

	void changeCardTireCount()
	{
		int ClampedUserLevel = Mathf.Clamp( User.currentUser.UserLevel, 1,100);

		switch(ClampedUserLevel)
		{
		case 1:
			CardTireCount = Random.Range(0,5);
			break;
		case 2:
			CardTireCount = Random.Range(0,5);
			break;
		case 3:
			CardTireCount = Random.Range(0,5);
			break;
		case 4:
			CardTireCount = Random.Range(0,5);
			break;
		case 5:
			CardTireCount = Random.Range(0,4);
			break;
		case 6:
			CardTireCount = Random.Range(0,4);
			break;
		case 7:
			CardTireCount = Random.Range(0,4);
			break;
		case 8:
			CardTireCount = Random.Range(0,3);
			break;
		case 9:
			CardTireCount = Random.Range(0,3);
			break;
		case 10:
			CardTireCount = Random.Range(0,2);
			break;
		default:
			CardTireCount = Random.Range(0,2);
			break;
		}
	}

	#region INTERFACES

	public void OnPointerClick(PointerEventData eventData)
	{
		if(User.currentUser.RemoveUserTicket(1))
		{
			if(OnMiniGameCardSelected != null)
			{
				OnMiniGameCardSelected(CardTireCount,this.gameObject);
			}
		}
	}

	#endregion

}
