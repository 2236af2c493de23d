/*
 * Wanders the chopsticks while idle: each physics step eases the root and Sticks rotations 8%
 * toward random targets. New targets are drawn once the Sticks z is within 1 degree of its own.
 * GenerateNextPosAngle makes large turns. While a stay counter is positive and GameManager reports
 * food nearby, it makes turns one fifth as large instead. IsNewMove flags each fresh target so
 * PreJudgeGetFood counts aims once per target.
 */
using UnityEngine;

public class ChopSticksMoveController : MonoBehaviour {

    #region Game context
    Transform m_Transform;
    Transform m_SticksTransform;
    Transform m_ArmTransform;
    Transform m_FoodTransfom;
    
    float m_OriginalX;
    #endregion
    
    [HideInInspector]
    public bool IsNewMove = true;
    Vector3 m_PreviousPos;
    /// <summary>
    /// Small-turn rounds left: a large turn sets it to 2..4 and every target decrements it, so 1 to
    /// 3 small turns can follow.
    /// </summary>
    int m_RemainStayTimes = 0;
    Vector3 m_TargetAngle = Vector3.one;
    [HideInInspector]
    public Vector3 m_TargetLocalAngles = Vector3.zero;
    void Awake() {
        m_Transform = transform;  
        m_SticksTransform = m_Transform.FindChild("Sticks");
        m_ArmTransform = m_SticksTransform.Find("Arm");
        m_OriginalX = m_ArmTransform.localPosition.x;
        GenerateNextPosAngle();
    }
	
	void FixedUpdate () {
        #region  移动筷子
        if (!GameContext.InGame) { return; }
        // Pauses while a pick runs so it doesn't fight the pick tweens.
        if ( ! (GameContext.ChopStickStatus == EChopStickStatus.IDLE)) { return; }

        // Only the Sticks angle decides when the current target counts as reached.
        if (Mathf.Abs(CommonFuncs.ReviseAngle(m_SticksTransform.localEulerAngles.z) - CommonFuncs.ReviseAngle(m_TargetLocalAngles.z)) > 1f)
        {
            Vector3 angles = m_Transform.localEulerAngles;
            angles.z = CommonFuncs.ReviseAngleByTargetAngle(angles.z, m_TargetAngle.z);
            m_Transform.localEulerAngles = Vector3.Lerp(angles, m_TargetAngle, 0.08f);
            angles.z = CommonFuncs.ReviseAngle(m_SticksTransform.localEulerAngles.z);
            m_SticksTransform.localEulerAngles = Vector3.Lerp(angles, m_TargetLocalAngles, 0.08f);
        }
        else
        {

            GenerateNextPosAngle();
        }

        #endregion
    }

   

    void GenerateNextPosAngle() {

        Vector3 rotateAngle;

        if (StillStay() && HESingleton<GameManager>.Instance.HasFoodNearChopSticks()) {
            // Odds: 30% a -75..-1 turn, else 70% of the remaining 70% (49%) a 60..119 turn, else
            // 21% a 0..74 turn. Int Random.Range excludes the max, and the small branch divides by
            // 5, for example 60..119 becomes 12..23.8.
            if (Random.Range(0, 100) < 30)
            {
                rotateAngle = new Vector3(0, 0, Random.Range(-75, 0)) / 5;
            }
            else if (Random.Range(0, 100) < 70)
            {
                rotateAngle = new Vector3(0, 0, Random.Range(60, 120)) / 5;
            }
            else
            {
                rotateAngle = new Vector3(0, 0, Random.Range(0, 75)) / 5;
            }
            
            HESingleton<GameManager>.Instance.StartFindFoodNearChopSticks();
            
        } else {
            // Starts a new stay run whenever the small-turn condition fails.
            m_RemainStayTimes = StayNumbers();

            if (Random.Range(0,100) < 30)
            {
                rotateAngle = new Vector3(0, 0, Random.Range(-75, 0));
            }
            else if (Random.Range(0,100) <70)
            {
                rotateAngle = new Vector3(0, 0, Random.Range(60, 120));
            }
            else
            {
                rotateAngle = new Vector3(0, 0, Random.Range(0, 75));
            }
        }
        
       

        

        m_TargetAngle = m_Transform.localEulerAngles + rotateAngle;
        m_TargetAngle.z = CommonFuncs.ReviseAngle(m_TargetAngle.z);

        // The Sticks' own tilt is redrawn as -25..14 degrees on every target.
        m_TargetLocalAngles = new Vector3(0, 0, Random.Range(-25, 15));

        m_RemainStayTimes--;
        IsNewMove = true;
    }
    int StayNumbers() {
        return Random.Range(2, 5);
    }

    bool StillStay() {
        return m_RemainStayTimes > 0;
    }
}
