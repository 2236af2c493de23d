using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every screen and popup. The one-time init wires every Button below this UI (inactive ones
/// too, but not those of a nested UI) to OnClickButtons and then runs InitUI; it runs from Start, or
/// from the first ShowUI or HideUI if those come first. Shown UIs are kept in order, bottom to top,
/// for the back key.
/// </summary>
public abstract class HEBaseUI : MonoBehaviour
{
    private static List<HEBaseUI> m_ShownUIs = new List<HEBaseUI>();

    private bool m_HasInit = false;

    protected abstract void InitUI();

    protected abstract void DidShowUI();

    protected abstract void DidHideUI();

    protected abstract void OnClickButtons(GameObject sender);

    public virtual void OnClickEscapeButton()
    {
    }

    public void ShowUI()
    {
        EnsureInit();
        // Registered before DidShowUI, so a popup that DidShowUI opens ends up above this UI.
        RemoveShown(this);
        m_ShownUIs.Add(this);
        DidShowUI();
    }

    public void HideUI()
    {
        EnsureInit();
        RemoveShown(this);
        DidHideUI();
    }

    /// <summary>
    /// The shown UIs from bottom to top; destroyed ones are dropped.
    /// </summary>
    public static HEBaseUI[] GetShownUIs()
    {
        m_ShownUIs.RemoveAll(ui => ui == null);
        return m_ShownUIs.ToArray();
    }

    private void Start()
    {
        EnsureInit();
    }

    private void EnsureInit()
    {
        if (m_HasInit)
        {
            return;
        }
        m_HasInit = true;

        Button[] buttons = GetComponentsInChildren<Button>(true);
        foreach (Button button in buttons)
        {
            if (FindOwnerUI(button.transform) != this)
            {
                continue;
            }
            GameObject sender = button.gameObject;
            button.onClick.AddListener(() => { OnClickButtons(sender); });
        }

        InitUI();
    }

    /// <summary>
    /// The nearest HEBaseUI on the object or above it.
    /// </summary>
    private static HEBaseUI FindOwnerUI(Transform child)
    {
        Transform current = child;
        while (current != null)
        {
            HEBaseUI ui = current.GetComponent<HEBaseUI>();
            if (ui != null)
            {
                return ui;
            }
            current = current.parent;
        }
        return null;
    }

    private static void RemoveShown(HEBaseUI target)
    {
        m_ShownUIs.RemoveAll(ui => ui == null || ui == target);
    }
}
