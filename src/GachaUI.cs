/*
 * Plays the gacha animation screen and reacts to events its animation raises through
 * AnimationEventSystem. One event value applies the gacha result and opens NewFoodPopup, another
 * closes this screen, and a third plays the gacha sound. Buttons and escape presses do nothing
 * here.
 */
using UnityEngine;

public class GachaUI : HEBaseUI
{
    Animator m_Animator;
    AnimationEventSystem m_AnimationEventSystem;

    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
    }
    
    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
        // Passes the sibling index just below this UI to ChangeBackgroundZOrder.
        HEUIManager<UIDirector>.Instance.ChangeBackgroundZOrder(transform.GetSiblingIndex() - 1);
    }

    protected override void InitUI()
    {
        m_Animator = GetComponent<Animator>();
        m_AnimationEventSystem = GetComponent<AnimationEventSystem>();
        // Without an AnimationEventSystem on the same object no events are handled, so the popup
        // never opens and the screen never closes itself.
        if (m_AnimationEventSystem != null)
        {
            m_AnimationEventSystem.OnAnimationEvent += OnAnimationComplete;
        }
    }

    protected override void OnClickButtons(GameObject sender)
    {
        
    }

    private void OnAnimationComplete(AnimationEventArgs args)
    {
        switch (args.message)
        {
            case 100:
                // The popup's fields are set before ShowPopup. A locked food is unlocked and shown
                // as new, and the unlock counter is reset; an owned food increments that counter
                // instead. The gacha total rises in both cases.
                string key = HESingleton<GameDataManager>.Instance.gachaData.GetGachaFoodKey();
                NewFoodPopup popup = (NewFoodPopup)HEUIManager<UIDirector>.Instance.GetUI(UIDirector.UIType.NewFoodPopup);
                popup.newFoodKey = key;
                popup.getFromType = NewFoodPopup.FromType.Gacha;
                if (!HESingleton<GameDataManager>.Instance.foodData.IsUnlock(key))
                {
                    HESingleton<GameDataManager>.Instance.foodData.UnlockFood(key);
                    popup.isNew = true;
                    HESingleton<GameDataManager>.Instance.ResetGachaUnlockFoodTimes();
                }
                else
                {
                    popup.isNew = false;
                    HESingleton<GameDataManager>.Instance.AddGachaUnlockFoodTimes();
                }
                HESingleton<GameDataManager>.Instance.AddGachaTimes();
                HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.NewFoodPopup);
                break;
            case 2:
                HEUIManager<UIDirector>.Instance.HidePopup(UIDirector.UIType.GachaUI);
                break;
            case 200:
                HESingleton<AudioManager>.Instance.PlayGachaEffect();
                break;
            default:
                break;
        }
    }

    public override void OnClickEscapeButton()
    {
    }
}
