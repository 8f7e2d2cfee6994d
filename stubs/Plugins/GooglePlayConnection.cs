// Stand-in for the Android Native plug-in's Google Play sign-in (GooglePlayConnection, GooglePlusAPI).
using System;
using UnityEngine;

public class GooglePlayConnectionResult {
	public readonly bool IsSuccess;

	public GooglePlayConnectionResult(bool isSuccess) {
		IsSuccess = isSuccess;
	}
}

/// <summary>
/// Signs the player in to an in-memory Google Play account. Connect succeeds at once.
/// </summary>
public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {

	private static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public static event Action ActionPlayerConnected;
	public static event Action ActionPlayerDisconnected;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public static GPConnectionState State {
		get { return state; }
	}

	public void Connect() {
		if (state == GPConnectionState.STATE_CONNECTED) {
			// Already signed in: the caller still gets its answer, but nobody is told of a new
			// connection.
			ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult(true));
			return;
		}
		state = GPConnectionState.STATE_CONNECTED;
		Debug.Log("GooglePlayConnection: player connected");
		ActionPlayerConnected?.Invoke();
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult(true));
	}

	/// <summary>Signs out; used by GooglePlusAPI when the default account is cleared.</summary>
	internal static void Disconnect() {
		if (state == GPConnectionState.STATE_DISCONNECTED) {
			return;
		}
		state = GPConnectionState.STATE_DISCONNECTED;
		Debug.Log("GooglePlayConnection: player disconnected");
		ActionPlayerDisconnected?.Invoke();
	}
}

public class GooglePlusAPI : SA_Singleton<GooglePlusAPI> {

	/// <summary>Forgets the signed-in account, which signs the player out.</summary>
	public void ClearDefaultAccount() {
		GooglePlayConnection.Disconnect();
	}
}
