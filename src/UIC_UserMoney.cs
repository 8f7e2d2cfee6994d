/*
 * Shows the current user's money in the Text of this object's first child, redrawing on each money
 * change event and once in Start, and turns a click on it into the static OnConvertEnergyClick
 * event.
 */
using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.EventSystems;

public class UIC_UserMoney : MonoBehaviour, IPointerClickHandler
{
	public Text TextValue;

	public delegate void EnergyConvertButtonAction();
	public static event EnergyConvertButtonAction OnConvertEnergyClick;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (OnConvertEnergyClick != null)
            OnConvertEnergyClick();
    }

	void Awake()
	{
		TextValue = transform.GetChild(0).GetComponent<Text> ();
		UserBase.OnUserMoneyChange  += UpdateValue;
	}

	void OnDestroy()
	{
		UserBase.OnUserMoneyChange  -= UpdateValue;
	}
	
	// Use this for initialization
	void Start () 
	{
		UpdateValue ();
	}
	
	void UpdateValue()
	{
		// Until a user exists the label keeps whatever text it already had.
		if (User.currentUser != null) 
		{
			TextValue.text = User.currentUser.UserMoney.ToString(GameSettings.LocationFormatetNumbers,GameSettings.LocationFormatProvider); 
		}
	}
}
