/*
 * Lists every skill as a button in a grid, shows skill points and free skill labs, and tracks
 * upgrades in progress. Another component must call Init, since Start is empty. Init creates one
 * button per skill in index order, so grid child i is treated as skill i afterwards. Update polls
 * each frame: it completes finished upgrades, refreshes the list and raises OnCompleteSkillUpgrade
 * with the skill index. For running upgrades it shows the remaining time and a progress bar.
 * Clicking a button opens the detail window for that skill.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIGO_SkillManagement_Manager : MonoBehaviour {
	
	#region > Datas < --------------------------------------
	
	public UIGrid UIGrid_SkillRoot;
	public GameObject Prefab_SkillBtn;
	public UILabel UILabel_SkillPointNum;
	public UILabel UILabel_SkillLabNum;

	/// <summary>
	/// Static, so subscribers hear completions from any instance; it is raised with the grid index
	/// of the skill.
	/// </summary>
	public static event System.Action<int> OnCompleteSkillUpgrade;

	public List<int> UpgradingSkillIndexList;
	public UIGO_SkillDetail_Window UIGO_SkillDetail_Window;
	
	#endregion

	#region > System < -------------------------------------

	private void OnEnable()
	{
		UpdateSkillPointNum ();
		UpdateSkillLabNum ();
		
		// These are static events, removed again in OnDisable so a disabled panel stops updating
		// its labels.
		SkillManagementSystemManager.OnSkillPointNumUpdate += UpdateSkillPointNum;
		SkillManagementSystemManager.OnSkillLabNumUpdate += UpdateSkillLabNum;
	}
	private void OnDisable()
	{
		SkillManagementSystemManager.OnSkillPointNumUpdate -= UpdateSkillPointNum;
		SkillManagementSystemManager.OnSkillLabNumUpdate -= UpdateSkillLabNum;
	}

	#endregion

	#region > Init < ---------------------------------------
	private void Start()
	{
	}

	public void Init()
	{
		UpgradingSkillIndexList = new List<int>();
		InitSkillList ();
		UpdateSkillPointNum ();
		UpdateSkillLabNum ();
	}

	private void InitSkillList()
	{
		for (int i = 0; i < Game_Common.SkillManagementSystemManager.GetSkillCount(); i++) 
		{
			GameObject aBtn = UI_Utility.AddUIGridItemByPrefab (UIGrid_SkillRoot, Prefab_SkillBtn);
			if (null != aBtn)
			{
				SetSkillBtn(aBtn, i);
			}
		}
		
		// Asks UIGrid to lay out the newly added children.
		UIGrid_SkillRoot.repositionNow = true;
		
	}

	private void SetSkillBtn(GameObject theGO, int theSkillIndex)
	{
		DataManager.SkillManagement_Data aData = Game_Common.SkillManagementSystemManager.GetSkillManagementData(theSkillIndex);
		theGO.name = "SVItem_Skill_" + aData.SkillID + "";
		UpdateSkillBtnInfo (theGO, theSkillIndex, aData);
		
		if (Game_Common.SkillManagementSystemManager.IsSkillInUpgrading(aData.SkillID))
		{
			UpgradingSkillIndexList.Add(theSkillIndex);
		}
		
		UIEventListener.Get (theGO).onClick += Btn_SkillBtn_OnClick;
	}

	private void UpdateSkillBtnInfo(GameObject theGO, int theSkillIndex,DataManager.SkillManagement_Data theSkillData)
	{
		theGO.transform.Find ("Label_SkillInfo").GetComponent<UILabel>().text = theSkillData.SkillInfo + " + " + Game_Common.SkillManagementSystemManager.GetSkillValue(theSkillData.SkillID);
		theGO.transform.Find ("Label_SkillLv").GetComponent<UILabel>().text = "Lv." + Game_Common.SkillManagementSystemManager.GetSkillLv(theSkillData.SkillID);
		// Slot 0 holds the skill ID and slot 1 the grid index, which the click handler reads.
		theGO.GetComponent<UIGO_Param>().ParamArray = new string[2]{theSkillData.SkillID.ToString (),theSkillIndex.ToString()};
	}
	
	private void UpdateSkillBtn(GameObject theGO, int theSkillIndex)
	{
		DataManager.SkillManagement_Data aData = Game_Common.SkillManagementSystemManager.GetSkillManagementData(theSkillIndex);
		UpdateSkillBtnInfo (theGO, theSkillIndex, aData);
	}

	private void UpdateSkillList()
	{
		for (int i = 0;i< UIGrid_SkillRoot.transform.childCount;i++)
		{
			GameObject aBtn = UIGrid_SkillRoot.transform.GetChild(i).gameObject;
			if (null != aBtn)
			{
				UpdateSkillBtn(aBtn, i);
			}
		}
	}

	private void UpdateSkillUpdateTimeInfo()
	{
		for (int i = 0; i < UIGrid_SkillRoot.transform.childCount; i++) 
		{
			GameObject aBtn = UIGrid_SkillRoot.transform.GetChild(i).gameObject;
			DataManager.SkillManagement_Data aSkillData = Game_Common.SkillManagementSystemManager.GetSkillManagementData(i);

			if (Game_Common.SkillManagementSystemManager.IsSkillInUpgrading(aSkillData.SkillID))
			{
				int aSkillLabIndex = Game_Common.SkillManagementSystemManager.GetSkillLabIndexBySkillID(aSkillData.SkillID);
				// When CompleteUpgradeSkill returns true, the timer is hidden, all button texts
				// are refreshed and listeners are told which index finished.
				if (Game_Common.SkillManagementSystemManager.CompleteUpgradeSkill(aSkillLabIndex))
				{
					UpgradingSkillIndexList.Remove(i);
					aBtn.transform.Find("UpgradeTimeInfo").gameObject.SetActive(false);
					UpdateSkillList();

					if (null != OnCompleteSkillUpgrade)
					{
						OnCompleteSkillUpgrade.Invoke(i);
					}
				}
				else
				{
					TimeSpan LeftTime = (Game_Common.SkillManagementSystemManager.GetUpgradeCompleteTime(aSkillLabIndex) - DateTime.Now);
					// Shows the Hours, Minutes and Seconds parts of the remaining TimeSpan, for
					// example 1H 5M 30S.
					aBtn.transform.Find("UpgradeTimeInfo/Label_Time").GetComponent<UILabel>().text = LeftTime.Hours + "H " + LeftTime.Minutes + "M " + LeftTime.Seconds + "S";
					// Progress is elapsed share of the upgrade: 3600 seconds total with 900 left
					// gives 1 - 900/3600 = 0.75.
					aBtn.transform.Find("UpgradeTimeInfo/Sprite_Bar").GetComponent<UISprite>().fillAmount = (float)(1 - (LeftTime.TotalSeconds / Game_Common.SkillManagementSystemManager.GetUpgradeTime(aSkillLabIndex)));
					aBtn.transform.Find("UpgradeTimeInfo").gameObject.SetActive(true);
				}
			}
			else
			{
				aBtn.transform.Find("UpgradeTimeInfo").gameObject.SetActive(false);
			}

		}
	}

	private void UpdateSkillPointNum()
	{
		UILabel_SkillPointNum.text = string.Empty + Game_Common.SkillManagementSystemManager.GetSkillPoint();
	}

	private void UpdateSkillLabNum()
	{
		// Shown as free labs over total labs, for example 2/3.
		UILabel_SkillLabNum.text = string.Empty + Game_Common.SkillManagementSystemManager.GetEmptySkillLabCount() + "/" + Game_Common.SkillManagementSystemManager.GetSkillLabCount();
	}

	private void Update()
	{
		UpdateSkillUpdateTimeInfo ();
	}

	#endregion

	#region > Event <-------------------------------------
	
	private void Btn_SkillBtn_OnClick(GameObject theGO)
	{
		// Reads slot 1, the grid index, not the skill ID in slot 0.
		int aIndex = int.Parse (theGO.GetComponent<UIGO_Param> ().ParamArray [1]);
		this.UIGO_SkillDetail_Window.SelectedSkillIndex = aIndex;
		this.UIGO_SkillDetail_Window.gameObject.SetActive (true);
	}
	#endregion
}
