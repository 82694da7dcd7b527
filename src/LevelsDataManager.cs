using UnityEngine;

/// <summary>
/// The furthest open stage and level of each difficulty, kept in PlayerPrefs. Stage 0 level 0 is
/// open at first; every level before the furthest one is open too.
/// </summary>
public class LevelsDataManager : MonoBehaviour {
	public static LevelsDataManager instance;

	public int StageCount = 3;
	// Levels in each stage.
	public int LevelCount = 10;

	void Awake() {
		instance = this;
	}

	public static int GetUnLockStageIndex(BattleManager.EGameDifficulty theD) {
		return PlayerPrefs.GetInt("UnLockStage_" + theD, 0);
	}

	/// <summary>
	/// The last open level of the stage: all of an earlier stage, none (-1) of a later one.
	/// </summary>
	public static int GetUnLockLevelIndex(int theStageIndex, BattleManager.EGameDifficulty theD) {
		int theUnLockStageIndex = GetUnLockStageIndex(theD);

		if (theStageIndex < theUnLockStageIndex) {
			return instance.LevelCount - 1;
		}
		else if (theStageIndex > theUnLockStageIndex) {
			return -1;
		}
		return PlayerPrefs.GetInt("UnLockLevel_" + theD, 0);
	}

	public bool IfStageUnLock(int theStageIndex, BattleManager.EGameDifficulty theD) {
		return theStageIndex <= GetUnLockStageIndex(theD);
	}

	public bool IfLevelUnLock(int theStageIndex, int theLevelIndex, BattleManager.EGameDifficulty theD) {
		return theLevelIndex <= GetUnLockLevelIndex(theStageIndex, theD);
	}

	/// <summary>
	/// Opens the level after the given one, the first of the next stage after a stage's last. An
	/// already open level or the end of the last stage changes nothing.
	/// </summary>
	public void UnLockNextLevel(int theStageIndex, int theLevelIndex, BattleManager.EGameDifficulty theD) {
		int theNextStageIndex = theStageIndex;
		int theNextLevelIndex = theLevelIndex + 1;

		if (theNextLevelIndex >= LevelCount) {
			theNextStageIndex++;
			theNextLevelIndex = 0;
		}

		if (theNextStageIndex < StageCount && !IfLevelUnLock(theNextStageIndex, theNextLevelIndex, theD)) {
			PlayerPrefs.SetInt("UnLockStage_" + theD, theNextStageIndex);
			PlayerPrefs.SetInt("UnLockLevel_" + theD, theNextLevelIndex);
		}
	}

	public void ClearAllData() {
		foreach (BattleManager.EGameDifficulty theD in System.Enum.GetValues(typeof(BattleManager.EGameDifficulty))) {
			PlayerPrefs.DeleteKey("UnLockStage_" + theD);
			PlayerPrefs.DeleteKey("UnLockLevel_" + theD);
		}
	}
}
