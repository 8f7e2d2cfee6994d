/*
 * Profile image sizes take implicit values from 0, while gender starts at 1.
 */
using UnityEngine;

public enum FB_ProfileImageSize {
	
	large,
	normal,
	small,
	square
	
}

public enum FB_Gender {
	
	Male   = 1,
	Female = 2
	
}
