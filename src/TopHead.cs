/*
 * Runs the top bar: it mirrors the player's gold into a label, switches between pause, close and
 * sound controls, and owns the pause toggle used by the pause popup and the in-game button.
 * DoPause reads the shared GameContext.IsGamePause flag to decide whether to show the pause popup
 * and pause, or hide it and resume. Buying gold can be disabled, which restyles the button and
 * makes its click do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopHead : HEBaseUI 
{
	[SerializeField] private Text m_GoldLabel;

	[SerializeField] private GameObject m_CloseBtn;
	[SerializeField] private GameObject m_PauseBtn;
	[SerializeField] private GameObject m_SoundToggle;

	[SerializeField] private MultiImgae m_BuyGold;

	/// <summary>
	/// -1 is a sentinel that differs from the stored gold on the first frame unless gold is itself
	/// -1, so Update writes the label at once.
	/// </summary>
	private int m_Gold = -1;
	private bool m_CanBuyGold = true;

	private void Awake ()
	{
		
	}

	void Update ()
	{
		// Polled each frame, but the label is only rewritten when the gold value changes.
		if (m_Gold != GameDataManager.Instance.gold) {
			m_Gold = GameDataManager.Instance.gold;
			m_GoldLabel.text = m_Gold.ToString ();
		}
	}

	protected override void DidHideUI ()
	{
		gameObject.SetActive (false);
	}

	protected override void DidShowUI ()
	{
		gameObject.SetActive (true);
	}

	protected override void InitUI ()
	{
		RegisterToggleEvents (GetComponentsInChildren<Toggle>());

		m_SoundToggle.GetComponent<Toggle> ().isOn = GameDataManager.Instance.EnableMusic;
	}

	protected override void OnClickButtons (GameObject sender)
	{
		AudioManager.Instance.PlayBtnClickEffect ();
		switch (sender.name) {
		case "btnClose":
			break;
		case "btnPause":
            DoPause();
			break;
		case "btnCoinPlus":
			if (m_CanBuyGold) {
				HEUIManager<UIDirector>.Instance.ShowPopup (UIDirector.UIType.ShopUI);
			}
			break;
		}
	}
        
	private void OnApplicationPause (bool isPause)
	{
		// Leaving the app auto-pauses only when the game isn't already paused, gameplay is the
		// current UI and no popup is open, so menus and open popups are left as they are.
		if (isPause && !GameContext.IsGamePause && HEUIManager<UIDirector>.Instance.curUIType == UIDirector.UIType.InGameUI && HEUIManager<UIDirector>.Instance.popupCount == 0) {
			HEUIManager<UIDirector>.Instance.ShowPopup (UIDirector.UIType.PausePopup);
			GameManager.Instance.Pause ();
		}
	}

    protected void RegisterToggleEvents(Toggle[] toggles)
    {
        foreach (var toggle in toggles)
        {
            var obj = toggle.gameObject;
            // obj is captured per toggle so each listener reports its own toggle's object to
            // OnValueChange.
            toggle.onValueChanged.AddListener(value => {
                OnValueChange(obj, value);
            });
        }
    }

    protected void OnValueChange(GameObject sender, bool value)
    {

        AudioManager.Instance.PlayBtnClickEffect();
        switch (sender.name)
        {
            case "ToggleSound":
                if (value)
                {
                    AudioManager.Instance.EnableMusic();
                }
                else
                {
                    AudioManager.Instance.DisableMusic();
                }
                break;
        }
    }

    public void DoPause()
    {
        Debug.Log("pause:" + GameContext.IsGamePause);
        if(GameContext.IsGamePause)
        {
            HEUIManager<UIDirector>.Instance.HidePopup(UIDirector.UIType.PausePopup);
            GameManager.Instance.Resume();
        }
        else
        {
            HEUIManager<UIDirector>.Instance.ShowPopup(UIDirector.UIType.PausePopup);
            GameManager.Instance.Pause();
        }
    }

	/// <summary>
	/// Each of the three Show*Button methods leaves exactly one of the pause, close and sound
	/// controls active.
	/// </summary>
	public void ShowPauseButton()
	{
		m_PauseBtn.SetActive (true);
		m_CloseBtn.SetActive (false);
		m_SoundToggle.SetActive (false);
	}

	public void ShowCloseButton()
	{
		m_CloseBtn.SetActive (true);
		m_PauseBtn.SetActive (false);
		m_SoundToggle.SetActive (false);
	}

	public void ShowSoundButton()
	{
		m_SoundToggle.SetActive (true);
		m_PauseBtn.SetActive (false);
		m_CloseBtn.SetActive (false);
	}

	public void EnableBuyGold()
	{
		m_BuyGold.ChangeStage ("Normal");
		m_CanBuyGold = true;
	}

	public void DisableBuyGold()
	{
		m_BuyGold.ChangeStage ("Disable");
		m_CanBuyGold = false;
	}

    public override void OnClickEscapeButton()
    {
        
    }

	public void EnablePause()
	{
		m_PauseBtn.SetActive (true);
	}

	public void DisablePause()
	{
		m_PauseBtn.SetActive (false);
	}
}
