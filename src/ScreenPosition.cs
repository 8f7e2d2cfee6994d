/*
 * Nine screen anchors in row order, with implicit values 0 to 8 starting at upper left.
 */
using UnityEngine;

	public enum ScreenPosition {
		UpperLeft,
		UpperMiddle,
		UpperRight,
		Left,
		Middle,
		Right,
		LowerLeft,
		LowerMiddle,
		LowerRight
	}
