/*
 * Shows a panel listing ways to get a resource the player lacks. A caller picks one of the presets
 * (SetSkillPoint, SetSkillLab, SetMoney). Each preset builds a list of LackUnitInfo entries and
 * passes it to SetPanel. SetPanel sets the header icon and rebuilds the grid with one clickable
 * row per entry, storing each entry's ParamArray on the row's UIGO_Param. A row click reads that
 * array back, parses its first element as an EItemWay, opens the matching tab or a rewarded ad,
 * and hides the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;


public class UIGO_NotEnough_Manager : MonoBehaviour {

	#region > Datas < --------------------------------------

	public UISprite UISprite_Item;
	public UIGrid UIGrid_Root;
	public GameObject Prefab_Unit;
	public UIButton UIBtn_Close;

	public UIAtlas[] UIAtlas_Array;
	/// <summary>
	/// Values travel through ParamArray as their names via ToString and come back through
	/// Enum.Parse, so renaming a member changes the strings the click handler expects.
	/// </summary>
	public enum EItemWay
	{
		WatchVideo=0,
		Quest,
		DailyEvent,
		CompleteLevel,
	}

	/// <summary>
	/// One row of the panel: AtlasIndex indexes UIAtlas_Array and is 0 when not set, and
	/// ParamArray[0] must be an EItemWay name.
	/// </summary>
	public class LackUnitInfo
	{
		public int AtlasIndex;
		public string SpriteName;
		public string Text;
		public string[] ParamArray;
	}

	#endregion

	#region > Init < ---------------------------------------
	private void Start()
	{
		Init ();
	}

	private void Init()
	{
		UIEventListener.Get (UIBtn_Close.gameObject).onClick += Btn_Close_OnClick;
	}

	public void SetPanel (int theAtlasIndex ,string theSpriteName, List<LackUnitInfo> theList)
	{
		SetItem (theAtlasIndex,theSpriteName);
		SetUnitList (theList);
	}

	private void SetItem (int theAtlasIndex, string theSprite)
	{
		UISprite_Item.atlas = UIAtlas_Array [theAtlasIndex];
		UISprite_Item.spriteName = theSprite;
	}

	private void SetUnitList (List<LackUnitInfo> theList)
	{
		// Clearing first makes repeated SetPanel calls replace rows instead of adding to them; a
		// null list leaves the grid empty, which is how SetSkillLab shows no options.
		UI_Utility.RemoveUIGridAllChild (UIGrid_Root);

		if(theList == null)
			return;
		
		for (int i = 0;i<theList.Count;i++)
		{
			// The prefab must have Sprite_Icon and Label_Desc children and a UIGO_Param component,
			// or the lookups below throw.
			GameObject aUnit = UI_Utility.AddUIGridItemByPrefab(UIGrid_Root,Prefab_Unit);
			aUnit.gameObject.transform.Find("Sprite_Icon").GetComponent<UISprite>().atlas = UIAtlas_Array[theList[i].AtlasIndex];
			aUnit.gameObject.transform.Find("Sprite_Icon").GetComponent<UISprite>().spriteName = theList[i].SpriteName;
			aUnit.gameObject.transform.Find("Label_Desc").GetComponent<UILabel>().text = theList[i].Text;
			aUnit.gameObject.GetComponent<UIGO_Param>().ParamArray=theList[i].ParamArray;
			UIEventListener.Get (aUnit.gameObject).onClick += Btn_Unit_OnClick;
		}

	}

	private void Btn_Close_OnClick (GameObject theGO)
	{
		gameObject.SetActive (false);
	}

	private void Btn_Unit_OnClick (GameObject theGO)
	{
		string[]Param = theGO.GetComponent<UIGO_Param>().ParamArray;
		// Enum.Parse throws on a string that is not an EItemWay member name.
		EItemWay aWay = (EItemWay)Enum.Parse(typeof(EItemWay),Param[0]);
		switch(aWay)
		{
		case EItemWay.WatchVideo:
			// When no ad is ready nothing is shown, yet the panel still closes after the switch.
			if(UnityEngine.Advertisements.Advertisement.isReady()){
				UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions();
				options.pause = true;
				options.resultCallback = HandleShowResult;
				
				UnityEngine.Advertisements.Advertisement.Show(null, options);
			}
			break;
			
		case EItemWay.CompleteLevel:
			MainGUIManager.instance.OpenLevelTab();
			break;
		case EItemWay.DailyEvent:
			MainGUIManager.instance.OpenDailyEventTab();
			break;
		case EItemWay.Quest:
			MainGUIManager.instance.OpenQuestTab();
			break;
		}
		
		gameObject.SetActive (false);
	}

	private static void HandleShowResult (UnityEngine.Advertisements.ShowResult result)
	{
		switch (result)
		{
		// Gold is granted only for Finished; Skipped and Failed only log.
		case UnityEngine.Advertisements.ShowResult.Finished:
			PlayerDataManager.MoneyManager.AddGold(QY_UnityAdsManager.freeGoldNum);
			Debug.Log ("The ad was successfully shown.");
			break;
		case UnityEngine.Advertisements.ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case UnityEngine.Advertisements.ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
	#endregion

	#region > Call < -------------------------------------
	public void SetSkillPoint()
	{
		List<LackUnitInfo> aList = new List<LackUnitInfo>();
		// These entries leave AtlasIndex at 0, so their icons come from UIAtlas_Array[0] while the
		// header uses atlas 1.
		aList.Add(new LackUnitInfo(){SpriteName="btn_dailyevent",Text="Daily Event",ParamArray = new string[1]{EItemWay.DailyEvent.ToString()}});
		aList.Add(new LackUnitInfo(){SpriteName="btn_quest",Text="Quest",ParamArray = new string[1]{EItemWay.Quest.ToString()}});
		aList.Add(new LackUnitInfo(){SpriteName="btn_level",Text="Complete Level",ParamArray = new string[1]{EItemWay.CompleteLevel.ToString()}});
		SetPanel (1, "skillPoint", aList);
	}

	public void SetSkillLab()
	{
		SetPanel (1,"skillLab",null);
	}

	public void SetMoney()
	{
		List<LackUnitInfo> aList = new List<LackUnitInfo>();
		aList.Add(new LackUnitInfo(){AtlasIndex=1,SpriteName="Btn_WatchVideo",Text="Watch Video",ParamArray = new string[1]{EItemWay.WatchVideo.ToString()}});
		aList.Add(new LackUnitInfo(){SpriteName="btn_quest",Text="Quest",ParamArray = new string[1]{EItemWay.Quest.ToString()}});
		SetPanel (1,"glod",aList);
	}
	#endregion

}
