/*
 * Loads the current language's table once, on the first Get, and keeps it until the language
 * changes. Setting language drops that cache, makes every XLocalize in the scene reload its key,
 * then raises OnLanguageChange.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Localized texts. Each language has a plain "key=value" table under Resources named after the
/// language, e.g. Localization_English.txt. A language without a table falls back to English, and a
/// missing key comes back as itself.
/// </summary>
public static class XLocalization
{
    public delegate void LanguageAction();
    public static event LanguageAction OnLanguageChange;

    private const string DefaultLanguage = "Localization_English";
    private static string currentLanguage = DefaultLanguage;
    private static Dictionary<string, string> table;

    public static string language
    {
        get
        {
            return currentLanguage;
        }
        set
        {
            currentLanguage = value;
            // Cleared first so that lookups after the switch read the new language's table, not
            // the cached one.
            table = null;
            foreach (XLocalize XL in Object.FindObjectsOfType(typeof(XLocalize)))
            {
                XL.LoadKey();
            }
            if (OnLanguageChange != null)
                OnLanguageChange();
        }
    }

    public static string Get(GameObject GO, string key)
    {
        if (table == null)
            table = LoadTable(currentLanguage) ?? LoadTable(DefaultLanguage) ?? new Dictionary<string, string>();

        string value;
        if (table.TryGetValue(key, out value))
            return value;
        return key;
    }

    public static string getLanguageName(string languageKey)
    {
        // For example, "Localization_German" gives "German".
        return languageKey.Replace("Localization_", string.Empty);
    }

    static Dictionary<string, string> LoadTable(string languageKey)
    {
        TextAsset Table = Resources.Load<TextAsset>(languageKey);
        if (Table == null)
            return null;

        Dictionary<string, string> Entries = new Dictionary<string, string>();
        foreach (string Line in Table.text.Split('\n'))
        {
            int Separator = Line.IndexOf('=');
            // Lines without '=' or starting with '=' are skipped, and a repeated key keeps its
            // last value. Trim also strips the '\r' of CRLF lines, so "Play = Start\r" gives
            // "Play" and "Start".
            if (Separator > 0)
                Entries[Line.Substring(0, Separator).Trim()] = Line.Substring(Separator + 1).Trim();
        }
        return Entries;
    }
}
