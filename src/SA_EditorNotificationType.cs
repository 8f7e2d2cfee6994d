/*
 * Editor notification kinds pinned to codes 0 to 3.
 */
using UnityEngine;

	public enum SA_EditorNotificationType {
		Message 		= 0,
		Achievement 	= 1,
		Leaderboards 	= 2,
		Error 			= 3
	}
