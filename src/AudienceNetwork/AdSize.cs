/*
 * Ad sizes numbered 0 to 2, named by banner or rectangle height.
 */
using UnityEngine;

namespace AudienceNetwork
{
	public enum AdSize {
		BANNER_HEIGHT_50  =0,
		BANNER_HEIGHT_90  =1,
		RECTANGLE_HEIGHT_250 =2
	} 
}
