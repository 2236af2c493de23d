/*
 * Game-over panel that shows the current and best score each time it is shown, and restarts the
 * game from BtnRestart.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGameOver : BaseUI {

    private Transform m_Labels;
    private Text m_LabelScore;
    private Text m_LabelBestScore;
    private bool m_HasInit;

    protected override void OnClick(GameObject sender)
    {
        HESingleton<AudioManager>.Instance.PlayBtnClickEffect();
        // The base click handling runs before the restart.
        base.OnClick(sender);
		switch (sender.name)
		{
		case "BtnRestart":
			HESingleton<GameManager>.Instance.GameRestart();
			break;
		default:
			break;
		}
    }

    public void Show()
    {
        base.Show();

        // The child labels are looked up by name on the first Show only, so Labels/LabelScore and
        // Labels/LabelBestScore must exist under this panel.
        if (!m_HasInit)
        {
            Init();
        }
        
        m_LabelScore.text = HESingleton<GameDataManager>.Instance.Score.ToString();
        m_LabelBestScore.text = HESingleton<GameDataManager>.Instance.BestScore.ToString();
    }

    private void Init()
    {
        m_Labels = transform.Find("Labels");
        m_LabelScore = m_Labels.Find("LabelScore").GetComponent<Text>();
        m_LabelBestScore = m_Labels.Find("LabelBestScore").GetComponent<Text>();

    }
}
