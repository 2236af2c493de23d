/*
 * Drives one pick attempt of the chopsticks, from input to reset, using DOTween tweens on the Arm
 * child and the shared GameContext.ChopStickStatus as a state machine. Update starts PickUp only
 * while in game, in IDLE and not touching UI. PickUp pulls the arm back, then either darts at the
 * food that PreJudgeGetFood marked or thrusts forward and ends in PickUpComplete. HitSuccess and
 * HitNothing are public outcome callbacks. HitSuccess swings the caught food along a circular arc
 * in a coroutine, then BackToPrevious restores the saved pose and PickUpAnimComplete returns the
 * status to IDLE.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.EventSystems;


public class ChopSticksController : MonoBehaviour {

    Transform m_Transform;
    Transform m_SticksTransform;
    Transform m_ArmTransform;
    Transform m_FoodTransfom;
    Transform m_TopTransform;
    /// <summary>
    /// Local offset the arm is pulled back by at the start of a pick; BackToPrevious reuses it for
    /// its return move.
    /// </summary>
    Vector3 m_BackMoveDist = new Vector3(0.3f, 0, 0);

    Animator m_SticksAnim;
    /// <summary>
    /// Root and Sticks rotations saved by HitSuccess, so BackToPrevious can restore them after
    /// MoveFoodToFront has rotated and scaled everything.
    /// </summary>
    Vector3 m_PreviousAngles;
    Vector3 m_PreviousSmallAngle;
    /// <summary>
    /// Arm local position taken in Awake before any tween; HitSuccess, HitNothing and
    /// BackToPrevious move relative to it or onto it.
    /// </summary>
    Vector3 m_OriginalPos; 
    PreJudgeGetFood m_PreJudgeGetFoodScript;
    ChangeArmController m_ChangeArmContollerScript;
    ChopSticksMoveController m_ChopSticksMoveControllerScript;
    OpenCloseSticksController m_OpenCloseSticksControllerScript;

    void Awake()
    {
       
       
        m_Transform = transform;
        // Children are found by name, so the hierarchy needs Sticks/Arm/TopPoint; TopPoint is the
        // tip that must meet the food.
        m_SticksTransform = m_Transform.FindChild("Sticks");
        m_ArmTransform = m_SticksTransform.Find("Arm");
        m_TopTransform = m_ArmTransform.Find("TopPoint");
        m_OriginalPos = m_ArmTransform.localPosition;
        m_ChangeArmContollerScript = GetComponent<ChangeArmController>();
        m_ChopSticksMoveControllerScript = GetComponent<ChopSticksMoveController>();
        m_PreJudgeGetFoodScript = GetComponentInChildren<PreJudgeGetFood>();
        m_OpenCloseSticksControllerScript = GetComponentInChildren<OpenCloseSticksController>();
    }

    void Start() {
        // Registers itself so PreJudgeGetFood can reach IsNewMove and SetNotNewMove through
        // GameContext.
        GameContext.ChopSticksController = this; 
        GameContext.ArmContainer = m_ArmTransform.gameObject;

    }

    void TestPickUp() {
        // Same guard as Update, but without the input and UI checks.
        if (!GameContext.InGame || GameContext.ChopStickStatus != EChopStickStatus.IDLE) { return; }
        PickUp();
    }

    void Update() { 
        
        if (!GameContext.InGame) { return; }
        if (IsPointerOverUIObject())  return;
        // Input counts only in IDLE; PickUp leaves IDLE at once, so further presses during the
        // sequence are ignored.
        if (GameContext.ChopStickStatus == EChopStickStatus.IDLE) {
            if (Input.GetButtonDown("Fire1")||(Input.GetKeyDown(KeyCode.Space))) {
                PickUp();
            }
        }
    }

    bool IsPointerOverUIObject() {
        // Only touch input is checked; with no touches this returns false, so mouse input is never
        // filtered here.
        if (Input.touchCount > 0) {
            return EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
        }
        return false;
    }

    void PickUp() {
        // Leaving IDLE also stops ChopSticksMoveController's FixedUpdate, so the wander does not
        // fight the pick tweens.
        GameContext.ChopStickStatus = EChopStickStatus.IN_PICK_BACK;
        HESingleton<SlowMotionManager>.Instance.RandSlowMotion();

        m_OpenCloseSticksControllerScript.OpenSticks(0.25f);

        // Back swing of 0.3 local units over 0.25 s; a blendable tween adds to other position
        // tweens instead of overriding them.
        m_ArmTransform.DOBlendableLocalMoveBy(-m_BackMoveDist, 0.25f).OnComplete(
        delegate () {
            HESingleton<SlowMotionManager>.Instance.StopSlowMotion();
            GameContext.ChopStickStatus = EChopStickStatus.IN_PICK;
            HESingleton<GameManager>.Instance.PickUp();
            Debug.Log("PickUp");
            
            // Aim branch: the marked food is used only if PreJudgeGetFood still reports a food in
            // line and that food's IsFloatIdleUp is still true once the back swing ends.
            if (GameContext.IsToGetFood && GameContext.ToGetFoodTarget != null && GameContext.ToGetFoodTarget.GetComponent<FoodController>().IsFloatIdleUp())
            {
                GameObject food = GameContext.ToGetFoodTarget;
                m_OpenCloseSticksControllerScript.CloseSticks(0.05f);

                // World-space move by the gap between the food and TopPoint, so the tip lands on
                // the food in 0.05 s whatever the rotation; PickUpComplete is not called on this
                // path.
                m_ArmTransform.DOBlendableMoveBy(food.transform.position - m_TopTransform.position, 0.05f).OnComplete( 
                delegate () {
                    food.GetComponent<FoodController>().OnBeHit();
                }).OnUpdate(delegate () {
                }); ;

                
            }
            else {
                // Miss branch: a 1.5 local-unit thrust in 0.15 s with an InCubic ease, then
                // PickUpComplete.
                Vector3 moveDist = new Vector3(1.5f, 0, 0);

                m_OpenCloseSticksControllerScript.CloseSticks(0.15f);

                m_ArmTransform.DOBlendableLocalMoveBy(moveDist, 0.15f)
                .SetEase(Ease.InCubic).OnComplete(
                    PickUpComplete
                ).OnUpdate(delegate () {
                });
            }
        }).OnUpdate(delegate () {
        });

    }
    public void PickUpComplete() {
        // When GameContext.CanPickUpComplete is false nothing runs and the status stays IN_PICK.
        if (!GameContext.CanPickUpComplete) { return; }
        // Kills the remaining arm tweens so nothing keeps moving the arm while the hit is
        // resolved.
        m_ArmTransform.DOKill();
        GameContext.ChopStickStatus = EChopStickStatus.IN_COMBINE;
        HESingleton<GameManager>.Instance.EndCount();

        HESingleton<GameManager>.Instance.HitComplete();
    }

    /// <summary>
    /// Last step of HitNothing and BackToPrevious; returning to IDLE reopens input and the idle
    /// wander.
    /// </summary>
    public void PickUpAnimComplete() {
        GameContext.ChopStickStatus = EChopStickStatus.IDLE;
    }
    //================== Behit Callbacks ======================
    public void HitSuccess() {
        m_PreviousAngles = m_Transform.localEulerAngles;
        m_PreviousSmallAngle = m_SticksTransform.localEulerAngles;
        // The arm's last child is taken as the caught food, so the food must already be parented
        // under the arm as its newest child.
        m_FoodTransfom = m_ArmTransform.GetChild(m_ArmTransform.childCount-1);
        m_ArmTransform.DOScale(Vector3.one, 0.1f);
        // mul 2 moves the arm past its original position by its current offset. A root z between
        // 45 and 135 degrees uses only 30% of the way back. Example: arm 1.5 ahead of origin, mul
        // 2 moves it by -3.0, mul 0.3 by -0.45.
        float mul = 2f;
        if (m_Transform.localEulerAngles.z > 45f && m_Transform.localEulerAngles.z < 135f)
        {
            mul = 0.3f;
        }
        m_ArmTransform.DOBlendableLocalMoveBy((m_OriginalPos - m_ArmTransform.localPosition)*mul, 0.2f).
            SetEase(Ease.Linear)
            .OnComplete
            (
                delegate ()
                {
                    // The arc starts only after the pull-back, so TopPoint's position is settled
                    // as the arc's start.
                    StartCoroutine(MoveFoodToFront());

                }
            );
    }

    /// <summary>
    /// Moves the arm so its tip follows a circle of radius 10 from its current world position to
    /// (0,-6,0) in 2-degree steps. Along the way the arm scales toward 4 and both rotations ease to
    /// fixed targets.
    /// </summary>
    IEnumerator MoveFoodToFront()
    {
        float radius = 10;
        Vector3 endPosition = new Vector3(0, -6, 0);
        Vector3 startPosition = m_TopTransform.position;
        //先判断从左边还是右边，做一个圆周运动

        bool IsLeft = m_Transform.localEulerAngles.z > 270f || m_Transform.localEulerAngles.z < 90f;
        Vector3 center;
        if (IsLeft)
        {
            // The center sits on the chord's perpendicular bisector at sqrt(r²-(d/2)²) from the
            // midpoint. The chord is turned +90° for the left side and -90° otherwise. Example:
            // start (0,4,0), end (0,-6,0): d=10, offset sqrt(100-25)≈8.66, left center
            // (8.66,-1,0). Start and end must be within 20 units, or the root is NaN.
            float startEndDist = Vector3.Distance(startPosition, endPosition);
            Vector3 startEndMiddlePoint = (startPosition + endPosition) / 2;
            Vector3 startEnd = endPosition - startPosition;
            Vector3 middleCenter = new Vector3(-startEnd.y, startEnd.x, 0).normalized;
            center = startEndMiddlePoint + middleCenter * Mathf.Sqrt(Mathf.Pow(radius, 2f) - Mathf.Pow(startEndDist / 2, 2f));
        }
        else
        {
            float startEndDist = Vector3.Distance(startPosition, endPosition);
            Vector3 startEndMiddlePoint = (startPosition + endPosition) / 2;
            Vector3 startEnd = endPosition - startPosition;
            Vector3 middleCenter = new Vector3(startEnd.y, -startEnd.x, 0).normalized;
            center = startEndMiddlePoint + middleCenter * Mathf.Sqrt(Mathf.Pow(radius, 2f) - Mathf.Pow(startEndDist / 2, 2f));
        }


        // Left walks increasing angles in 0..360 and right walks decreasing ones. In the example
        // the start vector (-8.66,5) gives 150° and the end vector (-8.66,-5) gives 210°, so left
        // steps 150 up to 210.
        float startAngle = Mathf.Atan2((startPosition - center).y, (startPosition - center).x) * Mathf.Rad2Deg;
        float endAngle = Mathf.Atan2((endPosition - center).y, (endPosition - center).x) * Mathf.Rad2Deg;
        if (IsLeft)
        {

            startAngle = CommonFuncs.ReviseAngle0To360(startAngle);
            endAngle = CommonFuncs.ReviseAngle0To360(endAngle);
        }
        else
        {
            startAngle = CommonFuncs.ReviseAngle(startAngle);
            endAngle = CommonFuncs.ReviseAngle(endAngle);
        }
        float currentAngle = startAngle;

        Vector3 targetAngle = new Vector3(0, 0, 180);
        Vector3 targetSmallAngle = Vector3.zero;
        Vector3 startScale = m_ArmTransform.localScale;
        Vector3 startSmallAngles = m_SticksTransform.localEulerAngles;
        // The root aims at 180 when z is in 90..270. Otherwise it aims at 0, written as 360 above
        // 270 so the Lerp does not swing through 180. The Sticks target is 360 or 0 by the same
        // idea.
        if (m_Transform.localEulerAngles.z > 270f)
        {
            targetAngle = new Vector3(0, 0, 360f);
        }
        else if (m_Transform.localEulerAngles.z < 90f)
        {
            targetAngle =  Vector3.zero;
        }
        if (m_SticksTransform.localEulerAngles.z > 180f)
        {
            targetSmallAngle = new Vector3(0, 0, 360);
        }
        float deltaAngle = 2;

        // Step count used as the progress denominator for scale and Sticks rotation; 150 to 210
        // gives 30.
        float times = Mathf.Abs((endAngle - startAngle) / deltaAngle);
        float currentTimes = 0;

       


        while ( (IsLeft&&currentAngle<endAngle) || (!IsLeft &&currentAngle>endAngle))
        {
            if (IsLeft)
            {
                currentAngle += deltaAngle;
            }
            else
            {
                currentAngle -= deltaAngle;
            }
            // Shifting the whole arm by the tip's offset puts TopPoint on the circle point without
            // changing the arm's shape; the last step can overshoot the end by up to 2 degrees.
            Vector3 newPos = center + new Vector3(Mathf.Cos(currentAngle * Mathf.Deg2Rad), Mathf.Sin(currentAngle * Mathf.Deg2Rad)) * radius;
            Vector3 dist = newPos - m_TopTransform.position;
            m_ArmTransform.position = m_ArmTransform.position + dist;


            // Scale and Sticks rotation interpolate linearly by progress, while the root rotation
            // closes 15% of the remaining gap each step.
            m_ArmTransform.localScale = startScale + (Vector3.one *4 - startScale) * (currentTimes / times);
            m_Transform.localEulerAngles = Vector3.Lerp(m_Transform.localEulerAngles, targetAngle, 0.15f);

            m_SticksTransform.localEulerAngles = startSmallAngles + (targetSmallAngle - startSmallAngles) * (currentTimes / times);
            
            currentTimes++;
            // Resumes no sooner than the next frame, so the arc's duration depends on frame rate.
            yield return new WaitForSeconds(0.001f);
        }
        // Hands the food to FoodGenerator.DestroyOneAndProduceOne, then restores the pose 0.1 s
        // later.
        HESingleton<FoodGenerator>.Instance.DestroyOneAndProduceOne(m_FoodTransfom.gameObject);
        Invoke("BackToPrevious", 0.1f);
        yield return null;
    }

    public void HitNothing() {
        // Stops the thrust and returns to the original position in 0.05 s before reopening input.
        m_ArmTransform.DOKill();
        m_ArmTransform.DOLocalMove(m_OriginalPos, 0.05f).OnComplete(delegate () {
            PickUpAnimComplete();
        });
    }

    public void SetAnim(Animator anim) {
        m_SticksAnim = anim;
    }

    /// <summary>
    /// Passthroughs so PreJudgeGetFood counts an aim only once per new target drawn by
    /// ChopSticksMoveController.
    /// </summary>
    public bool IsNewMove() {
        return m_ChopSticksMoveControllerScript.IsNewMove;
    }

    public void SetNotNewMove() {
        m_ChopSticksMoveControllerScript.IsNewMove = false;
    }

    /// <summary>
    /// Invoked by name from MoveFoodToFront. Resets scale and both rotations, places the arm one
    /// back-distance behind origin and tweens it forward by twice that, closing the sticks
    /// instantly on every tween update.
    /// </summary>
    private void BackToPrevious() {
        m_ArmTransform.localScale = Vector3.one;
        m_SticksTransform.localEulerAngles = m_PreviousSmallAngle;
        m_Transform.localEulerAngles = m_PreviousAngles;
        m_ArmTransform.localPosition = m_OriginalPos - m_BackMoveDist;
        m_ArmTransform.DOBlendableLocalMoveBy(2 * m_BackMoveDist, 0.2f).OnComplete(PickUpAnimComplete)
            .OnUpdate(delegate ()
            {
                m_OpenCloseSticksControllerScript.CloseSticks(0);
            }
            );
    }
}
