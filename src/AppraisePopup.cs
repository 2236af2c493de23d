/*
 * A review prompt shown during play. Showing it activates the object and turns off the top bar's
 * pause control, and hiding it does the reverse. The first two buttons open an outside page, mark
 * the game as appraised through GameDataManager and move on to the game-over screen. The third
 * button and Escape both run DoClose, which counts one more showing of the prompt and then opens
 * either the new-achievement view or the game-over screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AppraisePopup : HEBaseUI
{
    /// <summary>
    /// Hiding turns pause back on after DidShowUI turned it off, so the two methods must stay
    /// paired.
    /// </summary>
    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
        HEUIManager<UIDirector>.Instance.topHead.EnablePause();
    }

    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
        HEUIManager<UIDirector>.Instance.topHead.DisablePause();
        HEGspKit.DC101("reviews", "hit_pop_reviews_0", string.Empty);
    }

    protected override void InitUI()
    {
        
    }

    protected override void OnClickButtons(GameObject sender)
    {
        HESingleton<AudioManager>.Instance.PlayBtnClickEffect();
        // Cases match the clicked object's name; any other name falls through and does nothing.
        switch (sender.name)
        {
            case "Button01":
                HEUIManager<UIDirector>.Instance.HideInGamePopup(UIDirector.UIType.AppraisePopup);
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.beltedor.Alien");
                HESingleton<GameDataManager>.Instance.Appraised();
                HEUIManager<UIDirector>.Instance.ShowUI(UIDirector.UIType.GameOverUI);
                HEGspKit.DC101("reviews", "hit_pop_reviews_1", string.Empty);
                break;
            case "Button02":
                HEUIManager<UIDirector>.Instance.HideInGamePopup(UIDirector.UIType.AppraisePopup);
                // One of two social pages is chosen by whether the language is simplified Chinese;
                // both paths then mark the game as appraised, just like Button01.
                if (Utils.IsChineseSimplified())
                {
                    Application.OpenURL(AppConfig.SinaUrl);
                }
                else
                {
                    Application.OpenURL(AppConfig.FacebookUrl);
                }
                HESingleton<GameDataManager>.Instance.Appraised();
                HEUIManager<UIDirector>.Instance.ShowUI(UIDirector.UIType.GameOverUI);
                HEGspKit.DC101("reviews", "hit_pop_reviews_2", string.Empty);
                break;
            case "Button03":
                DoClose();
                break;
        }
    }

    /// <summary>
    /// Closing does not mark the game as appraised; it adds one to the show count instead. A
    /// non-empty list of first-completed achievements then wins over the game-over screen.
    /// </summary>
    private void DoClose()
    {
        HEUIManager<UIDirector>.Instance.HideInGamePopup(UIDirector.UIType.AppraisePopup);
        HESingleton<GameDataManager>.Instance.AddAppraiseShowTimes();
        HEGspKit.DC101("reviews", "hit_pop_reviews_3", string.Empty);
        List<GameAchievement.AchievementItem> firstComplete = HESingleton<GameAchievement>.Instance.GetFirstCompleteArchievement();
        if (firstComplete.Count > 0)
        {
            Debug.Log("Show New Achievement");
            HEUIManager<UIDirector>.Instance.ShowNewAchievement();
        }
        else
        {
            HEUIManager<UIDirector>.Instance.ShowUI(UIDirector.UIType.GameOverUI);
        }
    }

    /// <summary>
    /// Escape takes the same path as Button03.
    /// </summary>
    public override void OnClickEscapeButton()
    {
        DoClose();
    }
}
