/*
 * Each frame casts a 2D ray from the sibling TopPoint toward the sibling DetactPoint against the
 * Food layer. The first hit food whose IsFloatIdleUp is true becomes GameContext.ToGetFoodTarget,
 * with IsToGetFood set true; PickUp reads both to aim. With no such hit, IsToGetFood turns false
 * but the old target reference stays.
 */
using UnityEngine;

public class PreJudgeGetFood : MonoBehaviour {
    
    Transform m_Transform = null;
    Transform m_StartPoint = null;
    Transform m_EndPoint = null;
    
	void Start () {
        m_Transform = transform;
        m_StartPoint = m_Transform.parent.Find("TopPoint");
        m_EndPoint = m_Transform.parent.Find("DetactPoint");
	}
    void OnDrawGizmos() {
        Gizmos.color = Color.blue;
        if (GameContext.IsToGetFood && GameContext.ToGetFoodTarget != null) {
            Gizmos.DrawSphere(GameContext.ToGetFoodTarget.transform.position, 0.2f);
        }
    }

    // Update is called once per frame
    void Update () {
        Vector3 direction = m_EndPoint.position - m_StartPoint.position;
        float distance = Vector3.Distance(m_StartPoint.position, m_EndPoint.position);
        // NameToLayer gives a layer index, so it is shifted into the mask bit of the Food layer.
        RaycastHit2D[] hits = Physics2D.RaycastAll(m_StartPoint.position, direction*2, distance, 1 << LayerMask.NameToLayer("Food"));
        Debug.DrawRay(m_StartPoint.position, direction * 2, Color.red, 1);
        foreach (RaycastHit2D hit in hits) {
            if (hit.collider != null) {
                // Colliders sit on a child of the food, so FoodController is read from the parent.
                Transform foodTransform = hit.transform.parent;

                if (foodTransform.GetComponent<FoodController>().IsFloatIdleUp())
                {
                    GameContext.IsToGetFood = true;
                    HESingleton<GameManager>.Instance.FindFoodNearChopSticks();
                    GameContext.ToGetFoodTarget = foodTransform.gameObject;

                    // An aim is counted once per new move target, then the flag is cleared.
                    if (GameContext.ChopSticksController.IsNewMove())
                    {
                        foodTransform.GetComponent<FoodController>().AddAimedTimes();
                        GameContext.ChopSticksController.SetNotNewMove();
                    }
                    return;
                }
            }
        }

        GameContext.IsToGetFood = false;
    }
}
