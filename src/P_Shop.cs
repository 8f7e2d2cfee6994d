/*
 * Opens the shop panel whenever MC_Game raises OnOpenShopClick and closes it at Start, so the
 * panel begins hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Purchasing;
using Stores;
using TMPro;

[AddComponentMenu("Gaspump_Frontend/Panels/Other/P_Shop")]
public class P_Shop : Panels {


    public override void Awake()
    {
        // The base setup runs before the subscription.
        base.Awake();
        MC_Game.OnOpenShopClick += OpenShopPanel;
    }

    void OnDestroy()
    {
        MC_Game.OnOpenShopClick -= OpenShopPanel;
    }

    public override void Start()
    {
        base.Start();
        // Closing after base.Start hides the panel once the base class is ready.
        ClosePanel();
    }

    void OpenShopPanel()
    {
        OpenPanel(true);
    }

}
