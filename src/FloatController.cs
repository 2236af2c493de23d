/*
 * Drives a food's rise, idle and sink through animation events. The three handlers share one
 * OnAnimationEvent subscription, and each acts only on its own message code. When the rise ends,
 * the food idles for m_IdleUpTime, after which CanSink is set for the life-circle polling to read.
 * A sink then plays the out animation, and when it finishes the generator replaces the food. Init
 * must run after FoodController has assigned this script, since it reads that controller from the
 * parent.
 */
using DG.Tweening;
using UnityEngine;

public enum EFloatStatus
{
    IN_UP,
    IDLE_UP,
    IN_DOWN,
    IDLE_DOWN
}

public class FloatController : MonoBehaviour
{
    [SerializeField]
    private float m_IdleUpTime;
    private float m_MinFloatTime = 1.5f; 
    [HideInInspector]
    public bool CanSink;
    public EFloatStatus FloatStatus;
    private Transform m_Transform;
    private FoodController m_FoodController;
    private AnimationEventSystem m_AnimationEventSystem;

    public void Init()
    {
        m_Transform = transform;
        m_FoodController = GetComponentInParent<FoodController>();
        m_AnimationEventSystem = GetComponentInChildren<AnimationEventSystem>();
        ComputeFloatTime();
        FloatStatus = EFloatStatus.IN_UP;
        RegistAnims();
    }

    public void AfterRise(AnimationEventArgs args)
    {
        // A dead food ignores the end of its rise, so no idle timer, shine or guide starts for it.
        if (args.message == 503)
        {
            if (m_FoodController.IsDead)
                return;
            Resume();
            FloatStatus = EFloatStatus.IDLE_UP;
            // CanSink becomes true only after the idle time, so normal foods cannot sink earlier.
            Invoke("SetCanSink", m_IdleUpTime);
            m_FoodController.StartFloatIdle(m_IdleUpTime);
            HESingleton<FoodGenerator>.Instance.PlayFoodAppearSound();

            if(m_FoodController.FoodType == EFoodType.RedPacket )
            {
                Debug.Log("ShowFirstPocket");
                HESingleton<GuidManager>.Instance.ShowFirstPocket();

            } else if(m_FoodController.FoodType == EFoodType.GoldenDumpling)
            {
                Debug.Log("ShowFirstGolden");
                HESingleton<GuidManager>.Instance.ShowFirstGolden();
            }
            else if (m_FoodController.FoodType == EFoodType.AddLifeFood)
            {
                Debug.Log("ShowFirstAddLife");
                HESingleton<GuidManager>.Instance.ShowFirstAddLife();
            }
        }
    }

    public void Sink()
    {
        if (m_FoodController.IsDead)
            return;
        m_FoodController.m_FoodAnimControllerScript.Play("FoodModeOut");
    }

    public void AfterSink(AnimationEventArgs args)
    {
        if (args.message == 501)
        {
            FloatStatus = EFloatStatus.IN_DOWN;
        }
    }

    public void SinkComplete(AnimationEventArgs args)
    {
        //下沉完成
        if (args.message == 502)
        {
            // The food leaves the Foods list before DestroyOneAndProduceOne receives it.
            HESingleton<FoodGenerator>.Instance.Foods.Remove(m_FoodController.gameObject);
            HESingleton<FoodGenerator>.Instance.DestroyOneAndProduceOne(m_FoodController.gameObject);
        }
    }

    public void Stop()
    {
        // This cancels a pending SetCanSink, so a hit food never becomes sinkable.
        CancelInvoke("SetCanSink");
    }

    public void Pause()
    {
        if (m_FoodController.IsDead)
            return;
        m_FoodController.m_FoodAnimControllerScript.StopAnim();
    }

    public void Resume()
    {
        m_FoodController.m_FoodAnimControllerScript.ResumeAnim();
    }

    public void SetFloatIdleUpTime(float time)
    {
        m_IdleUpTime = time;
    }

    //计算出浮上的时间
    private void ComputeFloatTime()
    {
        // This raises the idle time to at least GameManager.FloatMinTime; for example, 1 with a
        // minimum of 2 becomes 2, while 3 stays 3.
        m_IdleUpTime = m_IdleUpTime < HESingleton<GameManager>.Instance.FloatMinTime ? HESingleton<GameManager>.Instance.FloatMinTime : m_IdleUpTime;
    }

    private void RegistAnims()
    {
        m_AnimationEventSystem.OnAnimationEvent += AfterRise;
        m_AnimationEventSystem.OnAnimationEvent += AfterSink;
        m_AnimationEventSystem.OnAnimationEvent += SinkComplete;
    }

    private void SetCanSink()
    {
        CanSink = true;
    }
}
