using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's side of the game: loads the start scene and turns command lines into taps,
/// typing, waiting and keys, returning the screen after each. The console and the tests both go
/// through here.
/// </summary>
public static class Play
{
    /// <summary>Frames run after every command but wait, so slides and tweens finish.</summary>
    const float SettleSeconds = 1f;

    /// <summary>True once the game has quit (the quit command or the exit dialog's yes).</summary>
    public static bool Ended
    {
        get { return Host.HasQuit; }
    }

    /// <summary>A fresh session on the start screen; returns that screen.</summary>
    public static string Start()
    {
        Host.Reset(typeof(GameController).Assembly);
        soundsHeard.Clear();
        Host.RegisterScene("Main", StartScene.Build);
        Host.RegisterScene("Game", GameScene.Build);
        SceneManager.LoadScene("Main");
        Host.Step(SettleSeconds);
        return Screen();
    }

    /// <summary>
    /// Runs one command line and returns what the player sees. An exception from the game is
    /// reported as the editor's console would, and play goes on.
    /// </summary>
    public static string Run(string commandLine)
    {
        try
        {
            return Command(commandLine);
        }
        catch (Exception e)
        {
            return "Exception: " + e.GetType().Name + ": " + e.Message + "\n" + Screen();
        }
    }

    static string Command(string commandLine)
    {
        string[] words = commandLine.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return string.Empty;
        if (Ended)
            return "The game has quit.\n";
        string command = words[0].ToLowerInvariant();
        string name = words.Length > 1 ? words[1] : null;
        string rest = words.Length > 2 ? words[2] : null;
        float seconds;

        switch (command)
        {
            case "tap":
                // "tap NAME 2" taps the second visible object of that name, e.g. a list's second banner.
                int nth = 1;
                if (rest != null && (!int.TryParse(rest, out nth) || nth < 1))
                    return "tap takes a name and an optional number from 1.\n";
                GameObject target = name == null ? null : Visible(name, nth);
                if (target == null)
                    return "Nothing visible named " + name + (nth > 1 ? " (" + nth + ")" : "") + ".\n";
                Host.Tap(target);
                break;
            case "type":
                string typed = Type(name, rest ?? string.Empty);
                if (typed != null)
                    return typed;
                break;
            case "wait":
                if (name == null || !float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    return "wait needs a number of seconds.\n";
                Host.Step(seconds);
                return Screen();
            case "key":
                if (name == null || name.ToLowerInvariant() != "escape")
                    return "Only key escape is known.\n";
                Host.KeyUp(KeyCode.Escape);
                break;
            case "dialog":
                if (AndroidDialog.Open.Count == 0)
                    return "No dialog is open.\n";
                if (name == "yes" || name == "no")
                    AndroidDialog.Open[AndroidDialog.Open.Count - 1].Answer(name == "yes" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
                else
                    return "dialog needs yes or no.\n";
                break;
            case "gift":
                if (name == null)
                    return "gift needs a sender.\n";
                SA_Singleton<GooglePlayManager>.Instance.ReceiveGift(name);
                break;
            case "pause":
                Host.Pause(true);
                break;
            case "resume":
                Host.Pause(false);
                break;
            case "quit":
                Host.Quit();
                break;
            case "show":
                break;
            default:
                return "Unknown command: " + command + ". Commands: tap, type, wait, key escape, dialog yes|no, gift, pause, resume, quit, show.\n";
        }
        if (Ended)
            return "The game has quit.\n";
        Host.Step(SettleSeconds);
        return Screen();
    }

    /// <summary>The nth visible object of that name in screen order, as Host.Print lists them.</summary>
    static GameObject Visible(string name, int nth)
    {
        if (nth == 1)
            return Host.Find(name);
        List<GameObject> found = new List<GameObject>();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.parent == null)
                CollectVisible(t, name, found);
        return found.Count >= nth ? found[nth - 1] : null;
    }

    static void CollectVisible(Transform t, string name, List<GameObject> found)
    {
        if (!t.gameObject.activeSelf || Mathf.Abs(t.localPosition.x) >= UnityEngine.Screen.width)
            return;
        if (t.name == name)
            found.Add(t.gameObject);
        foreach (Transform child in t)
            CollectVisible(child, name, found);
    }

    /// <summary>Types into an input field, or drags a scrollbar to a value from 0 to 1.</summary>
    static string Type(string name, string text)
    {
        GameObject go = name == null ? null : Host.Find(name);
        if (go == null)
            return "Nothing visible named " + name + ".\n";
        InputField input = go.GetComponent<InputField>();
        Scrollbar bar = go.GetComponent<Scrollbar>();
        float value;
        if (input != null)
            input.text = text;
        else if (bar != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            bar.value = Mathf.Clamp01(value);
        else if (bar != null)
            return "A scrollbar takes a value from 0 to 1.\n";
        else
            return name + " takes no typing.\n";
        return null;
    }

    /// <summary>
    /// The text screen and, under it, the sounds played since the last screen (the speaker's
    /// stand-in) and the dialogs waiting for an answer.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder(Host.Print());
        List<string> sounds = new List<string>();
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            int heard;
            soundsHeard.TryGetValue(source, out heard);
            for (int i = heard; i < source.PlayedClips.Count; i++)
                sounds.Add(source.PlayedClips[i] == null ? "(none)" : source.PlayedClips[i].name);
            soundsHeard[source] = source.PlayedClips.Count;
        }
        if (sounds.Count > 0)
            screen.Append("Sounds: ").Append(string.Join(", ", sounds)).Append('\n');
        foreach (AndroidDialog dialog in AndroidDialog.Open)
            screen.Append("Dialog \"").Append(dialog.Title).Append("\": ").Append(dialog.Message).Append(" [yes/no]\n");
        return screen.ToString();
    }

    static readonly Dictionary<AudioSource, int> soundsHeard = new Dictionary<AudioSource, int>();
}
