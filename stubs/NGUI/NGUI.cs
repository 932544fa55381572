// Stand-in for the NGUI parts the scripts call: UIPopupList, EventDelegate and Localization, whose
// known languages are the first row (after KEY) of the game's Resources/Localization dictionary.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string selected;

    public string value
    {
        get { return selected; }
        set
        {
            if (selected == value) return;
            selected = value;
            current = this;
            foreach (EventDelegate d in onChange.ToList()) d.callback();
        }
    }

    public void Clear() { items.Clear(); }

    /// <summary>The player picks an entry of the open list (the host's call).</summary>
    public void Select(string item)
    {
        if (items.Contains(item)) value = item;
    }
}

public class EventDelegate
{
    public delegate void Callback();
    internal readonly Callback callback;
    EventDelegate(Callback callback) { this.callback = callback; }

    /// <summary>
    /// Every call adds a new delegate here, even for a callback already in the list; NGUI returns
    /// the existing delegate for a duplicate callback.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }
}

public static class Localization
{
    static string[] languages;

    public static string[] knownLanguages
    {
        get
        {
            TextAsset dictionary = languages == null ? Resources.Load("Localization") as TextAsset : null;
            if (dictionary != null) languages = dictionary.text.Split('\n')[0].Trim().Split(',').Skip(1).ToArray();
            return languages;
        }
    }

    public static string language
    {
        get { return PlayerPrefs.GetString("Language", knownLanguages?[0]); }
        set
        {
            if (Array.IndexOf(knownLanguages, value) < 0) return;
            PlayerPrefs.SetString("Language", value);
            Host.Print("[language] " + value);
        }
    }
}
