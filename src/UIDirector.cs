/*
 * Switches full-screen UIs and opens popups, finding each by UIType in the serialized uiData
 * array. ShowUI keeps one current screen and remembers the previous one for Back, while ShowPopup
 * and HidePopup keep an open-popup count clamped at zero. A reference-counted background fades in
 * once and out once however many popups overlap. GameOver picks the first matching end-of-run
 * popup, else the game-over screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIDirector : HEUIManager<UIDirector> {

	public enum UIType{
		None = 0,
		MainMenuUI,
		InGameUI,
		GameOverUI,
		SelectFoodUI,
		ShopUI,
		GiftUI,
		GachaUI,
		GameAchievementUI,
		/// <summary>
		/// Popup values start at 100; full-screen UIs sit below.
		/// </summary>
		PausePopup = 100,
		RevivePopup,
		AppraisePopup,
		NewFoodPopup,
		FirstPlayGamePopup,
		FirstMissPopup,
		FirstYumPopup,
		FirstGoldenPopup,
		FirstAddLifePopup,
		FirstPocketPopup,
		LoginRewardPopup,
		PromotoPopup,
		NewAchievementPopup,
		BuySpecailPopup,
	}
	public UIData[] uiData;

	UIType m_CurUIType;
	UIType m_LastUIType;

	public TopHead topHead;

	public GameObject background;
	/// <summary>
	/// Counts ShowBackground calls not yet matched by HideBackground.
	/// </summary>
	int m_BackgroundRefCount = 0;
	int m_PopupCount = 0;

	public UIType curUIType{
		get{ return m_CurUIType; }
		set{ m_CurUIType = value; }
	}

	public int popupCount{
		get{ return m_PopupCount; }
		set{ m_PopupCount = value; }
	}

	public UIType lastUIType{
		get{ return m_LastUIType; }
	}

	[System.Serializable]
	public struct UIData{
		public UIType type;
		public HEBaseUI ui;

	}

	#region monobehavior

	void Awake(){
		m_CurUIType = UIType.None;
		m_LastUIType = UIType.None;
	}

	void Start () {
	
	}
	
	public void ShowUI(UIType type){
		if (m_CurUIType != type) {
			Debug.Log ("From:"+m_CurUIType+",to:"+type);
			// The new UI is shown before the old one is hidden; e.g. MainMenuUI to ShopUI leaves
			// current ShopUI and last MainMenuUI.
			GetUI(type).ShowUI();
			
			if(m_CurUIType !=UIType.None )
			{
				GetUI(m_CurUIType).HideUI();
			}
			m_LastUIType = m_CurUIType;
			m_CurUIType = type;
		}
	}

	public void HideUI(UIType type){
		GetUI(type).HideUI();
		m_CurUIType = UIType.None;
	}
	/// <summary>
	/// Shows the popup.
	/// </summary>
	/// <param name="type">Type.</param>
	public void ShowPopup(UIType type){
		m_PopupCount++;
		GetUI(type).ShowUI();
	}
	/// <summary>
	/// Hides the popup.
	/// </summary>
	/// <param name="type">Type.</param>
	public void HidePopup(UIType type){
		m_PopupCount--;
		if (m_PopupCount < 0) {
			m_PopupCount = 0;
		}
		GetUI(type).HideUI();
	}

	public void ShowInGamePopup(UIType type){
		m_PopupCount++;
		ShowPopup(type);
	}
	
	public void HideInGamePopup(UIType type){
		m_PopupCount--;
		if (m_PopupCount < 0) {
			m_PopupCount = 0;
		}
		HidePopup(type);
	}

	public void Back (){
		// Since ShowUI stores the screen it leaves, two Back calls toggle between the same two
		// screens.
		if(m_LastUIType != UIType.None){
			ShowUI(m_LastUIType);
		}
	}

	public HEBaseUI GetUI(UIType type){
		// Linear search returning null for a type with no entry; callers here use the result
		// without a check.
		foreach (UIData data in uiData) {
			if(data.type == type){
				return data.ui;
			}
		}
		return null;
	}

	/// <summary>
	/// Shows the background.
	/// </summary>
	public void ShowBackground(bool setDeaultZOrder = true){
		if (setDeaultZOrder) {
			ChangeBackgroundZOrder(1);
		}
		Debug.Log ("ShowBG:" + m_BackgroundRefCount);

		// Post-increment: only the 0 to 1 call activates the background, snapping alpha to 0 and
		// fading to 0.8 over 0.5 s.
		if (m_BackgroundRefCount++ == 0) {
			background.SetActive(true);
			background.GetComponent<Image>().CrossFadeAlpha(0,0,true);
			background.GetComponent<Image>().CrossFadeAlpha(0.8f,0.5f,true);
		}
	}

	public void HideBackground(){
		Debug.Log ("HideBG:"+m_BackgroundRefCount);
		// Pre-decrement: only the call reaching 0 fades out, and deactivation waits 0.5 s for the
		// fade.
		if (--m_BackgroundRefCount == 0) {
			background.GetComponent<Image>().CrossFadeAlpha(0.8f,0,true);
			background.GetComponent<Image>().CrossFadeAlpha(0,0.5f,true);
			Invoke("OnHideComplete",.5f);
		}
		if (m_BackgroundRefCount < 0) {
			m_BackgroundRefCount = 0;
		}
	}
	
	public void ChangeBackgroundZOrder(int zOrder = 1){
		background.transform.SetSiblingIndex (zOrder);
	}
	void OnHideComplete(){
		// A ShowBackground during the fade raises the count again, keeping the background active.
		if (m_BackgroundRefCount == 0) {
			background.SetActive (false);
		}
	}
	#endregion


	public void GameOver(){
		Debug.Log ("in GameOver");
		// Priority order: revive needs both managers and a ready video ad, then appraise, then a
		// new achievement.
		if(HESingleton<GameManager>.Instance.CanRevive() && HESingleton<GameDataManager>.Instance.CanRevive() && AdManager.Instance.IsVideoReady()){
			Debug.Log("show Revive");
			ShowPopup(UIType.RevivePopup);
		}else if(HESingleton<GameDataManager>.Instance.CanAppraise()){
			Debug.Log("show App");
			ShowPopup(UIType.AppraisePopup);
		}else if(HESingleton<GameAchievement>.Instance.GetFirstCompleteArchievement().Count>0){
			Debug.Log("Show New Achievement");
			ShowNewAchievement();
		}else{
			Debug.Log("Gameover");
			ShowUI(UIType.GameOverUI);
		}
	}
	
	public void ShowNewAchievement(){
		List<GameAchievement.AchievementItem> items = HESingleton<GameAchievement>.Instance.GetFirstCompleteArchievement();
		if(items.Count>0){
			NewAchievementPopup newAchievement = GetUI(UIType.NewAchievementPopup) as NewAchievementPopup;
			
			// Only the first completed achievement is shown per call.
			newAchievement.achievement = items[0];
			
			ShowPopup(UIType.NewAchievementPopup);
		}
	}
}
