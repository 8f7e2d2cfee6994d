using UnityEngine;

public enum GP_QuestSortOrder {

	SORT_ORDER_RECENTLY_UPDATED_FIRST   = 0,
	SORT_ORDER_ENDING_SOON_FIRST		= 1

}

public enum GP_QuestState {
	
	/// <summary>
	/// Starts at 1, so zero, the default value, matches no member.
	/// </summary>
	STATE_UPCOMING   					= 1,
	STATE_OPEN 							= 2,
	STATE_ACCEPTED  					= 3,
	STATE_COMPLETED						= 4,
	STATE_EXPIRED						= 5,
	STATE_FAILED						= 6

}



/// <summary>
/// Has the same numbers as GP_RTM_MessageType, but converting between the two still needs an
/// explicit cast.
/// </summary>
public enum GP_RTM_PackageType {
	
	RELIABLE 					= 0,
	UNRELIABLE 					= 1

}

public enum GP_InvitationType {
	INVITATION_TYPE_REAL_TIME   = 0,
	INVITATION_TYPE_TURN_BASED  = 1
}

public enum GP_RTM_MessageType {
	Reliable 			= 0,
	Unreliable  		= 1
}

public enum GP_RTM_RoomStatus {
	/// <summary>
	/// Only ROOM_VARIANT_DEFAULT is negative, so a zero-initialised field reads as
	/// ROOM_STATUS_INVITING.
	/// </summary>
	ROOM_VARIANT_DEFAULT = -1,

	/**
	 * Indicates the room is still in the process of being created.
	 * In this state, no participants are actionable.
	 */
	ROOM_STATUS_INVITING	= 0,

	/**
	 * Indicates the room is in the process of being auto-matched.
	 * In this state, no participants are actionable.
	 */
	ROOM_STATUS_AUTO_MATCHING = 1,

	/**
	 * Indicates the room has been created, and the network is still
	 * being established. In this state, some participants may be
	 * actionable.
	 */
	ROOM_STATUS_CONNECTING = 2,

	/**
	 * Status code indicating the room is active. When a room has reached
	 * this status, participants may send reliable and unreliable messages.
	 */
	ROOM_STATUS_ACTIVE = 3
} 


public enum GP_RTM_ParticipantStatus {
	STATUS_NOT_INVITED_YET =  0,
	STATUS_INVITED         =  1,
	STATUS_JOINED          =  2,
	STATUS_DECLINED        =  3,
	STATUS_LEFT            =  4,
	STATUS_FINISHED        =  5,
	STATUS_UNRESPONSIVE    =  6

} 

/// <summary>
/// A zero-initialised field reads as MATCH_STATUS_AUTO_MATCHING.
/// </summary>
public enum GP_TBM_MatchStatus {
	MATCH_STATUS_AUTO_MATCHING	= 0,
	MATCH_STATUS_ACTIVE			= 1,
	MATCH_STATUS_COMPLETE		= 2,
	MATCH_STATUS_EXPIRED		= 3,
	MATCH_STATUS_CANCELED		= 4
}

public enum GP_TBM_MatchTurnStatus {
	MATCH_TURN_STATUS_INVITED 		=	0,
	MATCH_TURN_STATUS_MY_TURN 		=	1,
	MATCH_TURN_STATUS_THEIR_TURN 	=	2,
	MATCH_TURN_STATUS_COMPLETE 		=	3
}

public enum GP_TBM_MatchesSortOrder {
	SORT_ORDER_MOST_RECENT_FIRST 		= 0,
	SORT_ORDER_SOCIAL_AGGREGATION 		= 1
}

public enum GP_TBM_ParticipantResult {
	/// <summary>
	/// MATCH_RESULT_UNINITIALIZED is -1, so default(GP_TBM_ParticipantResult) is MATCH_RESULT_WIN.
	/// Set fields explicitly.
	/// </summary>
	MATCH_RESULT_UNINITIALIZED = -1,
	MATCH_RESULT_WIN = 0,
	MATCH_RESULT_LOSS = 1,
	MATCH_RESULT_TIE = 2,
	MATCH_RESULT_NONE = 3,
	MATCH_RESULT_DISCONNECT = 4,
	MATCH_RESULT_DISAGREED = 5
}

/// <summary>
/// Codes jump from 7 to 14 and from 15 to 2000. The 2000 block holds the write and key errors.
/// </summary>
public enum GP_AppStateStatusCodes {
	STATUS_OK                           = 0,
	STATUS_INTERNAL_ERROR               = 1,
	STATUS_CLIENT_RECONNECT_REQUIRED    = 2,
	STATUS_NETWORK_ERROR_STALE_DATA     = 3,
	STATUS_NETWORK_ERROR_NO_DATA        = 4,
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED  =  5,
	STATUS_NETWORK_ERROR_OPERATION_FAILED    =  6,
	STATUS_DEVELOPER_ERROR                   = 7,
	STATUS_INTERRUPTED                  = 14,
	STATUS_TIMEOUT                      = 15,
	STATUS_WRITE_OUT_OF_DATE_VERSION    = 2000,
	STATUS_WRITE_SIZE_EXCEEDED          = 2001,
	STATUS_STATE_KEY_NOT_FOUND          = 2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED     = 2003
}
