/*
 * Panel shown instead of the shop when Google Play is not connected. Opening the shop raises
 * OnOpenShopClick, and the panel opens only while the connection state is not connected. A
 * successful connection result closes it. Awake subscribes to the events and starts the panel
 * closed, and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_NoGooglePlayConnection : Panels 
{
	public Button ConnectButton;

	public override void Awake()
	{		
		base.Awake();
		MC_Game.OnOpenShopClick += OpenNoConnectionPanel;
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        ClosePanel ();
	}

	void OnDestroy()
	{
		MC_Game.OnOpenShopClick -= OpenNoConnectionPanel;
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}

	void OpenNoConnectionPanel()
	{
		if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
		{
			// Clears earlier listeners so that repeated openings keep a single Connect call.
			ConnectButton.onClick.RemoveAllListeners();
			ConnectButton.onClick.AddListener(() => { SA_Singleton<GooglePlayConnection>.Instance.Connect();});
			OpenPanel(true);          
	   }	
	}   

	private void ActionConnectionResultReceived(GooglePlayConnectionResult result) 
	{
		if (result.IsSuccess) {
			ClosePanel ();
		}
	}

}
