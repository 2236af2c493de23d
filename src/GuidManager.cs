/*
 * Shows each first-time guide popup, and once SetGuide marks a guide it is not shown again. Every
 * public ShowFirst method records the current play count and starts a coroutine that waits a fixed
 * delay, then polls every 0.2 s until CanPlay allows it. The popup opens only if the game is still
 * in play, the play count is unchanged (the same round) and the guide is not yet marked. The guide
 * is marked before its popup is shown.
 */
using UnityEngine;
using System.Collections;

public class GuidManager : HESingleton<GuidManager>
{

    public void ShowFirstInGame()
    {
        // Capturing the play count now lets the coroutine drop the popup if a new round starts
        // before it fires.
        int playTimes = HESingleton<GameDataManager>.Instance.GetPlayTimes();
        StartCoroutine(ShowFirstInGameForInvoke(playTimes));
    }

    public void ShowFirstMiss()
    {
        int playTimes = HESingleton<GameDataManager>.Instance.GetPlayTimes();
        StartCoroutine(ShowFirstMissForInvoke(playTimes));
    }

    public void ShowFirstGolden()
    {
        int playTimes = HESingleton<GameDataManager>.Instance.GetPlayTimes();
        StartCoroutine(ShowFirstGoldenForInvoke(playTimes));
    }

    public void ShowFirstYum()
    {
        int playTimes = HESingleton<GameDataManager>.Instance.GetPlayTimes();
        StartCoroutine(ShowFirstYumForInvoke(playTimes));
    }

    public void ShowFirstAddLife()
    {
        int playTimes = HESingleton<GameDataManager>.Instance.GetPlayTimes();
        StartCoroutine(ShowFirstAddLifeForInvoke(playTimes));
    }

    public void ShowFirstPocket()
    {
        int playTimes = HESingleton<GameDataManager>.Instance.GetPlayTimes();
        StartCoroutine(ShowFirstPocketForInvoke(playTimes));
    }

    private IEnumerator ShowFirstInGameForInvoke(int playTimes)
    {
        // This one has no initial delay; GameStartDelay sets InGame and idle chopsticks before
        // calling it, so it can pass straight through.
        while (CanPlay() == false)
        {
            yield return new WaitForSeconds(0.2f);
        }
        if ((GameContext.InGame) && playTimes == HESingleton<GameDataManager>.Instance.GetPlayTimes() && !HESingleton<GameDataManager>.Instance.IsGuided(GuideType.FirstPlayGame))
        {
            Debug.Log("True ShowFirstInGame");
            HESingleton<GameDataManager>.Instance.SetGuide(GuideType.FirstPlayGame);
            HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.FirstPlayGamePopup);
        }
    }

    private IEnumerator ShowFirstMissForInvoke(int playTimes)
    {
        // WaitForSeconds uses scaled time, so slow motion at 0.2 stretches this 0.7 s to 3.5 real
        // seconds, and a pause stops it.
        yield return new WaitForSeconds(0.7f);
        while (CanPlay() == false)
        {
            yield return new WaitForSeconds(0.2f);
        }
        // If the round ended while waiting, InGame is false and the guide stays unmarked, so it
        // can still show in a later round.
        if ((GameContext.InGame) && playTimes == HESingleton<GameDataManager>.Instance.GetPlayTimes() && !HESingleton<GameDataManager>.Instance.IsGuided(GuideType.FirstMiss))
        {
            Debug.Log("True ShowFirstMiss");
            HESingleton<GameDataManager>.Instance.SetGuide(GuideType.FirstMiss);
            HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.FirstMissPopup);
        }
    }

    private IEnumerator ShowFirstGoldenForInvoke(int playTimes)
    {
        yield return new WaitForSeconds(1.5f);
        while (CanPlay() == false)
        {
            yield return new WaitForSeconds(0.2f);
        }
        if ((GameContext.InGame) && playTimes == HESingleton<GameDataManager>.Instance.GetPlayTimes() && !HESingleton<GameDataManager>.Instance.IsGuided(GuideType.FirstGolden))
        {
            Debug.Log("True ShowFirstGolden");
            HESingleton<GameDataManager>.Instance.SetGuide(GuideType.FirstGolden);
            HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.FirstGoldenPopup);
        }
    }

    private IEnumerator ShowFirstYumForInvoke(int playTimes)
    {
        yield return new WaitForSeconds(0.9f);
        while (CanPlay() == false)
        {
            yield return new WaitForSeconds(0.2f);
        }
        if ((GameContext.InGame) && playTimes == HESingleton<GameDataManager>.Instance.GetPlayTimes() && !HESingleton<GameDataManager>.Instance.IsGuided(GuideType.FirstYum))
        {
            Debug.Log("True ShowFirstYum");
            HESingleton<GameDataManager>.Instance.SetGuide(GuideType.FirstYum);
            HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.FirstYumPopup);
        }
    }

    private IEnumerator ShowFirstAddLifeForInvoke(int playTimes)
    {
        yield return new WaitForSeconds(1.1f);
        while (CanPlay() == false)
        {
            yield return new WaitForSeconds(0.2f);
        }
        if ((GameContext.InGame) && playTimes == HESingleton<GameDataManager>.Instance.GetPlayTimes() && !HESingleton<GameDataManager>.Instance.IsGuided(GuideType.FirstAddLife))
        {
            Debug.Log("True ShowFirstAddLife");
            HESingleton<GameDataManager>.Instance.SetGuide(GuideType.FirstAddLife);
            HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.FirstAddLifePopup);
        }
    }

    private IEnumerator ShowFirstPocketForInvoke(int playTimes)
    {
        yield return new WaitForSeconds(0.9f);
        while (CanPlay() == false)
        {
            yield return new WaitForSeconds(0.2f);
        }
        if ((GameContext.InGame) && playTimes == HESingleton<GameDataManager>.Instance.GetPlayTimes() && !HESingleton<GameDataManager>.Instance.IsGuided(GuideType.FirstPocket))
        {
            Debug.Log("True ShowFirstAddLife");
            HESingleton<GameDataManager>.Instance.SetGuide(GuideType.FirstPocket);
            HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.FirstPocketPopup);
        }
    }

    /// <summary>
    /// UIManager.ShowSpecialFoodEffect sets InShowSpecialEffect and HideDelicous clears it;
    /// SlowMotionManager sets InSlowMotion; GameManager.GameStartDelay makes the chopsticks idle.
    /// So a popup waits out each of those moments.
    /// </summary>
    private bool CanPlay()
    {
        if (GameContext.InShowSpecialEffect)
        {
            return false;
        }
        if (HESingleton<SlowMotionManager>.Instance.InSlowMotion)
        {
            return false;
        }
        if (GameContext.ChopStickStatus != EChopStickStatus.IDLE)
        {
            return false;
        }

        return true;
    }
}
