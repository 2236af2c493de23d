/*
 * Fills one row of a pot list from a PotTheme: translated name, an image sized from its sprite,
 * lock state, star count and the foods the pot needs. SetData is the single entry point. Locked
 * pots are greyed and their selection toggle made non-interactive, and each listed food is greyed
 * the same way when the food data reports it locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotListItem : MonoBehaviour 
{
	[SerializeField] private Text m_PotName;
	[SerializeField] private Image m_PotImg;
	[SerializeField] private GameObject m_LockSign;
	[SerializeField] private GameObject[] m_Stars;
	[SerializeField] private PotFoodItem[] m_Foods;
	[SerializeField] private GameObject m_FoodPanel;
	[SerializeField] private GameObject m_FreePanel;
    [SerializeField]
    private Toggle m_SelectToggle;


	private PotTheme m_PotTheme;

	public void SetData(PotTheme pot, bool isSelect, bool isUnlock)
	{
		m_PotTheme = pot;
		m_PotName.text = HELocalization.Instance.Translate (pot.key);

		if (pot.source != null) {
			m_PotImg.sprite = pot.source;
			var rectTransfrom = m_PotImg.GetComponent<RectTransform> ();
			// The size is the sprite's world bounds times 100, so a sprite whose bounds are 1.28
			// by 0.64 gives a 128 by 64 image.
			rectTransfrom.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, pot.source.bounds.size.x * 100);
			rectTransfrom.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, pot.source.bounds.size.y * 100);
		}

		if (isUnlock) {
			m_PotImg.color = Color.white;
			m_LockSign.SetActive (false);
            m_SelectToggle.isOn = isSelect;
            m_SelectToggle.interactable = true;
		} else {
            m_PotImg.color = new Color(0.56f, 0.56f, 0.56f);
			m_LockSign.SetActive (true);
            // For a locked pot the toggle's isOn is left as it was; only its interactivity
            // changes.
            m_SelectToggle.interactable = false;
		}

		SetStar (pot.star);
		SetFoods (pot.foods);
	}

	public PotTheme pot
	{
		get
		{
			return m_PotTheme;
		}
	}

    public Toggle selectToggle
    {
        get
        {
            return m_SelectToggle;
        }
    }

	private void SetStar(int star)
	{
		for (int i = 0; i < m_Stars.Length; i++) {
			// With three star objects and star 2, the first two show and the third hides; star 0
			// or less hides them all.
			m_Stars [i].SetActive (i < star);
		}
	}

	private void SetFoods(string[] foods)
	{
		if (foods == null || foods.Length == 0) {
			m_FoodPanel.SetActive (false);
			m_FreePanel.SetActive (true);
		} else {
			m_FoodPanel.SetActive (true);
			m_FreePanel.SetActive (false);
			// Each food fills the PotFoodItem at the same index, so m_Foods needs at least as many
			// entries as foods.
			for (int i = 0; i < foods.Length; i++) {
				SetFoodItem (m_Foods [i], foods [i]);
			}
		}
	}

	private void SetFoodItem(PotFoodItem item, string foodKey)
	{
		FoodData foodData = GameDataManager.Instance.foodData;
		FoodInfo foodInfo = foodData.GetFoodInfo (foodKey);

		if (foodInfo.source != null) {
			item.foodImg.sprite = foodInfo.source;
            var rectTransfrom = item.foodImg.GetComponent<RectTransform>();
            rectTransfrom.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, foodInfo.source.bounds.size.x * 100);
            rectTransfrom.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, foodInfo.source.bounds.size.y * 100);
		}

		if (foodData.IsUnlock (foodKey)) {
			item.lockBg.SetActive (false);
			item.unlockBg.SetActive (true);
			item.foodImg.color = Color.white;
		} else {
			item.lockBg.SetActive (true);
			item.unlockBg.SetActive (false);
            item.foodImg.color = new Color(0.56f, 0.56f, 0.56f);
		}
	}
}
