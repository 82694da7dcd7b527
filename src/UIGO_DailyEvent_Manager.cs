/*
 * Builds the daily event list in a UIGrid, one unit per event, and handles its clicks. Each time
 * the panel is enabled it fetches the event list data and then fills units by 1-based index,
 * reusing existing grid items and creating new ones from the prefab only when missing. Each unit
 * stores its index as a string, and both click handlers parse it back to look the event up again.
 * Clicking a completable unit claims its reward and rebuilds the list. Otherwise, the unit click
 * and its Do button both open the tutorial for that event type.
 */
using UnityEngine;


public class UIGO_DailyEvent_Manager : MonoBehaviour 
{
	public GameObject UIPrefab_DailyEventUnit;
	public UIGrid UIGrid_DailyEventUnitList;
	
	void OnEnable()
	{
		// The list data must be fetched before UpdatePanel, because UpdatePanel reads the total
		// and every event from it.
		Game_Common.DailyEventSystemManager.GetDailyEventListData();
		UpdatePanel();
	}
	
	void Start () 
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
		int tempCount = 0;
		tempCount = Game_Common.DailyEventSystemManager.GetDailyEventTotalNum();
		
		// Indexes start at 1: with 3 events, units 1, 2 and 3 are filled.
		for (int i = 0; i < tempCount; i++) 
		{
			UpdateDailyEventUnit(i + 1);
		}
	}
	
	// to update the dailyevent unit  
	// dailyEvent.id = index 
	private void UpdateDailyEventUnit(int theIndex)
	{
		DailyEventSystemManager.DailyEvent tempDailyEvent = null;
		GameObject tempDailyEventUnit = null;
		
		tempDailyEvent = Game_Common.DailyEventSystemManager.GetDailyEvent(theIndex);
		// An existing unit at this index is reused, and handlers are attached only when a unit is
		// created, so reopening the panel never subscribes them twice.
		tempDailyEventUnit = UI_Utility.GetUIGridItemGO(this.UIGrid_DailyEventUnitList,theIndex);
		
		
		if (tempDailyEvent != null)
		{
			if (null == tempDailyEventUnit)
			{
				tempDailyEventUnit = UI_Utility.AddUIGridItemByPrefab(this.UIGrid_DailyEventUnitList,this.UIPrefab_DailyEventUnit);
				UIEventListener.Get(tempDailyEventUnit).onClick += SVItemOnClick;
				
				UIEventListener.Get(tempDailyEventUnit.transform.Find("Btn_Do").gameObject).onClick += DoOnClick;
			}
		
			// Both click handlers read this index back with int.Parse; DoOnClick reads it from the
			// button's parent, so Btn_Do must be a direct child of the unit.
			tempDailyEventUnit.GetComponent<UIGO_Param>().ParamArray[0] = theIndex.ToString();
			
			// DailyEventId is 1-based in the data array, so id 4 reads element 3.
			tempDailyEventUnit.transform.Find("Sprite_Icon").GetComponent<UISprite>().spriteName = Game_Common.DataManager.DailyEventDataArray[tempDailyEvent.DailyEventId-1].ArtResource;
			// Desc is a format string that receives RequireNum, for example "Win {0} battles" with
			// 5 gives "Win 5 battles".
			tempDailyEventUnit.transform.Find("Label_Desc").GetComponent<UILabel>().text = 
				string.Format(Game_Common.DataManager.DailyEventDataArray[tempDailyEvent.DailyEventId-1].Desc,Game_Common.DataManager.DailyEventDataArray[tempDailyEvent.DailyEventId-1].RequireNum);

			// Progress comes from the live event rather than the table, for example "2/5".
			tempDailyEventUnit.transform.Find("Label_Progress").GetComponent<UILabel>().text = tempDailyEvent.DoneNum.ToString()+"/"+tempDailyEvent.RequireNum;
			
			// Award slots 1 and 2 both come from the event's single RewardId, selected by the
			// second argument.
			tempDailyEventUnit.transform.Find("Label_Award/Sprite_Award_1_Icon").GetComponent<UISprite>().spriteName = 
				Game_Common.RewardSystemManager.GetRewardSpriteName(Game_Common.DataManager.DailyEventDataArray[tempDailyEvent.DailyEventId-1].RewardId,1);
			
			tempDailyEventUnit.transform.Find("Label_Award/Sprite_Award_1_Icon/Label_Num").GetComponent<UILabel>().text =
				"x "+
				Game_Common.RewardSystemManager.GetRewardNum(Game_Common.DataManager.DailyEventDataArray[tempDailyEvent.DailyEventId-1].RewardId,1);
			
			tempDailyEventUnit.transform.Find("Label_Award/Sprite_Award_2_Icon").GetComponent<UISprite>().spriteName = 
				Game_Common.RewardSystemManager.GetRewardSpriteName(Game_Common.DataManager.DailyEventDataArray[tempDailyEvent.DailyEventId-1].RewardId,2);
			
			tempDailyEventUnit.transform.Find("Label_Award/Sprite_Award_2_Icon/Label_Num").GetComponent<UILabel>().text = 
				"x "+
					Game_Common.RewardSystemManager.GetRewardNum(Game_Common.DataManager.DailyEventDataArray[tempDailyEvent.DailyEventId-1].RewardId,2);
			
			// Exactly one of the ready marker and the Do button is visible: the marker when the
			// reward can be claimed, the button otherwise.
			if (Game_Common.DailyEventSystemManager.IsCanCompleteDailyEvent(theIndex))
			{
				tempDailyEventUnit.transform.Find("Sprite_CanCompleted").gameObject.SetActive(true);
				tempDailyEventUnit.transform.Find("Btn_Do").gameObject.SetActive(false);
			}
			else
			{
				tempDailyEventUnit.transform.Find("Sprite_CanCompleted").gameObject.SetActive(false);
				tempDailyEventUnit.transform.Find("Btn_Do").gameObject.SetActive(true);
			}
		}
	}
	
	private void SVItemOnClick(GameObject theGO)
	{
		int tempDailyEventIndex = int.Parse(theGO.GetComponent<UIGO_Param>().ParamArray[0]);
		
		// should check can be done or not 
		if (Game_Common.DailyEventSystemManager.IsCanCompleteDailyEvent(tempDailyEventIndex) )
		{
			Game_Common.DailyEventSystemManager.ObtainDailyEventReward(tempDailyEventIndex);
			// Claiming reloads the list without this event, so the unit leaves the grid at once and
			// the remaining units take the indexes of the reloaded list.
			theGO.transform.parent = null;
			UI_Utility.RemoveUIGridItem(this.UIGrid_DailyEventUnitList,theGO);
			UpdatePanel();
		}
		else
		{
			// Btn_Do is passed rather than the unit, because DoOnClick climbs to the button's
			// parent to find the index.
			DoOnClick(theGO.transform.Find("Btn_Do").gameObject);
		}
	}
	
	private void DoOnClick(GameObject theGO)
	{
		int tempDailyEventIndex = int.Parse(theGO.transform.parent.GetComponent<UIGO_Param>().ParamArray[0]);
		

		// The tutorial opens only for unfinished events; completable ones are claimed through the
		// unit click instead.
		if (Game_Common.DailyEventSystemManager.IsCanCompleteDailyEvent(tempDailyEventIndex) == false )
		{
			// to do action 
			MainGUIManager.instance.UIGO_Tutorial_Manager.TutorialDailyEvent(Game_Common.DailyEventSystemManager.GetDailyEvent(tempDailyEventIndex).DailyEventType);
		}
	}
}
