/*
 * Central component of a food. Init finds and initialises the float, move and animation scripts,
 * OnBeHit runs the whole hit sequence, and special foods get a timed shine window during their
 * float idle. IsDead, set on hit, turns later pauses, sinks and shine effects into no-ops. The aim
 * counter is read by the add-life life circle, and foodKey feeds statistics and face choice.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class FoodController : MonoBehaviour
{
    [HideInInspector]
    public bool IsDead;

    [HideInInspector]
    public bool IsSpecial;

    [HideInInspector]
    public EFoodType FoodType;

    [HideInInspector]
    public FloatController m_FloatControllerScript;

    [HideInInspector]
    public MoveController m_MoveControllerScript;


    [HideInInspector]
    public bool IsShine;
    private Transform m_Transform;

    [HideInInspector]
    public FoodGetJudge m_FoodGetJudgeScript;

    [HideInInspector]
    public FoodNormalLifeCircleController m_FoodLifeCircleControllerScript;

    [HideInInspector]
    public FoodAnimController m_FoodAnimControllerScript;

    [HideInInspector]
    public delegate void EventHandler<TEventArgs>(object sender, TEventArgs evtArgs);

    /// <summary>
    /// Raised at the end of a hit with 0 as its argument. Subscribers such as the sixth-brother
    /// controller detach themselves.
    /// </summary>
    [HideInInspector]
    public event EventHandler<int> BeHit;

    private int m_BeAimedTimesByChopSticks = 0;

    private string m_FoodKey;

    public void Init()
    {
        IsShine = false;
        m_Transform = transform;
        m_FloatControllerScript = GetComponentInChildren<FloatController>();
        m_MoveControllerScript = GetComponent<MoveController>();
        m_FoodGetJudgeScript = GetComponentInChildren<FoodGetJudge>();
        m_FoodAnimControllerScript = GetComponent<FoodAnimController>();

        // FloatController.Init runs before the animation script is initialised and needs this
        // controller's fields, so the references are taken first.
        m_FloatControllerScript.Init();
        m_FoodAnimControllerScript.Init();
        m_MoveControllerScript.Init();
    }

    public void OnBeHit()
    {
        m_FloatControllerScript.Stop();
        m_MoveControllerScript.Stop();
        m_FoodAnimControllerScript.Play("FoodModeBite");
        HidePerfect();
        // Reparenting to the arm container makes the food follow the arm. Removing it from Foods
        // takes it out of the generator's list.
        m_Transform.SetParent(GameContext.ArmContainer.transform);
        HESingleton<FoodGenerator>.Instance.Foods.Remove(gameObject);
        // IsDead is set before the colliders are disabled and before FoodFormation runs. IsShine
        // is still untouched here, so FoodFormation and the branch below see the same shine state.
        IsDead = true;
        DisableColliders();
        GetComponent<FoodFormation>().OnHit();
        HESingleton<GameManager>.Instance.HitFood();
        GameContext.CanPickUpComplete = true;
        GameContext.ChopSticksController.PickUpComplete();
        if (BeHit != null)
        {
            BeHit(this, 0);
        }

        if(IsShine)
        {
            HESingleton<UIManager>.Instance.ShowSpecialFoodEffect(ESpecialFoodEffect.Delicious);
            HESingleton<AudioManager>.Instance.PlayPerfectEffect();
            HESingleton<GameDataManager>.Instance.statistics.AddPlayerYum();
        }
        else HESingleton<AudioManager>.Instance.PlayGetFoodEffect();
        // 统计食物被吃
        HESingleton<GameDataManager>.Instance.statistics.AddFoodHit(m_FoodKey);
    }

    public void StartFloatIdle(float floatTime)
    {
        if (!IsSpecial)
            return;
        // The start delay is drawn from 0 up to floatTime minus the shine length, so the shine
        // fits inside the float time. For example, a float time of 5 and a shine of 2 give a delay
        // of 0 to 3.
        float shineTime = GetShieTime();
        float waitTime = floatTime - shineTime;
        float showStartToShineTime = Random.Range(0, waitTime);
        StartCoroutine(Shine(showStartToShineTime, shineTime));
    }

    public void PauseMoveFloat()
    {
        m_MoveControllerScript.Pause();
        m_FloatControllerScript.Pause();
    }

    public void ResumeMoveFloat()
    {
        m_MoveControllerScript.Resume();
        m_FloatControllerScript.Resume();
    }

    public bool IsFloatIdleUp()
    {
        return m_FloatControllerScript.FloatStatus == EFloatStatus.IDLE_UP;
    }

    public void SetFloatTime(float time)
    {
        m_FloatControllerScript.SetFloatIdleUpTime(time);
    }

    public int AddAimedTimes()
    {
        // Returns the count after increasing it, starting at 1 for the first aim.
        m_BeAimedTimesByChopSticks++;
        return m_BeAimedTimesByChopSticks;
    }

    public int GetAimedTimes()
    {
        return m_BeAimedTimesByChopSticks;
    }

    private float GetShieTime()
    {
        // The float overload of Random.Range includes both ends, so this gives 1.5 to 3 seconds.
        return Random.Range(1.5f, 3f);
    }


    private void DisableColliders()
    {
        var collider2Ds = GetComponentsInChildren<PolygonCollider2D>();
        foreach (var collider2D in collider2Ds)
        {
            collider2D.enabled = false;
        }
    }

    private IEnumerator Shine(float waitTime, float shineTime)
    {
        yield return new WaitForSeconds(waitTime);
        IsShine = true;
        ShowPerfect();
        Debug.Log("Show Yummy");
        HESingleton<GuidManager>.Instance.ShowFirstYum();
        // The Yummy marker starts fading 0.25 s before the end, and IsShine stays true through
        // that fade, so a hit during it still scores as shine.
        yield return new WaitForSeconds(shineTime - 0.25f);
        HidePerfect();
        yield return new WaitForSeconds(0.25f);
        IsShine = false;
    }

    private void ShowPerfect()
    {
        if (IsDead)
            return;
        HESingleton<FoodGenerator>.Instance.GenerateYummy(m_Transform);
    }

    private void HidePerfect()
    {
        // Only a direct child named "Yummy" is searched for; with none, nothing happens.
        var yummyTransform = m_Transform.Find("Yummy");
        if (yummyTransform != null)
            yummyTransform.GetComponent<Animator>().Play("YumOut");
    }

    public string foodKey
    {
        get
        {
            return m_FoodKey;
        }
        set
        {
            m_FoodKey = value;
        }
    }
}
