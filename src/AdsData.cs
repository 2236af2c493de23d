/*
 * Decides whether an interstitial ad may be shown for a score, using thresholds, chances and a
 * minimum play time loaded from a remote-style dictionary. UpdateInterstitialData fills the
 * threshold and chance arrays as index-paired lists, and CanShowInterstitial reads them together
 * with GameDataManager's play time.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdsData : MonoBehaviour
{

    //广告访问纪录
    public int[] interstitialConditions;
    public int[] interstitialAppearProbaility;
    public int showInterstitialDuration = 1;

    public bool CanShowInterstitial(int score)
    {
        int playTime = HESingleton<GameDataManager>.Instance.GetPlayTime();
        // The day count is multiplied by 86400, the seconds in a day, before comparing with
        // GetPlayTime; until play time passes that, no ad is allowed.
        if (showInterstitialDuration * 86400 < playTime)
        {
            // Scans from the last threshold down, and the first one the score reaches decides
            // alone. Random.Range(1, 100) on ints yields 1 to 99, so a chance of 30 passes for 29
            // of 99 values.
            for (int i = interstitialConditions.Length - 1; i >= 0; i--)
            {
                if (score >= interstitialConditions[i])
                {
                    if (Random.Range(1, 100) < interstitialAppearProbaility[i])
                    {
                        return true;
                    }
                    else return false;
                }
            }
        }
        return false;
    }

    public void UpdateInterstitialData(Dictionary<string, object> data)
    {
        // A missing key throws from the indexer, and a value that is not a List<object> becomes
        // null through "as" and makes the foreach throw.
        showInterstitialDuration = System.Convert.ToInt32(data["interstitialOpenDay"]);
        var values = data["interstitialScore"] as List<object>;
        var interstitialScore = new List<int>();
        foreach (var item in values)
        {
            interstitialScore.Add(System.Convert.ToInt32(item));
        }

        interstitialConditions = interstitialScore.ToArray();

        values = data["interstitialRate"] as List<object>;
        var interstitialRate = new List<int>();
        foreach (var item in values)
        {
            interstitialRate.Add(System.Convert.ToInt32(item));
        }

        interstitialAppearProbaility = interstitialRate.ToArray();
    }
}
