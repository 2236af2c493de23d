using UnityEngine;

/// <summary>
/// A tab's look: the "on" child shows while the tab is selected, the "off" child otherwise.
/// </summary>
public class TabButton : MonoBehaviour
{
    public GameObject on;
    public GameObject off;

    public void SetOn(bool isOn)
    {
        if (on != null)
        {
            on.SetActive(isOn);
        }
        if (off != null)
        {
            off.SetActive(!isOn);
        }
    }
}
