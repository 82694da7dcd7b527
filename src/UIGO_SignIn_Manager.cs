/*
 * Builds the daily sign-in grid from the player's sign status and lets the player claim today's
 * slot once. Status entry i maps to unit i+1 in UIGO_SignInUnitArray, which must hold at least as
 * many units as there are status entries.
 */
using UnityEngine;
using System;

public class UIGO_SignIn_Manager : MonoBehaviour {

	#region > Datas < --------------------------------------
	public GameObject[] UIGO_SignInUnitArray;
	#endregion

	#region > Init < --------------------------------------
	void Start()
	{
		Init();
	}

	private void Init()
	{
		int[] signIn = ServicePlayerData.GetPlayerSignStatus();
		for(int i =0;i<signIn.Length;i++)
		{
			// A status of 1 means signed in; any other value shows the slot unchecked.
			if (signIn[i] == 1)
			{
				InitSignInUnit(i+1, true);
			}
			else
			{
				InitSignInUnit(i+1, false);
			}
		}
		for(int i =0;i<signIn.Length;i++)
		{
			// Each unit's day number must already be in its UIGO_Param ParamArray[0], since this
			// class never writes it.
			UIEventListener.Get(UIGO_SignInUnitArray[i].gameObject).onClick += SignInBtnOnClick;
		}
	}

	private void InitSignInUnit(int theIndex, bool theIs)
	{
		UISprite aItem = UIGO_SignInUnitArray[theIndex-1].transform.Find("Sprite_Image").GetComponent<UISprite>();
		UISprite aChecker = UIGO_SignInUnitArray[theIndex-1].transform.Find("Sprite_Check").GetComponent<UISprite>();
		UILabel aNum = UIGO_SignInUnitArray[theIndex-1].transform.Find("Label_Num").GetComponent<UILabel>();
		UILabel aDay = UIGO_SignInUnitArray[theIndex-1].transform.Find("Label_Day").GetComponent<UILabel>();
		aItem.spriteName = Game_Common.DataManager.GameItemDict[Game_Common.DataManager.SignRewardDataArray[theIndex-1].GameItemId].SpriteImageNameStr;
		aDay.text = "Day "+theIndex;
		aNum.text = string.Empty + Game_Common.DataManager.SignRewardDataArray[theIndex-1].GameItemNum;
		if (ServicePlayerData.IsTodaySignIn(theIndex)){
			UIGO_SignInUnitArray[theIndex-1].GetComponent<UISprite>().color = Color.yellow;
		}
		aChecker.gameObject.SetActive (theIs);
	}

	public void SignInBtnOnClick (GameObject theGO)
	{
		int[] signIn = ServicePlayerData.GetPlayerSignStatus();
		int index = int.Parse(theGO.GetComponent<UIGO_Param>().ParamArray[0]);
		// Day n falls n-1 days after SignInFirstDay, so day 3 is the first day plus 2 days.
		// Comparing short date strings matches the calendar day regardless of time of day.
		DateTime dateTime = (ServicePlayerData.SignInFirstDay + new TimeSpan(index-1,0,0,0));
		if (DateTime.Now.ToShortDateString()==dateTime.ToShortDateString()&&signIn[index-1] == 0)
		{
			ServicePlayerData.SignIn(index);
			ObtainReward(index);
			InitSignInUnit(index,true);
		}
	}
	
	void ObtainReward (int theIndex)
	{
		// Skips any day beyond the reward table.
		if (theIndex <= Game_Common.DataManager.SignRewardDataArray.Length) 
		{
			Game_Common.PlayerDataManager.ObtainGameItem(Game_Common.DataManager.SignRewardDataArray [theIndex -1 ].GameItemId, Game_Common.DataManager.SignRewardDataArray [theIndex-1].GameItemNum);

			if (null != MainGUIManager.instance) 
			{			
				MainGUIManager.instance.OpenInfo ("Congratulations!\nYou get:", Game_Common.DataManager.SignRewardDataArray [theIndex -1 ].GameItemId, Game_Common.DataManager.SignRewardDataArray [theIndex-1].GameItemNum);
			}
		}
	}
	
	#endregion
}
