/*
 * Gives access to the in-game panel and guards special food effects so that only one shows at a
 * time.
 */
using UnityEngine;

public class UIManager : HESingleton<UIManager>
{
    [SerializeField]
    private PanelInGame m_PanelInGame;

    public PanelInGame PanelInGame
    {
        get
        {
            return m_PanelInGame;
        }
    }

    public void GameStart()
    {
        m_PanelInGame.Show();
    }

    public void ShowMiss()
    {
        m_PanelInGame.ShowMissAtPos();
    }

    public void ShowSpecialFoodEffect(ESpecialFoodEffect effect)
    {
        // A second effect requested while one is showing is dropped, not queued; HideDelicous
        // clears the flag, which GuidManager's CanPlay also waits on.
        if (GameContext.InShowSpecialEffect)
        {
            return;
        }

        GameContext.InShowSpecialEffect = true;
        m_PanelInGame.ShowSpecialFoodEffect(effect);
    }

    public void HideDelicous()
    {
        GameContext.InShowSpecialEffect = false;
        m_PanelInGame.HideSpecialFoodEffect();
    }

    public void ShowAddFourScores()
    {
        m_PanelInGame.ShowAddFourScores();
    }

}
