/*
 * Keeps a food's upper and lower sprites translucent and pulsing until it is first hit, then makes
 * them fully opaque.
 */
using UnityEngine;
using DG.Tweening;

public class CalabashSixthBrotherController : MonoBehaviour
{
    private SpriteRenderer m_UpperSpriteRenderer;
    private SpriteRenderer m_DownSpriteRenderer;

    private void Awake()
    {
        m_UpperSpriteRenderer = transform.GetChild(0).Find("upper").GetComponent<SpriteRenderer>();
        m_DownSpriteRenderer = transform.GetChild(0).Find("down").GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        // The alpha starts at 0.2, and the tween then runs to 0.6 over one second and back without
        // end.
        ChangeAlpha(0.2f);
        ChangeAlpahContinuelly();
        GetComponent<FoodController>().BeHit += OnBeHit;
    }

    private void ChangeAlpha(float targetValue = 1)
    {
        Color upperColor = m_UpperSpriteRenderer.color;
        upperColor.a = targetValue;
        m_UpperSpriteRenderer.color = upperColor;
        Color downColor = m_DownSpriteRenderer.color;
        downColor.a = targetValue;
        m_DownSpriteRenderer.color = downColor;
    }

    private void OnBeHit(object sender, int i)
    {
        // The tweens are killed first; otherwise the running fade would overwrite the alpha of 1
        // on its next update. Unsubscribing makes this handler run only once.
        StopChangeAlpahContinuelly();
        ChangeAlpha(1);
        GetComponent<FoodController>().BeHit -= OnBeHit;
    }

    private void ChangeAlpahContinuelly()
    {
        m_UpperSpriteRenderer.DOFade(0.6f, 1).SetLoops(-1, LoopType.Yoyo);
        m_DownSpriteRenderer.DOFade(0.6f, 1).SetLoops(-1, LoopType.Yoyo);
    }

    private void StopChangeAlpahContinuelly()
    {
        m_UpperSpriteRenderer.DOKill();
        m_DownSpriteRenderer.DOKill();
    }
}
