/*
 * Hides its own object, except for objects tagged "FoodEffect", which are hidden through
 * UIManager.HideDelicous instead.
 */
using UnityEngine;

public class HideSelf : MonoBehaviour
{
    public void SetInActive()
    {
        if (CompareTag("FoodEffect"))
        {
            HESingleton<UIManager>.Instance.HideDelicous();
        }
        else
            gameObject.SetActive(false);
    }
}
