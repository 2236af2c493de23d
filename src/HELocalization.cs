using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Localized strings. The table of a language is read from
/// &lt;AppContext.BaseDirectory&gt;/Data/Localization/&lt;code&gt;.json (a flat {"key": "text"} object) when it
/// is first needed; codes are en-US, zh-CN, zh-TW and ja-JP. A missing file or key falls back to
/// en-US, then to the key itself.
/// </summary>
public class HELocalization : HESingleton<HELocalization>
{
    private const string DefaultLanguage = "en-US";

    private string m_Language = DefaultLanguage;
    private Dictionary<string, Dictionary<string, string>> m_Tables = new Dictionary<string, Dictionary<string, string>>();

    public void SetLanguage(string code)
    {
        m_Language = string.IsNullOrEmpty(code) ? DefaultLanguage : code;
    }

    public string GetCurrentLanguage()
    {
        return m_Language;
    }

    /// <summary>
    /// With arguments, the text's {0} and {1} are filled with them; an argument that is itself a
    /// key is translated first.
    /// </summary>
    public string Translate(string key, string arg1 = null, string arg2 = null)
    {
        string text = Lookup(key);
        if (text == null)
        {
            text = key ?? string.Empty;
        }
        if (arg1 == null && arg2 == null)
        {
            return text;
        }

        try
        {
            return string.Format(text, TranslateArg(arg1), TranslateArg(arg2));
        }
        catch (FormatException)
        {
            return text;
        }
    }

    private string TranslateArg(string arg)
    {
        if (arg == null)
        {
            return string.Empty;
        }
        string text = Lookup(arg);
        return text ?? arg;
    }

    private string Lookup(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return null;
        }
        string text;
        if (GetTable(m_Language).TryGetValue(key, out text))
        {
            return text;
        }
        if (m_Language != DefaultLanguage && GetTable(DefaultLanguage).TryGetValue(key, out text))
        {
            return text;
        }
        return null;
    }

    private Dictionary<string, string> GetTable(string code)
    {
        Dictionary<string, string> table;
        if (m_Tables.TryGetValue(code, out table))
        {
            return table;
        }

        table = new Dictionary<string, string>();
        string path = Path.Combine(AppContext.BaseDirectory, "Data", "Localization", code + ".json");
        try
        {
            if (File.Exists(path))
            {
                Dictionary<string, string> loaded = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
                if (loaded != null)
                {
                    table = loaded;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Localization " + path + ": " + e.Message);
        }
        m_Tables[code] = table;
        return table;
    }
}
