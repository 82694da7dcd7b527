/*
 * Tracks progress of a fixed set of quest slots (level clears per difficulty, guns bought, top
 * weapon level) and pays out their rewards. Init builds QuestList from the player's saved quest
 * ids, giving each quest its requirement from quest data and its current count from game state. It
 * then listens for battle wins so the matching level quest can refresh its DoneNum. Quests are
 * read by 1-based index or matched by QuestType. Rewards are handed to the reward system, and the
 * player data records the quest as completed.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestSystemManager : MonoBehaviour {
	public enum EQuest {
		LevelComplete,
		WeaponNum,
		WeaponLv,
	}
	
	[System.Serializable]
	public class QuestType {
		public EQuest QuestEnum = EQuest.WeaponLv;
		public int QuestParam = 0;
		
		public QuestType(){}
		
		public QuestType(EQuest theQuestEnum, int theParam) {
			QuestEnum = theQuestEnum;
			QuestParam = theParam;
		}
		
		/// <summary>
		/// Must equal the number of non-default cases in GetQuestType, because GetQuestListData
		/// reads that many saved slots.
		/// </summary>
		public static int GetQuestTypeCount() {
			return 5;
		}
		
		/// <summary>
		/// Maps a 1-based slot number to its type: 1 to 3 are level quests for Easy, Normal and
		/// Hard, 4 is weapon count and 5 is weapon level. Any other number gives null.
		/// </summary>
		public static QuestType GetQuestType(int theNum) {
			QuestType QT = new QuestType();
			switch(theNum) {
			case 1:
				QT.QuestEnum = EQuest.LevelComplete;
				QT.QuestParam = 1;
				break;
				
			case 2:
				QT.QuestEnum = EQuest.LevelComplete;
				QT.QuestParam = 2;
				break;
				
			case 3:
				QT.QuestEnum = EQuest.LevelComplete;
				QT.QuestParam = 3;
				break;
				
			case 4:
				QT.QuestEnum = EQuest.WeaponNum;
				break;
				
			case 5:
				QT.QuestEnum = EQuest.WeaponLv;
				break;
				
			default:
				return null;
			}
			return QT;
		}
		
		/// <summary>
		/// A LevelComplete param of 0 acts as a wildcard, so (LevelComplete, 0) matches params 1, 2
		/// and 3, while 1 against 2 does not match. Other quest kinds match on the enum alone and
		/// ignore the param.
		/// </summary>
		public static bool IsSameQuestType(EQuest theQuestEnum, int theQuestTypeParam, QuestType theQT) {
			if(theQuestEnum == theQT.QuestEnum) {
				if(theQuestEnum == EQuest.LevelComplete) {
					if(theQuestTypeParam*theQT.QuestParam == 0 || theQuestTypeParam == theQT.QuestParam) {
						return true;
					}
					else {
						return false;
					}
				}
				else {
					return true;
				}
			}
			
			return false;
		}
		
		public static bool IsSameQuestType(QuestType theQTA, QuestType theQTB) {
			if(theQTA.QuestEnum == theQTB.QuestEnum) {
				if(theQTA.QuestParam == theQTB.QuestParam) {
					return true;
				}
				
				if(theQTB.QuestEnum == EQuest.LevelComplete) {
					if(theQTA.QuestParam*theQTB.QuestParam == 0) {
						return true;
					}
					else {
						return false;
					}
				}
				return true;
			}
			else {
				return false;
			}
		}
		
		/// <summary>
		/// Lets a battle difficulty be passed wherever a QuestType is expected, as
		/// BattleEventListener does. Easy, Normal and Hard map to params 1, 2 and 3. Any other
		/// value keeps param 0, which matches every level quest.
		/// </summary>
		public static implicit operator QuestType(BattleManager.EGameDifficulty theGDEnum) {
			QuestType QT = new QuestType();
			switch(theGDEnum) {
			case BattleManager.EGameDifficulty.EGD_Easy:
				QT.QuestParam = 1;
				break;
				
			case BattleManager.EGameDifficulty.EGD_Normal:
				QT.QuestParam = 2;
				break;
				
			case BattleManager.EGameDifficulty.EGD_Hard:
				QT.QuestParam = 3;
				break;
			}
			
			QT.QuestEnum = EQuest.LevelComplete;
			
			return QT;
		}
	}
	
	[System.Serializable]
	public class Quest {
		public QuestType QuestType;
		public int DoneNum = 0;
		public int Require = 0;
		public int QuestId = 0;
		
		public Quest() {}
		
		/// <summary>
		/// For level quests, both numbers use the stage-and-level encoding built in
		/// GetQuestDoneNum, so a larger value means further progress.
		/// </summary>
		public bool IsCanComplete() {
			return DoneNum >= Require;
		}
    }
		
	private const int Def_StageNumber = 10000;

	private List<Quest> QuestList;
	
	/// <summary>
	/// QuestList must exist before GetQuestListData runs, because that method clears it.
	/// </summary>
	public void Init () {
		QuestList = new List<Quest>();
		GetQuestListData();
		BattleManager.OnBattleSuccess += BattleEventListener;
	}
	
	public void BattleEventListener(BattleManager.EGameDifficulty theGDEnum) {
		UpdateQuestProgress(theGDEnum);
	}
	
	/// <summary>
	/// Slot i of the saved array holds a quest id for quest type i+1, and -1 marks an empty slot.
	/// The id must be a key in QuestDataDict.
	/// </summary>
	public void GetQuestListData() {
		int[] thePlayerDataQuestList = ServicePlayerData.GetQuestListData();
		
		QuestList.Clear();
		
		for(int i=0;i<QuestType.GetQuestTypeCount();i++) {
			if(-1 != thePlayerDataQuestList[i]) {
				Quest newQuest = new Quest();
				newQuest.QuestId = thePlayerDataQuestList[i];
				newQuest.QuestType = QuestType.GetQuestType(i+1);
				newQuest.Require = Game_Common.DataManager.QuestDataDict[newQuest.QuestId].RequireNum;
				newQuest.DoneNum = GetQuestDoneNum(newQuest.QuestType);
				QuestList.Add(newQuest);
			}
		}
	}
	
	public int GetQuestTotalNum() {
		return QuestList.Count;
	}
	
	/// <summary>
	/// Index is 1-based. Out-of-range values give null.
	/// </summary>
	public Quest GetQuest(int theIndex) {
		if(theIndex <= QuestList.Count && 0 < theIndex) {
			return QuestList[theIndex-1];
		}
		else {
			return null;
		}
	}
	
	/// <summary>
	/// Returns the first quest in list order whose type matches, including wildcard matches.
	/// </summary>
	public Quest GetQuest(QuestType theQT) {
		foreach(Quest thequest in QuestList) {
			if(QuestType.IsSameQuestType(thequest.QuestType, theQT)) {
				return thequest;
			}
		}
		
		return null;
	}
	
	public void ObtainQuestReward(int theQuestIndex) {
		DataManager.QuestData theQuestData = null;
		Quest theQuest = null;
		
		theQuest = GetQuest(theQuestIndex);
		
		if(null != theQuest) {
			theQuestData = Game_Common.DataManager.GetQuestData(theQuest.QuestId);
			if(null != theQuestData) {
				Game_Common.RewardSystemManager.ObtainReward(theQuestData.RewardId);
				
	            ServicePlayerData.CompleteQuest(theQuest);
				//Analytics
				Game_Common.QY_UnityAnalytics.QuestCompleted(theQuest);
			}
		}
	}
	
	/// <summary>
	/// Require packs (stage+1)*10000 + (level+1). For example, 30005 gives stage index 2 here and
	/// level index 4 below.
	/// </summary>
	public int GetStageIndexByRequire(int theRequire) {
		return (theRequire / Def_StageNumber) - 1;
	}
	
	public int GetLevelIndexByRequire(int theRequire) {
		return (theRequire % Def_StageNumber) - 1;
	}
	
	/// <summary>
	/// Level quests return (unlocked stage index + 1) * 10000 + unlocked level index. Stage 2 with
	/// level index 5 gives 30005, which can be compared directly with Require. Weapon count is 0
	/// when no GunBuyDataManager instance exists.
	/// </summary>
	public int GetQuestDoneNum(QuestType theQT) {
		if(QuestType.IsSameQuestType(EQuest.LevelComplete, 1, theQT)) {
			int Stage = LevelsDataManager.GetUnLockStageIndex(BattleManager.EGameDifficulty.EGD_Easy);
			return LevelsDataManager.GetUnLockLevelIndex(Stage, BattleManager.EGameDifficulty.EGD_Easy)+((Stage+1)*Def_StageNumber);
		}
		else if(QuestType.IsSameQuestType(EQuest.LevelComplete, 2, theQT)) {
			int Stage = LevelsDataManager.GetUnLockStageIndex(BattleManager.EGameDifficulty.EGD_Normal);
			return LevelsDataManager.GetUnLockLevelIndex(Stage, BattleManager.EGameDifficulty.EGD_Normal)+( (Stage+1)*Def_StageNumber );
		}
		else if(QuestType.IsSameQuestType(EQuest.LevelComplete, 3, theQT)) {
			int Stage = LevelsDataManager.GetUnLockStageIndex(BattleManager.EGameDifficulty.EGD_Hard);
			return LevelsDataManager.GetUnLockLevelIndex(Stage, BattleManager.EGameDifficulty.EGD_Hard)+( (Stage+1)*Def_StageNumber );
		}
		else if(QuestType.IsSameQuestType(EQuest.WeaponNum, 0, theQT)) {
			if(null != GunBuyDataManager.instance)
				return GunBuyDataManager.instance.GetBuyedGunNum();
			return 0;
		}
		else if(QuestType.IsSameQuestType(EQuest.WeaponLv, 0, theQT)) {
			return Game_Common.PlayerDataManager.GetWeaponMaxLv();
		}
		
		return 0;
	}
	
	/// <summary>
	/// Only the first matching quest is refreshed, and its count is recomputed from game state
	/// rather than incremented.
	/// </summary>
	public void UpdateQuestProgress(QuestType theQT) {
		Quest theQuest = null;
		
		theQuest = GetQuest(theQT);
		
		if(null == theQuest) {
			return;
		}
		
		theQuest.DoneNum = GetQuestDoneNum(theQT);
	}

	public bool IsSystemAnyRedDot() {
		return false;
	}
	
	public bool IsCanCompleteQuest(int theIndex) {
		if(theIndex <= QuestList.Count && 0 < theIndex) {
			return QuestList[theIndex-1].IsCanComplete();
		}
		else {
			return false;
		}
	}
}
