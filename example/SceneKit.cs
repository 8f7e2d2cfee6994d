using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the editor does when it loads a scene file: makes objects, adds components and sets the
/// inspector values. Kept to the few shapes the two scenes repeat.
/// </summary>
public static class SceneKit
{
    public static GameObject Obj(string name, Transform parent, float width = 0, float height = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent);
        if (width > 0)
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go;
    }

    public static T Add<T>(string name, Transform parent, float width = 0, float height = 0) where T : Component
    {
        return Obj(name, parent, width, height).AddComponent<T>();
    }

    public static RectTransform Rect(string name, Transform parent, float width, float height)
    {
        return Obj(name, parent, width, height).GetComponent<RectTransform>();
    }

    /// <summary>A button with an Image; onClick is wired as in the inspector, key names its caption.</summary>
    public static Button Btn(string name, Transform parent, UnityAction onClick = null, string key = null)
    {
        GameObject go = Obj(name, parent, 300, 100);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddPersistentListener(onClick);
        if (key != null)
            Label(go.transform, key);
        return button;
    }

    /// <summary>A button carrying a click component, e.g. UIC_EnergyConvertButton.</summary>
    public static T Btn<T>(string name, Transform parent, string key = null) where T : Component
    {
        return Btn(name, parent, null, key).gameObject.AddComponent<T>();
    }

    /// <summary>A static text that XLocalize fills from the table.</summary>
    public static Text Label(Transform parent, string key, string name = "Label")
    {
        Text text = Add<Text>(name, parent);
        text.gameObject.AddComponent<XLocalize>().Key = key;
        return text;
    }

    /// <summary>
    /// Gives every empty public UI field of c a child named after the field (under parent, or
    /// under c): Text, Image, Button, Scrollbar, InputField, a GameObject (with a Button when its
    /// name ends in "Button"), a RectTransform or Transform, an AudioClip; a TXT_WriteVehicleStatus
    /// goes on a Text under the component's first Scrollbar, as the script expects.
    /// </summary>
    public static void Fill(Component c, Transform parent = null)
    {
        if (parent == null)
            parent = c.transform;
        FieldInfo[] fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        Scrollbar firstBar = null;
        foreach (bool statusPass in new[] { false, true })
        {
            foreach (FieldInfo f in fields)
            {
                object current = f.GetValue(c);
                if (current is UnityEngine.Object o && o != null)
                {
                    if (firstBar == null && o is Scrollbar existing)
                        firstBar = existing;
                    continue;
                }
                Type t = f.FieldType;
                if (statusPass != (t == typeof(TXT_WriteVehicleStatus)))
                    continue;
                object value = null;
                if (t == typeof(Text) || t == typeof(Image) || t == typeof(Scrollbar) || t == typeof(InputField))
                    value = Obj(f.Name, parent, 300, 80).AddComponent(t);
                else if (t == typeof(Button))
                    value = Btn(f.Name, parent);
                else if (t == typeof(GameObject))
                    value = f.Name.EndsWith("Button") ? Btn(f.Name, parent).gameObject : Obj(f.Name, parent, 300, 100);
                else if (t == typeof(RectTransform) || t == typeof(Transform))
                    value = Rect(f.Name, parent, 300, 100);
                else if (t == typeof(AudioClip))
                    value = new AudioClip(f.Name);
                else if (t == typeof(TXT_WriteVehicleStatus) && firstBar != null)
                {
                    GameObject go = Obj(f.Name, firstBar.transform, 300, 80);
                    go.AddComponent<Text>();
                    value = go.AddComponent<TXT_WriteVehicleStatus>();
                }
                if (value == null)
                    continue;
                f.SetValue(c, value);
                if (firstBar == null && value is Scrollbar bar)
                    firstBar = bar;
            }
        }
    }

    /// <summary>Moves objects (GameObjects or components) under parent, e.g. a value into its field.</summary>
    public static void Nest(object parent, params object[] children)
    {
        Transform p = parent is GameObject pg ? pg.transform : ((Component)parent).transform;
        foreach (object child in children)
            (child is GameObject cg ? cg.transform : ((Component)child).transform).SetParent(p);
    }

    /// <summary>Takes a built object out of the scene as a prefab.</summary>
    public static GameObject Prefab(GameObject go)
    {
        Host.MakePrefab(go);
        return go;
    }
}
