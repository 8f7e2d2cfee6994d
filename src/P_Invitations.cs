/*
 * Invitation panel: hidden in Start after base setup, opened when MC_Game raises
 * OnOpenInvitationClick, unsubscribed on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_Invitations : Panels
{
    public override void Awake()
    {
        base.Awake();

        MC_Game.OnOpenInvitationClick += OpenInvitationPanel;
    }

    void OnDestroy()
    {
        MC_Game.OnOpenInvitationClick -= OpenInvitationPanel;
    }

    public override void Start()
    {
        base.Start();
        ClosePanel();
    }

    void OpenInvitationPanel()
    {
        OpenPanel(true);
    }



}
