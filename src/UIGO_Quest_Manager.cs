/*
 * Fills a grid with one row per quest and lets the player claim a finished quest or get guidance
 * for an unfinished one. Each time the panel is enabled, it reloads the quest list and walks quest
 * indexes from 1 to the total. For each index it reuses or creates a row and fills its icon,
 * description, progress, two reward slots and completion state. The row's UIGO_Param keeps the
 * quest index, which both click handlers read back.
 */
using UnityEngine;
using System;

public class UIGO_Quest_Manager : MonoBehaviour {

	#region > Datas < --------------------------------------

	public GameObject UIPrefab_QuestUnit;
	public UIGrid UIGrid_QuestUnitList;

	#endregion

	#region > Init < ---------------------------------------
	/// <summary>
	/// Runs on every activation, so rows are rebuilt from fresh quest data each time the panel is
	/// shown.
	/// </summary>
	private void OnEnable()
	{
		Game_Common.QuestSystemManager.GetQuestListData();
		UpdatePanel();
	}

	private void Start()
	{
		Init();
	}

	private void Init()
	{
		InitPanel();
	}
	
	private void InitPanel()
	{

	}

	private void UpdatePanel()
	{
		int TotalNum = 0;
		TotalNum = Game_Common.QuestSystemManager.GetQuestTotalNum();
		// Quest indexes are 1-based: with a total of 3, quests 1, 2 and 3 are updated.
		for(int i=0;i< TotalNum;i++)
		{
			UpdateQuestUnit(i+1);
		}
	}

	private void UpdateQuestUnit(int theIndex)
	{
		QuestSystemManager.Quest aQuest = null;
		GameObject aGO = null;
		aQuest = Game_Common.QuestSystemManager.GetQuest (theIndex);
		aGO = UI_Utility.GetUIGridItemGO (UIGrid_QuestUnitList, theIndex);
		// When GetQuest returns null, any existing row at that index is left unchanged.
		if (aQuest != null) {
			
			// Listeners are added only when a row is created, so reused rows do not collect
			// duplicate handlers.
			if (null == aGO) {
				aGO = UI_Utility.AddUIGridItemByPrefab (UIGrid_QuestUnitList, UIPrefab_QuestUnit);
				UIEventListener.Get (aGO).onClick += SVItemOnClick;
				UIEventListener.Get (aGO.transform.Find ("Btn_Do").gameObject).onClick += DoOnClick;
			}
			
			// The prefab's UIGO_Param must already hold an array with at least one slot.
			aGO.GetComponent<UIGO_Param>().ParamArray[0] = theIndex.ToString();
			aGO.name = UIPrefab_QuestUnit.name + "_" + aQuest.QuestId;
			aGO.transform.Find ("Sprite_Icon").GetComponent<UISprite>().spriteName = Game_Common.DataManager.GetQuestData (aQuest.QuestId).ArtResource;
			if (aQuest.QuestType.QuestEnum == QuestSystemManager.EQuest.LevelComplete)
			{
				// Level quests format the description with the stage and level derived from
				// RequireNum, each shifted to count from 1, and hide the progress label.
				aGO.transform.Find ("Label_Desc").GetComponent<UILabel>().text = string.Format(Game_Common.DataManager.QuestDataDict[aQuest.QuestId].Desc, (Game_Common.QuestSystemManager.GetStageIndexByRequire(Game_Common.DataManager.QuestDataDict[aQuest.QuestId].RequireNum)+1), (Game_Common.QuestSystemManager.GetLevelIndexByRequire(Game_Common.DataManager.QuestDataDict[aQuest.QuestId].RequireNum)+1));
				aGO.transform.Find ("Label_Progress").GetComponent<UILabel>().text = aQuest.DoneNum.ToString()+"/"+aQuest.Require;
				aGO.transform.Find ("Label_Progress").gameObject.SetActive(false);
			}
			else
			{
				// Other quests put RequireNum into the description and show progress as done over
				// required, for example "3/10".
				aGO.transform.Find ("Label_Desc").GetComponent<UILabel>().text = string.Format(Game_Common.DataManager.QuestDataDict[aQuest.QuestId].Desc, Game_Common.DataManager.QuestDataDict[aQuest.QuestId].RequireNum);
				aGO.transform.Find ("Label_Progress").GetComponent<UILabel>().text = aQuest.DoneNum.ToString()+"/"+aQuest.Require;
				aGO.transform.Find ("Label_Progress").gameObject.SetActive(true);
			}
			
			aGO.transform.Find ("Label_Award/Sprite_Award_1_Icon").GetComponent<UISprite>().spriteName = Game_Common.RewardSystemManager.GetRewardSpriteName(Game_Common.DataManager.GetQuestData (aQuest.QuestId).RewardId,1);
			aGO.transform.Find ("Label_Award/Sprite_Award_1_Icon/Label_Num").GetComponent<UILabel>().text = "x "+Game_Common.RewardSystemManager.GetRewardNum(Game_Common.DataManager.GetQuestData (aQuest.QuestId).RewardId,1);
			aGO.transform.Find ("Label_Award/Sprite_Award_2_Icon").GetComponent<UISprite>().spriteName = Game_Common.RewardSystemManager.GetRewardSpriteName(Game_Common.DataManager.GetQuestData (aQuest.QuestId).RewardId,2);
			aGO.transform.Find ("Label_Award/Sprite_Award_2_Icon/Label_Num").GetComponent<UILabel>().text = "x "+Game_Common.RewardSystemManager.GetRewardNum(Game_Common.DataManager.GetQuestData (aQuest.QuestId).RewardId,2);
			
			// A completable quest shows the completed mark in place of the Btn_Do button.
			if (Game_Common.QuestSystemManager.IsCanCompleteQuest(theIndex))
			{
				aGO.transform.Find ("Sprite_CanCompleted").gameObject.SetActive(true);
				aGO.transform.Find ("Btn_Do").gameObject.SetActive(false);
			}
			else
			{
				aGO.transform.Find ("Sprite_CanCompleted").gameObject.SetActive(false);
				aGO.transform.Find ("Btn_Do").gameObject.SetActive(true);
			}
			
		}
	}
	#endregion
	
	#region > Event < --------------------------------------------
	void SVItemOnClick (GameObject theGO)
	{
		int index = int.Parse(theGO.GetComponent<UIGO_Param>().ParamArray[0]);
	
		
		if (Game_Common.QuestSystemManager.IsCanCompleteQuest(index))
		{
			// After claiming, the row is removed from the grid.
			Game_Common.QuestSystemManager.ObtainQuestReward (index);
			UI_Utility.RemoveUIGridItem(UIGrid_QuestUnitList, theGO);
		}
		else
		{
			// Passed the Btn_Do child because DoOnClick reads the index from the clicked object's
			// parent.
			DoOnClick(theGO.transform.Find ("Btn_Do").gameObject);
		}
	}
	
	void DoOnClick (GameObject theGO)
	{
		// Btn_Do must be a direct child of the row carrying UIGO_Param.
		int index = int.Parse (theGO.transform.parent.GetComponent<UIGO_Param>().ParamArray [0]);
		
		if (!Game_Common.QuestSystemManager.IsCanCompleteQuest (index)) {
			MainGUIManager.instance.UIGO_Tutorial_Manager.TutorialQuest(Game_Common.QuestSystemManager.GetQuest (index));

		}
	}
	#endregion
}
