/*
 * Drives the in-game HUD: it spawns floating "miss" and "+4" markers, switches special-food effect
 * objects on and off, and copies the score into a label. Awake looks up the spawn points and label
 * by name, clears all effects and shows the panel. Every show also puts the top bar into its
 * pause-button mode.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PanelInGame : BaseUI
{
	[SerializeField] private Color m_OriginColor;
	[SerializeField] private Color m_FlashColor;

	[SerializeField] private GameObject m_MissPrefab;
	private Transform m_AddScoreContainer;
	[SerializeField] private GameObject m_Score_4Prefab;

	[SerializeField] private GameObject m_Delicious;
	[SerializeField] private GameObject m_SpecialFoodEffectFu;
	[SerializeField] private GameObject m_SpecialFoodEffectLu;
	[SerializeField] private GameObject m_SpecialFoodEffectShou;
	[SerializeField] private GameObject m_SpecialFoodEffectXi;

	private Transform m_MissGeneratePosTransfrom;
	private Text m_LabelScore;

	private void Awake ()
	{
		base.Awake ();

        // Found by a scene-wide name lookup, so an object named MissGeneratePos must exist when
        // Awake runs, or reading transform throws.
        m_MissGeneratePosTransfrom = GameObject.Find("MissGeneratePos").transform;
        m_AddScoreContainer = transform.Find("AddScoreContainer");
        m_LabelScore = transform.Find("Score").Find("Text_score").GetComponent<Text>();

		HideSpecialFoodEffect ();
		Show ();
	}

    public void Show()
    {
		base.Show ();
		HideSpecialFoodEffect ();
		HEUIManager<UIDirector>.Instance.topHead.ShowPauseButton ();
    }

	protected override void DidShowUI ()
	{
		gameObject.SetActive (true);
		HideSpecialFoodEffect ();
		HEUIManager<UIDirector>.Instance.topHead.ShowPauseButton ();
	}

	public void ShowMissAtPos()
	{
		var go = Instantiate (m_MissPrefab, m_MissGeneratePosTransfrom.position, Quaternion.identity) as GameObject;
        // SetParent keeps the world position by default, so the marker stays at the spawn point;
        // localScale is then reset to one so it takes the panel's scale.
        go.transform.SetParent(transform);
		go.transform.localScale = Vector3.one;
	}

	public void ShowSpecialFoodEffect(ESpecialFoodEffect effect)
	{
		Debug.Log ("Show SpecialFoodEffect: " + effect);
		switch (effect) {
		case ESpecialFoodEffect.Delicious:
			m_Delicious.SetActive (true);
			break;
		case ESpecialFoodEffect.Fu:
			m_SpecialFoodEffectFu.SetActive (true);
			break;
		case ESpecialFoodEffect.Lu:
			m_SpecialFoodEffectLu.SetActive (true);
			break;
		case ESpecialFoodEffect.Shou:
			m_SpecialFoodEffectShou.SetActive (true);
			break;
		case ESpecialFoodEffect.Xi:
			m_SpecialFoodEffectXi.SetActive (true);
			break;
		default:
			break;
		};

		// The flag is set on every call, including values that match no case; nothing here clears
		// it, and HideSpecialFoodEffect only hides the objects.
		GameContext.InShowSpecialEffect = true;
	}

	public void ShowAddFourScores()
	{
		Debug.Log ("ShowAddFourScores");
		var go = Instantiate (m_Score_4Prefab, m_AddScoreContainer.position, Quaternion.identity) as GameObject;
		go.transform.SetParent (m_AddScoreContainer);
		go.transform.localScale = Vector3.one;
		// The blendable move adds one world unit upward over one second, so overlapping tweens on
		// the same marker add together rather than override each other.
		go.transform.DOBlendableMoveBy (Vector3.up, 1);
	}

	public void HideSpecialFoodEffect()
	{
		m_Delicious.SetActive (false);
		m_SpecialFoodEffectFu.SetActive (false);
		m_SpecialFoodEffectLu.SetActive (false);
		m_SpecialFoodEffectShou.SetActive (false);
		m_SpecialFoodEffectXi.SetActive (false);
	}

    public override void OnClickEscapeButton()
    {
        
    }

    public void StartAutoUpdateScore()
    {
        // Invoked by name every 0.1 s after a 0.1 s delay, so UpdateScore must keep this exact
        // name.
        InvokeRepeating("UpdateScore", 0.1f, 0.1f);
    }

    public void UpdateScore()
    {
        m_LabelScore.text = GameDataManager.Instance.Score.ToString(); 
    }
}
