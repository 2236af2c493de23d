using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every Button under this object is wired to OnClick once in Awake. Buttons added later are not
/// wired.
/// </summary>
public class BaseUI : HEBaseUI
{
    protected Transform m_Transform;

    protected void Awake()
    {
        m_Transform = transform;
        RegistButtons();
    }
    //automatically searches for button components and attaches a listener to run OnClick method
    private void RegistButtons()
    {
        Button[] btns = GetComponentsInChildren<Button>();
        foreach (Button btn in btns)
        {
            // The copy gives each listener its own button, so every click reports the button that
            // was pressed.
            Button tmpBtn = btn;  
            tmpBtn.onClick.AddListener(() => { OnClick(tmpBtn.gameObject); });
        }
    }
    //Hide and shows the UI
    public void Show()
    {
        gameObject.SetActive(true);
       
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    //For more specific functionality
    protected virtual void OnClick(GameObject sender){ }


    protected override void InitUI()
    {
      
    }
    protected override void DidShowUI()
    {
        gameObject.SetActive(true);
    }

    protected override void DidHideUI()
    {
        gameObject.SetActive(false);
    }

    protected override void OnClickButtons(GameObject sender)
    {
        
    }
}
