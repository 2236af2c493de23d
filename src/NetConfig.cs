/*
 * GetAppConfig queues one config.getAppConfig request with no parameters. The queue's answer
 * callback decodes the response with HEJson, and IsAppConfig picks the success or the fail
 * callback. NetConfig keeps no result itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Remote app config (the interstitial settings), fetched from the config gateway through
/// HEHTTPQueue. The callback gets ("success", data) when the answer holds interstitialOpenDay,
/// interstitialScore and interstitialRate, otherwise ("fail", null).
/// </summary>
public class NetConfig
{
    public const string ConfigUrl = "https://config.example/gateway.php";
    private const string GetAppConfigMethod = "config.getAppConfig";

    private static NetConfig m_Instance;

    /// <summary>
    /// One queue and one header serve every call made through the lazily created Instance.
    /// </summary>
    private HEHTTPQueue m_Queue = new HEHTTPQueue();
    private HEHTTPHeader m_Header = new HEHTTPHeader();

    public static NetConfig Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new NetConfig();
            }
            return m_Instance;
        }
    }

    public void GetAppConfig(Action<string, Dictionary<string, object>> callback)
    {
        m_Queue.AddHTTPQueue(ConfigUrl, m_Header, GetAppConfigMethod, null, (status, response) =>
        {
            Dictionary<string, object> data = null;
            if (status == (int)HttpStatus.HttpOk)
            {
                // A non-OK status, invalid JSON or a top-level array leaves data null, which
                // IsAppConfig turns into "fail".
                data = HEJson.Decode(response) as Dictionary<string, object>;
            }

            if (IsAppConfig(data))
            {
                callback("success", data);
            }
            else
            {
                Debug.Log("GetAppConfig failed: " + status);
                callback("fail", null);
            }
        });
    }

    private static bool IsAppConfig(Dictionary<string, object> data)
    {
        // interstitialOpenDay must be a number: long for 3 or double for 3.5, as HEJson decodes
        // them. The other two must be arrays, and their items are not checked.
        return data != null
            && data.ContainsKey("interstitialOpenDay")
            && (data["interstitialOpenDay"] is long || data["interstitialOpenDay"] is double)
            && data.ContainsKey("interstitialScore") && data["interstitialScore"] is List<object>
            && data.ContainsKey("interstitialRate") && data["interstitialRate"] is List<object>;
    }
}
