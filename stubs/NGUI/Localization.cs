// Stand-in for NGUI's Localization (store package, not available here): the languages of a CSV header the host loads; the language is kept in PlayerPrefs "Language".
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    private static string[] _languages;
    private static string _language;

    // Null until a CSV is loaded.
    public static string[] knownLanguages { get { return _languages; } }

    public static string language
    {
        get
        {
            if (string.IsNullOrEmpty(_language))
            {
                _language = PlayerPrefs.GetString("Language", "English");
            }
            return _language;
        }
        set
        {
            if (string.IsNullOrEmpty(value) || value == _language)
            {
                return;
            }
            // Once a table is loaded only its languages can be chosen; before that the choice is just kept.
            if (_languages != null && System.Array.IndexOf(_languages, value) < 0)
            {
                return;
            }
            _language = value;
            PlayerPrefs.SetString("Language", value);
        }
    }

    // Host side: loads a CSV whose header row is "KEY,Language1,Language2,...";
    // null or empty text clears the languages and the chosen language (read again from PlayerPrefs on next use).
    public static void LoadCSV(string csvText)
    {
        _languages = null;
        if (string.IsNullOrEmpty(csvText))
        {
            _language = null;
            return;
        }
        List<List<string>> rows = ParseCSV(csvText);
        if (rows.Count == 0 || rows[0].Count < 2)
        {
            return;
        }
        _languages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
    }

    // RFC 4180 style: commas split fields, double quotes enclose fields with commas, quotes or newlines.
    private static List<List<string>> ParseCSV(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (c == '"')
                {
                    quoted = false;
                }
                else
                {
                    field.Append(c);
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                row.Add(field.ToString());
                field.Length = 0;
            }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                {
                    i++;
                }
                row.Add(field.ToString());
                field.Length = 0;
                AddRow(rows, row);
                row = new List<string>();
            }
            else
            {
                field.Append(c);
            }
        }
        row.Add(field.ToString());
        AddRow(rows, row);
        return rows;
    }

    private static void AddRow(List<List<string>> rows, List<string> row)
    {
        if (row.Count > 1 || row[0].Length > 0)
        {
            rows.Add(row);
        }
    }
}
