/*
 * Fills a component on its GameObject from XLocalization when Awake runs. A Text gets the
 * localized string for Key. An Image or RawImage loads a Resources asset whose path is the
 * localized "FilePath" followed by the localized Key.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using UnityEngine.Events;

public class XLocalize : MonoBehaviour
{
    public string Key;
    [HideInInspector]
    public string filePath;

    void Awake()
    {

        LoadKey();
    }

    void Start()
    {
    }

    public void LoadKey()
    {
        // Only the first match is used, checked in the order Text, Image, RawImage. With none of
        // them, nothing changes.
        if (GetComponent<Text>() != null)
        {
            GetComponent<Text>().text = XLocalization.Get(gameObject, Key);
        }
        else if (GetComponent<Image>() != null)
        {
             filePath = XLocalization.Get(gameObject, "FilePath");
            // Resources.Load returns null for a missing asset, which leaves the Image with no
            // sprite.
            Sprite spriteTexture = Resources.Load<Sprite>(filePath + XLocalization.Get(gameObject, Key));
            GetComponent<Image>().sprite = spriteTexture;
        }
        else if (GetComponent<RawImage>() != null)
        {
            filePath = XLocalization.Get(gameObject, "FilePath");
            Texture Texture = Resources.Load<Texture>(filePath + XLocalization.Get(gameObject, Key));
            GetComponent<RawImage>().texture = Texture;
        }
    }
}
