/*
 * Wires the main screen's tab buttons, each opening one panel through MainGUIManager.instance.
 * Listeners are added once in Start, and every handler ignores the clicked object.
 */
using UnityEngine;

public class UIGO_TabButtons_Manager : MonoBehaviour {

	#region > Datas < --------------------------------------
	public UIButton UIBtn_SignIn;
	public UIButton UIBtn_Lottery;
	public UIButton UIBtn_FreeGold;
	public UIButton UIBtn_DailyEvent;
	public UIButton UIBtn_Quest;
	public UIButton UIBtn_SkillManagement;
	#endregion

	#region > Init < --------------------------------------
	void Start()
	{
		Init();
	}
	
	private void Init()
	{
		// MainGUIManager.instance must exist when any of these buttons is clicked, since no
		// handler checks it for null.
		UIEventListener.Get(UIBtn_SignIn.gameObject).onClick += SignInBtnOnClick;
		UIEventListener.Get(UIBtn_Lottery.gameObject).onClick += LotteryBtnOnClick;
		UIEventListener.Get(UIBtn_FreeGold.gameObject).onClick += FreeGoldBtnOnClick;
		UIEventListener.Get(UIBtn_DailyEvent.gameObject).onClick += DailyEventBtnOnClick;
		UIEventListener.Get (UIBtn_Quest.gameObject).onClick += QuestBtnOnClick;
		UIEventListener.Get (UIBtn_SkillManagement.gameObject).onClick += Btn_SkillManagement_OnClick;
	}

	private void SignInBtnOnClick (GameObject theGO)
	{
		MainGUIManager.instance.OpenSignTab ();
	}
	
	private void LotteryBtnOnClick (GameObject theGO)
	{
		MainGUIManager.instance.OpenLotteryTab ();
	}
	
	private void FreeGoldBtnOnClick (GameObject theGO)
	{
		// The free-gold button opens the no-money tips rather than a tab of its own.
		MainGUIManager.instance.OpenNoMoneyTips ();
	}
	
	private void DailyEventBtnOnClick (GameObject theGO)
	{
		MainGUIManager.instance.OpenDailyEventTab ();
	}
	
	private void QuestBtnOnClick (GameObject theGO)
	{
		MainGUIManager.instance.OpenQuestTab ();
	}
	
	private void Btn_SkillManagement_OnClick (GameObject theGO)
	{
		MainGUIManager.instance.OpenSkillManagementTab ();
	}

	#endregion
}
