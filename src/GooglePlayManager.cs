using UnityEngine;

/// <summary>
/// Values are explicit, so reordering members keeps each number unchanged.
/// </summary>
public enum GooglePurchaseState {
	PURCHASED 	= 0, //The purchase was completed by the user
	CANCELED 	= 1, //The purchase was canceled by the user
	REFUNDED   	= 2  //The purchased product was refunded
}

/// <summary>
/// Unknown is zero, so an unset field reads as Unknown.
/// </summary>
public enum GoogleGender {
	Unknown = 0,
	Male = 1,
	Female =2
}
