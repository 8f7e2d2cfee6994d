/*
 * A base for panels that slide horizontally between an off-screen position on the left and the
 * centre. Awake finds or adds an XTweenPosition. Start parks the panel off screen with the tween
 * disabled. OpenPanel and ClosePanel set the tween's start and end points and enable it. They also
 * play sounds, and raise the static open and close events with "Panel_" plus the object's name;
 * OpenPanel also sends that name as an analytics view.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panels : MonoBehaviour
{
    public delegate void PanelAction(string StringValue);
    public static event PanelAction OnPanelOpen;
    public static event PanelAction OnPanelClose;

    private Vector3 ScreenCenterPosition = Vector3.zero;
    private Vector3 ScreenOutPosition;

    public float OpenDuration = 0.5f;
    public float CloseDuration = 0.5f;
    public AnimationCurve ACurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

    private XTweenPosition XTP;
    private RectTransform RT;

    private List<GameObject> lastOpenedPanels = new List<GameObject>();

    public virtual void Awake()
    {
        RT = GetComponent<RectTransform>();
        if (GetComponent<XTweenPosition>())
        {
            XTP = GetComponent<XTweenPosition>();
        }
        else
        {
            XTP = gameObject.AddComponent<XTweenPosition>();
        }
    }

    public virtual void Start()
    {
        // The panel's centre is placed one screen width plus half its own width to the left. With
        // a 1080-pixel screen and a 600-pixel panel, x is -1380.
        ScreenOutPosition = new Vector3(-(Screen.width + RT.rect.width / 2), 0, 0);
        XTP.enabled = false;
        RT.localPosition = ScreenOutPosition;
    }

    public virtual void OpenPanel(bool PlaySound)
    {
        if (PlaySound)
            SA_Singleton<SoundController>.Instance.PlayPanelOpen();
        // The tween starts from the current position, so a panel closed mid-opening reverses from
        // where it is.
        XTP.from = RT.localPosition;
        XTP.to = ScreenCenterPosition;
        XTP.duration = OpenDuration;
        XTP.animationCurve = ACurve;

        XTP.enabled = true;
        // This list belongs to the instance and only ever receives this panel's own GameObject.
        lastOpenedPanels.Add(gameObject);


        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendView("Panel_" + gameObject.name);

        On_PanelOpen("Panel_" + gameObject.name);
    }

    public virtual void ClosePanel()
    {
        SA_Singleton<SoundController>.Instance.PlayPanelClose();
        XTP.from = RT.localPosition;
        XTP.to = ScreenOutPosition;
        XTP.duration = CloseDuration;
        XTP.animationCurve = ACurve;

        XTP.enabled = true;
        if (lastOpenedPanels.Contains(gameObject))
            lastOpenedPanels.Remove(gameObject);
        On_PanelClose("Panel_" + gameObject.name);
    }

    public virtual void CloseAllOpenedPanels()
    {
        // This finds every active Panels in the scene, including ones already closed, and each of
        // them plays the close sound.
        Object[] FindedPanels = FindObjectsOfType(typeof(Panels));
        foreach (Panels Pan in FindedPanels)
        {
            Pan.ClosePanel();
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (lastOpenedPanels.Count > 0)
            {
                // Because the list holds only this GameObject, the check passes for any panel that
                // was opened and not yet closed. Escape therefore closes each such panel.
                if (lastOpenedPanels[lastOpenedPanels.Count - 1] == gameObject)
                {
                    ClosePanel();
                }
            }
        }
    }

    /// <summary>
    /// The events are static, so one listener receives the open and close events of every panel.
    /// </summary>
    public virtual void On_PanelOpen(string StringValue)
    {
        if (OnPanelOpen != null)
            OnPanelOpen(StringValue);
    }

    public virtual void On_PanelClose(string StringValue)
    {
        if (OnPanelClose != null)
            OnPanelClose(StringValue);
    }

}
