//--------------------------------------
// Google Play Event Callback
//--------------------------------------

public enum GP_PlayServicesStatus {
	
	SUCCESS  							= 0,
	SERVICE_MISSING 					= 1,
	/// <summary>
	/// Declared out of order: 18 sits between 1 and 2, and a cast from an int picks the member by
	/// value, not by position.
	/// </summary>
	SERVICE_UPDATING					= 18,
	SERVICE_VERSION_UPDATE_REQUIRED		= 2,
	SERVICE_DISABLED					= 3,
	SERVICE_INVALID						= 9
}

public enum GP_GamesActivityResultCodes {
	
	/// <summary>
	/// OK is -1 and canceled is 0, matching the activity result codes in AdroidActivityResultCodes.
	/// </summary>
	RESULT_OK							= -1,
	RESULT_CANCELED 					= 0,
	RESULT_FIRST_USER					= 1,
	
	/// <summary>
	/// Codes from 10001 extend past RESULT_FIRST_USER; an int with no member here still casts,
	/// giving an unnamed value.
	/// </summary>
	RESULT_RECONNECT_REQUIRED			=	10001,
	RESULT_SIGN_IN_FAILED				= 	10002,
	RESULT_LICENSE_FAILED				= 	10003,
	RESULT_APP_MISCONFIGURED			= 	10004,
	RESULT_LEFT_ROOM					= 	10005,
	RESULT_NETWORK_FAILURE				=  	10006,
	RESULT_SEND_REQUEST_FAILED			=	10007,
	RESULT_INVALID_ROOM					=	10008

}
