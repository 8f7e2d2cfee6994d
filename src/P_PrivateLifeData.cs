/*
 * Private-life panel: starts closed and opens when MC_Game raises OnPrivateLifeClicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class P_PrivateLifeData : Panels
{
    public override void Awake()
    {
        base.Awake();
        MC_Game.OnPrivateLifeClicked += HandleOnPrivateLifeClicked;
        ClosePanel();
    }

    void OnDestroy()
    {
        MC_Game.OnPrivateLifeClicked -= HandleOnPrivateLifeClicked;
    }

    void HandleOnPrivateLifeClicked()
    {
        OpenPanel(true);
    }






}
