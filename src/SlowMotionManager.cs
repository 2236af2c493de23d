/*
 * Runs the slow-motion moment. Game time drops to 0.2, floating foods pause, registered scene
 * items switch mode, and an effect marker and the main camera move to a target point.
 * StopSlowMotion reverses each step and sets time back to 1. RandSlowMotion rolls whether to start
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlowMotionManager : HESingleton<SlowMotionManager>
{
    /// <summary>
    /// Controllers add themselves through Regist and are not removed here.
    /// </summary>
    private List<SlowMotionItemController> m_Scenes = new List<SlowMotionItemController>();
    private Transform m_FocusPoint;
    private GameObject m_Scene;
    private Transform m_SlowEffect;

    [HideInInspector]
    public bool InSlowMotion;

    // Use this for initialization
    void Start()
    {
        m_FocusPoint = GameObject.Find("FocusPoint").transform;
        m_SlowEffect = GameObject.Find("ImgSlowEffect").transform;
        HideSlowEffect();
    }

    public void RandSlowMotion()
    {
        // slow motion for target food
        if (GameContext.IsToGetFood
            && GameContext.ToGetFoodTarget != null
            && GameContext.ToGetFoodTarget.GetComponent<FoodController>().IsFloatIdleUp()
            )
        {
            // Random.Range(0, 100) yields 0 to 99, so this goes on only for 0 to 15, a 16% chance
            // while a target food is floating up.
            if (Random.Range(0, 100) > 15)
            {
                return;
            }

            StartSlowMotion(GameContext.ToGetFoodTarget.transform.position);
        }
        // slow motion for randoms
        else
        {
            // Only 0 to 5 pass, a 6% chance, centred on the fixed FocusPoint.
            if (Random.Range(0, 100) > 5)
            {
                return;
            }
            StartSlowMotion(m_FocusPoint.position);
        }
    }

    public void Regist(SlowMotionItemController t)
    {
        m_Scenes.Add(t);
    }

    public void StartSlowMotion(Vector3 targetPos)
    {
        HESingleton<GameManager>.Instance.PauseFoods();

        InSlowMotion = true;
        // While this holds, WaitForSeconds and Invoke timers elsewhere run five times slower in
        // real time.
        Time.timeScale = 0.2f;
        ShowSlowEffect(targetPos);
        foreach (SlowMotionItemController t in m_Scenes)
        {
            t.StartSlowMotion();
        }

        Camera.main.GetComponent<CameraController>().StartFollow(targetPos);
    }

    public void StopSlowMotion()
    {
        HESingleton<GameManager>.Instance.ResumeFoods();

        InSlowMotion = false;
        Time.timeScale = 1f;
        HideSlowEffect();
        foreach (SlowMotionItemController t in m_Scenes)
        {
            t.StopSlowMotion();
        }

        Camera.main.GetComponent<CameraController>().StopFollow();
    }

    public void ShowSlowEffect(Vector3 pos)
    {
        m_SlowEffect.gameObject.SetActive(true);
        m_SlowEffect.position = pos;
    }

    public void HideSlowEffect()
    {
        m_SlowEffect.gameObject.SetActive(false);
    }
}
