using System.Collections;
using System.Collections.Generic;
using System.Text;
using AmfData;

/// <summary>
/// Request and response codec of HEHTTPChannel. The wire format is UTF-8 JSON: a request is the
/// CMixArray [header, [{method, params}]] written as nested JSON arrays and objects by HEJson, a
/// response is JSON text.
/// </summary>
public static class HEPostDataConvertor
{
    public static byte[] ConvertorD(CMixArray data)
    {
        return Encoding.UTF8.GetBytes(HEJson.Encode(ToPlain(data)));
    }

    /// <summary>
    /// False for no data (no response) or empty data.
    /// </summary>
    public static bool ValidateReponseData(byte[] data)
    {
        return data != null && data.Length > 0;
    }

    public static string ConvertorU(byte[] data)
    {
        if (data == null)
        {
            return string.Empty;
        }
        return Encoding.UTF8.GetString(data);
    }

    /// <summary>
    /// CMixArrays, at any depth, become lists, so HEJson writes them as arrays.
    /// </summary>
    private static object ToPlain(object value)
    {
        CMixArray mixArray = value as CMixArray;
        if (mixArray != null)
        {
            List<object> list = new List<object>();
            for (int i = 0; i < mixArray.Count; i++)
            {
                list.Add(ToPlain(mixArray[i]));
            }
            return list;
        }

        IDictionary dict = value as IDictionary;
        if (dict != null)
        {
            Dictionary<string, object> plain = new Dictionary<string, object>();
            foreach (DictionaryEntry entry in dict)
            {
                plain[entry.Key.ToString()] = ToPlain(entry.Value);
            }
            return plain;
        }
        return value;
    }
}
