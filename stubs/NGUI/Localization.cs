// Stand-in for NGUI's Localization (store package, not available here): a key/language table from a CSV the host loads; the language is kept in PlayerPrefs "Language".
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    private static string[] _languages;
    private static Dictionary<string, string[]> _dictionary = new Dictionary<string, string[]>();
    private static string _language;
    private static int _languageIndex = -1;

    // Null until a CSV is loaded.
    public static string[] knownLanguages { get { return _languages; } }

    public static string language
    {
        get
        {
            if (string.IsNullOrEmpty(_language))
            {
                _language = PlayerPrefs.GetString("Language", "English");
                _languageIndex = _languages == null ? -1 : System.Array.IndexOf(_languages, _language);
            }
            return _language;
        }
        set
        {
            if (string.IsNullOrEmpty(value) || value == _language)
            {
                return;
            }
            int index = _languages == null ? -1 : System.Array.IndexOf(_languages, value);
            // Once a table is loaded only its languages can be chosen; before that the choice is just kept.
            if (_languages != null && index < 0)
            {
                return;
            }
            _language = value;
            _languageIndex = index;
            PlayerPrefs.SetString("Language", value);
        }
    }

    // Host side: loads a CSV whose header row is "KEY,Language1,Language2,..." and whose other rows are "key,text1,text2,...";
    // null or empty text clears the table and the chosen language (read again from PlayerPrefs on next use).
    public static void LoadCSV(string csvText)
    {
        _dictionary = new Dictionary<string, string[]>();
        _languages = null;
        _languageIndex = -1;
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
        for (int i = 1; i < rows.Count; i++)
        {
            List<string> row = rows[i];
            if (row.Count == 0 || string.IsNullOrEmpty(row[0]))
            {
                continue;
            }
            string[] values = new string[_languages.Length];
            for (int j = 0; j < values.Length; j++)
            {
                values[j] = j + 1 < row.Count ? row[j + 1] : string.Empty;
            }
            _dictionary[row[0]] = values;
        }
        if (!string.IsNullOrEmpty(_language))
        {
            _languageIndex = System.Array.IndexOf(_languages, _language);
        }
    }

    // The key's text in the current language, or the key itself when there is none.
    public static string Get(string key)
    {
        // Reading language picks up the saved choice on first use.
        if (language == null)
        {
            return key;
        }
        string[] values;
        if (key != null && _languageIndex >= 0 && _dictionary.TryGetValue(key, out values) && values[_languageIndex].Length > 0)
        {
            return values[_languageIndex];
        }
        return key;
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
