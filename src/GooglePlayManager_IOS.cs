/*
 * Enums for connection state, game request type numbered from 1, and log levels in rising
 * severity.
 */
using UnityEngine;

public enum GPConnectionState {

	STATE_UNCONFIGURED 		= 0,
	STATE_DISCONNECTED 		= 1,
	STATE_CONNECTING 		= 2,
	STATE_CONNECTED 		= 3

}


public enum GPGameRequestType {
	
	TYPE_GIFT 	 	= 1,
	TYPE_WISH 	 	= 2

}


public enum GPLogLevel {
	VERBOSE   = 0,
	INFO  = 1,
	WARNING = 2,
	ERROR = 3
}
