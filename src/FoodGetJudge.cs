/*
 * Tracks whether an "Arm"-tagged collider is over the food's catch area.
 */
using UnityEngine;

//在食物上的用于判断是否能被吃的碰撞体
public class FoodGetJudge : MonoBehaviour
{
    public bool HasGot
    {
        get { return m_HasGot; }
    }

    private bool m_HasGot = false;

    public bool temp;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Arm"))
        {
            Debug.Log("!!!!!!!!!!!!!!!!!Enter foodGetJudge: " + transform.parent.name);
            // HasGot is set by enter and cleared by exit. With two Arm colliders overlapping, the
            // first exit clears it.
            m_HasGot = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Arm"))
        {
            Debug.Log("!!!!!!!!!!!!!!!Exit foodGetJudge: " + transform.parent.name);
            m_HasGot = false;
        }
    }

    void Updae()
    {
        temp = m_HasGot;
    }
}
