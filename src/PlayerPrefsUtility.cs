/*
 * Reads and writes ints, bools and dictionaries in PlayerPrefs, with a bool kept as the int 1 or
 * 0. A dictionary is kept as one string; its keys and values pass through invariant-culture text
 * and URI escaping, so commas and colons inside them survive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>PlayerPrefsのユーティリティ</summary>
public static class PlayerPrefsUtility
{
    public static int Load(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static bool Load(string key, bool defaultValue)
    {
        // Any stored value other than 1, such as 2, reads back as false.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void Save(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>Empty when nothing is stored.</summary>
    public static Dictionary<TKey, TValue> LoadDict<TKey, TValue>(string key)
    {
        var dict = new Dictionary<TKey, TValue>();
        var text = PlayerPrefs.GetString(key, string.Empty);
        if(text.IsNullOrEmpty())
        {
            return dict;
        }
        // Each entry is "key:value", both escaped, entries joined by ",".
        foreach(var entry in text.Split(','))
        {
            // Escaping turns ':' and ',' inside keys and values into %3A and %2C, so each entry
            // splits into exactly two parts.
            var pair = entry.Split(':');
            // A repeated key keeps its last value.
            dict[FromText<TKey>(pair[0])] = FromText<TValue>(pair[1]);
        }
        return dict;
    }

    public static void SaveDict<TKey, TValue>(string key, Dictionary<TKey, TValue> dict)
    {
        var entries = new List<string>();
        foreach(var pair in dict)
        {
            entries.Add(ToText(pair.Key) + ":" + ToText(pair.Value));
        }
        // An empty dictionary is saved as an empty string, which LoadDict reads back as an empty
        // dictionary.
        PlayerPrefs.SetString(key, string.Join(",", entries.ToArray()));
    }

    private static string ToText(object value)
    {
        // "R" keeps every digit of a float, so it reads back exactly.
        var text = (value is float || value is double) ? ((IFormattable)value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        return Uri.EscapeDataString(text);
    }

    private static T FromText<T>(string text)
    {
        // T must be a type Convert.ChangeType can build from a string, such as int, float, bool or
        // string; text that does not parse throws.
        return (T)Convert.ChangeType(Uri.UnescapeDataString(text), typeof(T), CultureInfo.InvariantCulture);
    }
}
