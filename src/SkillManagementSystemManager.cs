using UnityEngine;
using System;

/// <summary>
/// Skill levels, skill points and the labs that upgrade skills over time, kept in PlayerPrefs.
/// The skills come from DataManager's SkillManagement table and each level's upgrade time, in
/// seconds, from SkillManagement_TimeCost. A lab holds one upgrading skill; the upgrade ends when
/// CompleteUpgradeSkill is called after its time is up.
/// </summary>
public class SkillManagementSystemManager : MonoBehaviour {

	public static event Action OnSkillPointNumUpdate;
	public static event Action OnSkillLabNumUpdate;

	public int SkillLabCount = 2;
	// What one finished ad takes off an upgrade's time.
	public int SpeedUpSeconds = 1800;
	public int FinishNowGoldPerMinute = 1;

	private const int Def_EmptyLab = -1;

	#region Skill
	public int GetSkillCount() {
		return Game_Common.DataManager.SkillManagement_Data_Array.Length;
	}

	public DataManager.SkillManagement_Data GetSkillManagementData(int theIndex) {
		return Game_Common.DataManager.SkillManagement_Data_Array[theIndex];
	}

	public int GetSkillID(int theIndex) {
		return GetSkillManagementData(theIndex).SkillID;
	}

	private DataManager.SkillManagement_Data GetSkillDataByID(int theSkillID) {
		return Array.Find(Game_Common.DataManager.SkillManagement_Data_Array, theData => theData.SkillID == theSkillID);
	}

	/// <summary>
	/// Every skill starts at level 1.
	/// </summary>
	public int GetSkillLv(int theSkillID) {
		return PlayerPrefs.GetInt("SkillLv_" + theSkillID, 1);
	}

	/// <summary>
	/// InitValue at level 1, AddValue more for each level after it.
	/// </summary>
	public int GetSkillValue(int theSkillID) {
		DataManager.SkillManagement_Data theData = GetSkillDataByID(theSkillID);
		return theData.InitValue + theData.AddValue * (GetSkillLv(theSkillID) - 1);
	}

	public int GetSkillNextValue(int theSkillID) {
		return GetSkillValue(theSkillID) + GetSkillDataByID(theSkillID).AddValue;
	}

	/// <summary>
	/// The upgrade time of the level; levels past the table take its last row.
	/// </summary>
	private int GetTimeCost(int theSkillLv) {
		DataManager.SkillManagementTimeCost_Data[] theArray = Game_Common.DataManager.SkillManagementTimeCost_Data_Array;
		DataManager.SkillManagementTimeCost_Data theData = Array.Find(theArray, theRow => theRow.SkillLv == theSkillLv);
		return (null != theData ? theData : theArray[theArray.Length - 1]).TimeCost;
	}
	#endregion

	#region SkillPoint
	public int GetSkillPoint() {
		return PlayerPrefs.GetInt("SkillPoint", 0);
	}

	public void AddSkillPoint(int theNum) {
		PlayerPrefs.SetInt("SkillPoint", GetSkillPoint() + theNum);
		if (null != OnSkillPointNumUpdate) {
			OnSkillPointNumUpdate();
		}
	}
	#endregion

	#region SkillLab
	public int GetSkillLabCount() {
		return SkillLabCount;
	}

	private int GetLabSkillID(int theLabIndex) {
		return PlayerPrefs.GetInt("SkillLab_" + theLabIndex, Def_EmptyLab);
	}

	public int GetEmptySkillLabCount() {
		int theNum = 0;
		for (int i = 0; i < SkillLabCount; i++) {
			if (Def_EmptyLab == GetLabSkillID(i)) {
				theNum++;
			}
		}
		return theNum;
	}

	/// <summary>
	/// The lab that upgrades the skill, -1 when none does. Def_EmptyLab finds the first free lab.
	/// </summary>
	public int GetSkillLabIndexBySkillID(int theSkillID) {
		for (int i = 0; i < SkillLabCount; i++) {
			if (theSkillID == GetLabSkillID(i)) {
				return i;
			}
		}
		return -1;
	}

	public bool IsSkillInUpgrading(int theSkillID) {
		return -1 != GetSkillLabIndexBySkillID(theSkillID);
	}

	public DateTime GetUpgradeCompleteTime(int theLabIndex) {
		return new DateTime(long.Parse(PlayerPrefs.GetString("SkillLab_" + theLabIndex + "_End", "0")));
	}

	private void SetUpgradeCompleteTime(int theLabIndex, DateTime theTime) {
		PlayerPrefs.SetString("SkillLab_" + theLabIndex + "_End", theTime.Ticks.ToString());
	}

	/// <summary>
	/// The whole upgrade's time in seconds.
	/// </summary>
	public int GetUpgradeTime(int theLabIndex) {
		return PlayerPrefs.GetInt("SkillLab_" + theLabIndex + "_Time", 0);
	}

	/// <summary>
	/// Takes one skill point and a free lab for the level's time cost. Refused without a point, a
	/// free lab, or when the skill is upgrading already.
	/// </summary>
	public void StartUpgradeSkill(int theSkillID) {
		int theLabIndex = GetSkillLabIndexBySkillID(Def_EmptyLab);

		if (GetSkillPoint() < 1 || -1 == theLabIndex || IsSkillInUpgrading(theSkillID)) {
			return;
		}

		int theTime = GetTimeCost(GetSkillLv(theSkillID));
		PlayerPrefs.SetInt("SkillLab_" + theLabIndex, theSkillID);
		PlayerPrefs.SetInt("SkillLab_" + theLabIndex + "_Time", theTime);
		SetUpgradeCompleteTime(theLabIndex, DateTime.Now.AddSeconds(theTime));

		AddSkillPoint(-1);
		NotifySkillLabNum();
	}

	/// <summary>
	/// Once the lab's time is up: the skill's level rises and the lab is freed.
	/// </summary>
	public bool CompleteUpgradeSkill(int theLabIndex) {
		int theSkillID = GetLabSkillID(theLabIndex);

		if (Def_EmptyLab == theSkillID || GetUpgradeCompleteTime(theLabIndex) > DateTime.Now) {
			return false;
		}

		PlayerPrefs.SetInt("SkillLv_" + theSkillID, GetSkillLv(theSkillID) + 1);
		FreeSkillLab(theLabIndex);
		return true;
	}

	/// <summary>
	/// The reward of a finished ad.
	/// </summary>
	public void SpeedUpUpgradeSkill(int theSkillID) {
		int theLabIndex = GetSkillLabIndexBySkillID(theSkillID);

		if (-1 != theLabIndex) {
			SetUpgradeCompleteTime(theLabIndex, GetUpgradeCompleteTime(theLabIndex).AddSeconds(-SpeedUpSeconds));
		}
	}

	/// <summary>
	/// Gold for each started minute left.
	/// </summary>
	public int GetFinishNowCost(int theSkillID) {
		int theLabIndex = GetSkillLabIndexBySkillID(theSkillID);

		if (-1 == theLabIndex) {
			return 0;
		}
		double theMinutesLeft = (GetUpgradeCompleteTime(theLabIndex) - DateTime.Now).TotalMinutes;
		return (int)Math.Ceiling(Math.Max(0, theMinutesLeft)) * FinishNowGoldPerMinute;
	}

	/// <summary>
	/// Pays the finish-now cost and makes the time up at once; refused when the gold is short.
	/// </summary>
	public void FinishNowUpgradeSkill(int theSkillID) {
		int theLabIndex = GetSkillLabIndexBySkillID(theSkillID);

		if (-1 != theLabIndex && PlayerDataManager.MoneyManager.SpendGold(GetFinishNowCost(theSkillID))) {
			SetUpgradeCompleteTime(theLabIndex, DateTime.Now);
		}
	}

	/// <summary>
	/// Frees the lab and gives the skill point back.
	/// </summary>
	public void CancelUpgradeSkill(int theSkillID) {
		int theLabIndex = GetSkillLabIndexBySkillID(theSkillID);

		if (-1 != theLabIndex) {
			FreeSkillLab(theLabIndex);
			AddSkillPoint(1);
		}
	}

	private void FreeSkillLab(int theLabIndex) {
		PlayerPrefs.DeleteKey("SkillLab_" + theLabIndex);
		NotifySkillLabNum();
	}

	private void NotifySkillLabNum() {
		if (null != OnSkillLabNumUpdate) {
			OnSkillLabNumUpdate();
		}
	}
	#endregion
}
