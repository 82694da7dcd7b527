/*
 * Guides the player to a UI button for a daily event or quest. A prepare step first sets the
 * difficulty and the stage and level that play will use. TutorialToButton then opens the right tab
 * and parents a pointing-hand sprite onto the target button. The hand is created lazily from a
 * prefab and reused, and it hides when the pointed button is clicked; that click handler then
 * removes itself. An input-blocking panel is switched on around each tab change.
 */
using UnityEngine;

public class UIGO_Tutorial_Manager : MonoBehaviour {

	public GameObject UIGO_TipHand_Prefab;
	private GameObject uiGO_TipHand;
	/// <summary>
	/// Instantiates the hand on first access; later calls return the same instance, so one hand
	/// serves every tutorial.
	/// </summary>
	public GameObject UIGO_TipHand
	{
		get{
			if(null == uiGO_TipHand)
			{
				uiGO_TipHand = Instantiate(UIGO_TipHand_Prefab) as GameObject;
				uiGO_TipHand.transform.localScale = new Vector3(0.5f,0.5f,1f);
			}
			return uiGO_TipHand;
		}
	}

	public GameObject UIGO_AvoidInputPanel;

	// Use this for initialization
	void Start () {
		Init();
	}

	void Init()
	{

	}

	/// <summary>
	/// Level and AMMO point the hand at a button; WeaponLv and WeaponNum only open the gun shop
	/// with the hand hidden.
	/// </summary>
	public enum EUITutorial
	{
		Level,
		AMMO,
		WeaponLv,
		WeaponNum,
	}

	public void TutorialDailyEventPrepare( DailyEventSystemManager.DailyEventType theDET)
	{
		if(theDET.DailyEventEnum == DailyEventSystemManager.EDailyEvent.LevelComplete)
		{
			int theStageIndex = 0;
			int theLevelIndex = 0;

			BattleManager.EGameDifficulty theD = BattleManager.EGameDifficulty.EGD_Easy;

			// Param 1, 2 and 3 pick easy, normal and hard; any other value keeps the easy default.
			switch(theDET.DailyEventParam)
			{
				case 1:
					theD =	BattleManager.EGameDifficulty.EGD_Easy;
					break;
				case 2:
					theD =	BattleManager.EGameDifficulty.EGD_Normal;
					break;
				case 3:
					theD =	BattleManager.EGameDifficulty.EGD_Hard;
					break;
			}

			// Unlike the quest path, no unlock check follows; the indices come straight from the
			// level data for that difficulty.
			theStageIndex = LevelsDataManager.GetUnLockStageIndex(theD);
			theLevelIndex = LevelsDataManager.GetUnLockLevelIndex(theStageIndex, theD );


			PlayerEquipManager.instance.SetDifficulty( theD);
			PlayerEquipManager.instance.SetStageLevelSelected( theStageIndex, theLevelIndex );
		}
	}

	public void TutorialDailyEvent(DailyEventSystemManager.DailyEventType theDET )
	{
		// Prepare runs first so the selection is set before the play tab opens; other event types
		// get no pointer.
		TutorialDailyEventPrepare(theDET);
		switch(theDET.DailyEventEnum)
		{
			case DailyEventSystemManager.EDailyEvent.LevelComplete:
				TutorialToButton (EUITutorial.Level);
				break;
			case DailyEventSystemManager.EDailyEvent.BuyWeaponAMMO:
				TutorialToButton (EUITutorial.AMMO);
				break;
		}
	}

	public bool TutorialQuestPrepare(QuestSystemManager.Quest theQ )
	{
		if(theQ.QuestType.QuestEnum == QuestSystemManager.EQuest.LevelComplete)
		{
			// Stage and level come from the quest's requirement, so they may name a locked level
			// and are checked below.
			int theStageIndex = Game_Common.QuestSystemManager.GetStageIndexByRequire(theQ.Require);
			int theLevelIndex = Game_Common.QuestSystemManager.GetLevelIndexByRequire(theQ.Require);

			BattleManager.EGameDifficulty theD = BattleManager.EGameDifficulty.EGD_Easy;

			switch(theQ.QuestType.QuestParam)
			{
				case 1:
					theD =	BattleManager.EGameDifficulty.EGD_Easy;
					break;
				case 2:
					theD =	BattleManager.EGameDifficulty.EGD_Normal;
					break;
				case 3:
					theD =	BattleManager.EGameDifficulty.EGD_Hard;
					break;
			}

			// Both stage and level must be unlocked; otherwise the player gets an info popup and
			// the tutorial stops.
			if(LevelsDataManager.instance.IfStageUnLock(theStageIndex, theD)
				&& LevelsDataManager.instance.IfLevelUnLock(theStageIndex,theLevelIndex,theD))
			{

				PlayerEquipManager.instance.SetDifficulty( theD );
				PlayerEquipManager.instance.SetStageLevelSelected( theStageIndex, theLevelIndex );
				return true;
			}
			else
			{
				MainGUIManager.instance.OpenInfo("You do not yet unlock the level.");
				return false;
			}

		}
		// Non-level quests need no selection and always proceed.
		return true;
	}

	public void TutorialQuest(QuestSystemManager.Quest theQ )
	{
		// A false result means the level is locked, and then no tab or hand is shown.
		if(TutorialQuestPrepare( theQ ))
		{
			switch(theQ.QuestType.QuestEnum)
			{
				case QuestSystemManager.EQuest.LevelComplete:
					TutorialToButton (EUITutorial.Level);
					break;
				case QuestSystemManager.EQuest.WeaponLv:
					TutorialToButton (EUITutorial.WeaponLv);
					break;
				case QuestSystemManager.EQuest.WeaponNum:
					TutorialToButton (EUITutorial.WeaponNum);
					break;
			}
		}
	}

	public void TutorialToButton( EUITutorial theUITutorialEnum )
	{

		switch(theUITutorialEnum)
		{
				case EUITutorial.Level:
					{
							GameObject theBtn = null;

							theBtn = MainGUIManager.instance.UIGO_TabButtons_Manager.gameObject.transform.Find("Btn_Play").gameObject;

							// The input blocker wraps the tab switch and panel refresh, and it is
							// turned off again before the method returns.
							UIGO_AvoidInputPanel.SetActive(true);

							MainGUIManager.instance.OpenLevelTab();
							GUI_Level_Manager.instance.UpdatePanel();

							// CloseUITutorial unsubscribes itself, so the hand hides on the first
							// press of this button only.
							UIEventListener.Get( theBtn ).onClick += CloseUITutorial;
							OpenTipHand( theBtn );

							UIGO_AvoidInputPanel.SetActive(false);
					}
						break;
				case EUITutorial.AMMO:
					{
							GameObject theBtn = null;

							theBtn = MainGUIManager.instance.UIGunShopPanel.gameObject.transform.Find("Panel-Buyed/Btn_EquipCrashBuy").gameObject;
							
							UIGO_AvoidInputPanel.SetActive(true);
							
							MainGUIManager.instance.OpenGunShopTab();
							
							UIEventListener.Get( theBtn ).onClick += CloseUITutorial;
							OpenTipHand( theBtn );
							
							UIGO_AvoidInputPanel.SetActive(false);
					}
						break;
				case EUITutorial.WeaponLv:
						// These quest types show no hand, so a hand left on another button is
						// hidden first.
						UIGO_TipHand.SetActive(false);

						UIGO_AvoidInputPanel.SetActive(true);
						
						MainGUIManager.instance.OpenGunShopTab();
						
						UIGO_AvoidInputPanel.SetActive(false);
						break;
				case EUITutorial.WeaponNum:
						UIGO_TipHand.SetActive(false);
						
						UIGO_AvoidInputPanel.SetActive(true);
						
						MainGUIManager.instance.OpenGunShopTab();
						
						UIGO_AvoidInputPanel.SetActive(false);
						break;
		}
	}

	public void OpenTipHand( GameObject theGO )
	{
		// Reparents the hand to the button at its local origin and reapplies the half scale, since
		// reparenting keeps world scale and can alter local scale.
		UIGO_TipHand.transform.parent = theGO.transform;
		UIGO_TipHand.transform.localPosition = Vector3.zero;
		UIGO_TipHand.transform.localScale = new Vector3(0.5f,0.5f,1f);
		// The hand sits one depth above the button's sprite so it draws on top, so both objects
		// need a UISprite.
		UIGO_TipHand.GetComponent<UISprite>().depth = theGO.GetComponent<UISprite>().depth + 1;
		UIGO_TipHand.SetActive(true);
	}

	public void CloseUITutorial( GameObject theGO )
	{
		UIGO_TipHand.SetActive(false);

		// Removing itself keeps repeated tutorials from stacking close handlers on the same
		// button.
		UIEventListener.Get( theGO) .onClick -= CloseUITutorial;
	}


}
