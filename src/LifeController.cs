/*
 * Singleton that owns the life count and two rows of icons, "LifeOn" and "LifeOff".
 * StartCountLives sets the maximum from the LifeOff child count and fills every life. Each change
 * then clamps the count and redraws the icons, and GameOver is triggered whenever a redraw finds
 * no lives left. Awake must find both rows before StartCountLives runs, and LifeOn needs at least
 * as many children as LifeOff.
 */
using UnityEngine;

public class LifeController : HESingleton<LifeController>
{
    public int MaxLifeCount = 3;

    public int LifeCount = 3;

    private Transform m_Transform;

    private Transform m_LifeOnTransform;

    private Transform m_LifeOffTransform;
    private void Awake()
    {
        m_Transform = transform;
        m_LifeOnTransform = m_Transform.Find("LifeOn");
        m_LifeOffTransform = m_Transform.Find("LifeOff");
    }

    public void StartCountLives()
    {
        Init();
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void Revive()
    {
        // Revive restores exactly one life, whatever the maximum is.
        LifeCount = 1;
        Debug.Log("Renew LifeCount: " + LifeCount);
        UpdateLives();
    }

    public int AddLife()
    {
        LifeCount++;
        LifeCount = LifeCount > MaxLifeCount ? MaxLifeCount : LifeCount;
        UpdateLives();
        return LifeCount;
    }

    public int ReduceLife()
    {
        // This clamps at 0, so reducing at 0 keeps 0 but still redraws and calls GameOver again.
        LifeCount--;
        LifeCount = LifeCount < 0 ? 0 : LifeCount;
        UpdateLives();
        return LifeCount;
    }

    private void Init()
    {
        // The fields' defaults of 3 apply only until this runs; afterwards the maximum follows the
        // icon count.
        MaxLifeCount = m_LifeOffTransform.childCount;
        LifeCount = MaxLifeCount;
        Debug.Log("Renew LifeCount: " + LifeCount);
        foreach (Transform t in m_LifeOnTransform)
        {
            t.gameObject.SetActive(true);
        }

        foreach (Transform t in m_LifeOffTransform)
        {
            t.gameObject.SetActive(false);
        }
    }

    private void UpdateLives()
    {
        // The first LifeCount slots show "on" and the rest show "off". For example, a maximum of 3
        // and 1 life turn slot 0 on and slots 1 and 2 off.
        for (int i = 0; i < LifeCount; i++)
        {
            m_LifeOffTransform.GetChild(i).gameObject.SetActive(false);
            m_LifeOnTransform.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = LifeCount; i < MaxLifeCount; i++)
        {
            m_LifeOffTransform.GetChild(i).gameObject.SetActive(true);
            m_LifeOnTransform.GetChild(i).gameObject.SetActive(false);
        }

        if (LifeCount <= 0)
        {
            HESingleton<GameManager>.Instance.GameOver();
        }
    }
}
