/*
 * Enums for permission status, request action, app request state and HTTP method, each numbered
 * explicitly from 0.
 */
using UnityEngine;

public enum FB_PermissionStatus {
	
	Granted  = 0,
	Declined = 1
	
}

public enum FB_RequestActionType {
	
	Send     = 0,
	AskFor   = 1,
	Turn     = 2,
	Undefined= 3
}


public enum FB_AppRequestState {
	Pending  = 0,
	Deleted  = 1
	
}


public enum FB_HttpMethod {
	
	GET     = 0,
	POST    = 1,
	DELETE  = 2
	
}
