/*
 * Keeps InTouch true while an "Arm"-tagged collider overlaps the food's touch area.
 */
using UnityEngine;

//在食物上的用于判断是否能被触控的碰撞体
public class FoodTouchController : MonoBehaviour
{
    public bool InTouch;

    void Update()
    {
        var name = transform.parent.name;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Arm"))
            return;
        InTouch = true;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (!other.CompareTag("Arm"))
            return;
        // Stay re-asserts the flag on every physics step, so it recovers even if it was cleared
        // while the overlap continued.
        InTouch = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!other.CompareTag("Arm"))
            return;
        InTouch = false;
    }
}
