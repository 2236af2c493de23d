using System;
using UnityEngine;

/// <summary>
/// Game-over tips by score: the last entry whose minScore is at most the score gives a random tip
/// (a localization key). Entries are listed by ascending minScore.
/// </summary>
public class DieDialogData : MonoBehaviour
{
    [Serializable]
    public class DieTip
    {
        public int minScore;
        public string[] tips;
    }

    public DieTip[] dieTips;

    public string GetDieTip(int score)
    {
        DieTip match = null;
        if (dieTips != null)
        {
            foreach (DieTip tip in dieTips)
            {
                if (tip != null && tip.minScore <= score)
                {
                    match = tip;
                }
            }
        }
        if (match == null || match.tips == null || match.tips.Length == 0)
        {
            return string.Empty;
        }
        return match.tips[UnityEngine.Random.Range(0, match.tips.Length)];
    }
}
