using UnityEngine;

/// <summary>
/// Base of the UI director. Instance is found lazily like HESingleton's. The back key (Escape) goes
/// to the top-most shown UI only, so two handlers never act on one press.
/// </summary>
public class HEUIManager<T> : MonoBehaviour where T : HEUIManager<T>
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
            }
            return m_Instance;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HEBaseUI[] shownUIs = HEBaseUI.GetShownUIs();
            for (int i = shownUIs.Length - 1; i >= 0; i--)
            {
                // A UI that went inactive without HideUI is not visible, so the next one down gets
                // the key.
                if (shownUIs[i].gameObject.activeInHierarchy)
                {
                    shownUIs[i].OnClickEscapeButton();
                    break;
                }
            }
        }
    }
}
