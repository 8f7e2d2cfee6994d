/*
 * Image formats with implicit values, so JPG is 0 and PNG is 1.
 */
using UnityEngine;



public enum AndroidCameraImageFormat {
	JPG,
	PNG
}
