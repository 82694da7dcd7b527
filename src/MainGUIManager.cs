using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The menu scene ("Tab_Level"): shows one tab at a time under UIGO_TabRoot, opens the popups and
/// keeps the red dots of the tab buttons.
/// </summary>
public class MainGUIManager : MonoBehaviour {
	public static MainGUIManager instance;

	public enum EInitGUIState {
		EIGS_None = 0,
		EIGS_Level,
	}

	/// <summary>
	/// Set before the menu scene loads to choose the tab it opens on; used once.
	/// </summary>
	public static EInitGUIState InitGUIState = EInitGUIState.EIGS_None;

	public GameObject UIGO_TabRoot;
	public GameObject UIGO_LevelTab;
	public GameObject UIGO_SignTab;
	public GameObject UIGO_LotteryTab;
	public GameObject UIGO_DailyEventTab;
	public GameObject UIGO_QuestTab;
	public GameObject UIGO_SkillManagementTab;
	public GameObject UIGunShopPanel;

	// The panel that holds Btn_NoMoney_OK and Btn_NoMoney_Cancel.
	public GameObject UIGO_NoMoneyTips;
	public UIGO_Info_Manager UIGO_Info_Manager;
	public UIGO_Tutorial_Manager UIGO_Tutorial_Manager;
	public UIGO_NotEnough_Manager UIGO_NotEnough_Manager;
	public UIGO_SkillManagement_Manager UIGO_SkillManagement_Manager;
	public UIGO_TabButtons_Manager UIGO_TabButtons_Manager;

	void Awake() {
		instance = this;
	}

	void Start() {
		UIGO_SkillManagement_Manager.Init();
		UpdateNewSign();

		if (EInitGUIState.EIGS_Level == InitGUIState) {
			InitGUIState = EInitGUIState.EIGS_None;
			OpenLevelTab();
		}
	}

	#region Tab
	private void OpenTab(GameObject theTab, string theTabName) {
		UI_Utility.OpenUIPanel(UIGO_TabRoot, theTab);
		Game_Common.QY_UnityAnalytics.OpenMainUITab(theTabName);
	}

	public void OpenLevelTab() {
		OpenTab(UIGO_LevelTab, "Level");
	}

	public void OpenSignTab() {
		OpenTab(UIGO_SignTab, "Sign");
	}

	public void OpenLotteryTab() {
		OpenTab(UIGO_LotteryTab, "Lottery");
	}

	public void OpenDailyEventTab() {
		OpenTab(UIGO_DailyEventTab, "DailyEvent");
	}

	public void OpenQuestTab() {
		OpenTab(UIGO_QuestTab, "Quest");
	}

	public void OpenSkillManagementTab() {
		OpenTab(UIGO_SkillManagementTab, "SkillManagement");
	}

	public void OpenGunShopTab() {
		OpenTab(UIGunShopPanel, "GunShop");
	}
	#endregion

	#region Popup
	public void OpenInfo(string theText, KeyValuePair<int, int>[] theArray) {
		UIGO_Info_Manager.gameObject.SetActive(true);
		UIGO_Info_Manager.SetPanel(theText, theArray);
	}

	public void OpenInfo(string theText, int theGameItemId, int theNum) {
		OpenInfo(theText, new KeyValuePair<int, int>[] { new KeyValuePair<int, int>(theGameItemId, theNum) });
	}

	public void OpenInfo(string theText) {
		OpenInfo(theText, null);
	}

	/// <summary>
	/// Shows the not-enough panel as UIGO_NotEnough_Manager's Set calls filled it.
	/// </summary>
	public void OpenNotEnough() {
		UIGO_NotEnough_Manager.gameObject.SetActive(true);
	}

	public void OpenNoMoneyTips() {
		UIGO_NoMoneyTips.SetActive(true);
		Game_Common.QY_UnityAnalytics.UnityAds_OpenMainPanel();
	}

	public void CloseNoMoneyTips() {
		UIGO_NoMoneyTips.SetActive(false);
	}
	#endregion

	/// <summary>
	/// The daily event button's red dot lights for a claimable event and its remind sign for an
	/// unfinished one; the quest button's red dot follows the quest system.
	/// </summary>
	public void UpdateNewSign() {
		GameObject theDailyEventBtn = UIGO_TabButtons_Manager.UIBtn_DailyEvent.gameObject;

		UI_Utility.SwitchUINewSign(theDailyEventBtn, Game_Common.DailyEventSystemManager.IsSystemAnyRedDot());
		UI_Utility.SwitchUIRemindSign(theDailyEventBtn, Game_Common.DailyEventSystemManager.IsSystemAnyRemind());
		UI_Utility.SwitchUINewSign(UIGO_TabButtons_Manager.UIBtn_Quest.gameObject, Game_Common.QuestSystemManager.IsSystemAnyRedDot());
	}
}
