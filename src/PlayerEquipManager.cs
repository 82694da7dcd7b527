using UnityEngine;

/// <summary>
/// The player's selected level and difficulty, equipped gun and owned battle items, kept in
/// PlayerPrefs.
/// </summary>
public class PlayerEquipManager : MonoBehaviour {
	public static PlayerEquipManager instance;

	public class SelectedLevel {
		public int StageIndex;
		public int LevelIndex;
		public BattleManager.EGameDifficulty Difficulty;
	}

	/// <summary>
	/// Read from the saved selection, so a selection made before this object existed is seen.
	/// </summary>
	public SelectedLevel PlayerSelectedLevel {
		get {
			SelectedLevel theLevel = new SelectedLevel();
			theLevel.StageIndex = PlayerPrefs.GetInt("SelectedStage", 0);
			theLevel.LevelIndex = PlayerPrefs.GetInt("SelectedLevel", 0);
			theLevel.Difficulty = (BattleManager.EGameDifficulty)PlayerPrefs.GetInt("SelectedDifficulty", 0);
			return theLevel;
		}
	}

	void Awake() {
		instance = this;
	}

	void Start() {
		// The owned counts that SaveHealNum and SaveBombNum kept go back into the store.
		StoreManager.instance.HealOwnedNum = PlayerPrefs.GetInt("HealNum", 0);
		StoreManager.instance.BombOwnedNum = PlayerPrefs.GetInt("BombNum", 0);
	}

	public static void SetLevelSelected(int theStageIndex, int theLevelIndex, BattleManager.EGameDifficulty theD) {
		PlayerPrefs.SetInt("SelectedStage", theStageIndex);
		PlayerPrefs.SetInt("SelectedLevel", theLevelIndex);
		PlayerPrefs.SetInt("SelectedDifficulty", (int)theD);
	}

	public void SetDifficulty(BattleManager.EGameDifficulty theD) {
		SetLevelSelected(PlayerSelectedLevel.StageIndex, PlayerSelectedLevel.LevelIndex, theD);
	}

	public void SetStageLevelSelected(int theStageIndex, int theLevelIndex) {
		SetLevelSelected(theStageIndex, theLevelIndex, PlayerSelectedLevel.Difficulty);
	}

	public int GetEquipedGunIndex() {
		return PlayerPrefs.GetInt("EquipedGunIndex", 0);
	}

	public void SetEquipedGunIndex(int theGunIndex) {
		PlayerPrefs.SetInt("EquipedGunIndex", theGunIndex);
	}

	public void SaveHealNum() {
		PlayerPrefs.SetInt("HealNum", StoreManager.instance.HealOwnedNum);
	}

	public void SaveBombNum() {
		PlayerPrefs.SetInt("BombNum", StoreManager.instance.BombOwnedNum);
	}
}
