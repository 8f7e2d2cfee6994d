/*
 * Shows a sign-in button that starts a Google Play connection when clicked. It hides its own game
 * object once the connection state is connected, checking at Start and on every connect or
 * disconnect action.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIC_GPSLoginButton : MonoBehaviour, IPointerClickHandler {

    void Awake() {
        GooglePlayConnection.ActionPlayerConnected += UpdateLoginButton;
        GooglePlayConnection.ActionPlayerDisconnected += UpdateLoginButton;
    }

    void OnDestroy() {
        GooglePlayConnection.ActionPlayerConnected -= UpdateLoginButton;
        GooglePlayConnection.ActionPlayerDisconnected -= UpdateLoginButton;
    }

    void Start() {
        UpdateLoginButton();
    }

    private void UpdateLoginButton() {
        if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
           // Nothing here reactivates the object, so a disconnect leaves the button hidden.
           gameObject.SetActive (false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicking while already connected does nothing.
        if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED) {
            SA_Singleton<GooglePlayConnection>.Instance.Connect(); 
        }
    }
}
