using UnityEngine;

/// <summary>
/// What the menu side knows of a battle: its difficulty and the won-level event that daily events
/// and quests listen to.
/// </summary>
public class BattleManager : MonoBehaviour {
	public enum EGameDifficulty {
		EGD_Easy = 0,
		EGD_Normal,
		EGD_Hard,
	}

	public static event System.Action<EGameDifficulty> OnBattleSuccess;

	/// <summary>
	/// A won level: the level after PlayerEquipManager's selection opens before the listeners
	/// hear of it, so quests read the new progress.
	/// </summary>
	public static void BattleSuccess() {
		PlayerEquipManager.SelectedLevel theLevel = PlayerEquipManager.instance.PlayerSelectedLevel;

		LevelsDataManager.instance.UnLockNextLevel(theLevel.StageIndex, theLevel.LevelIndex, theLevel.Difficulty);

		if (null != OnBattleSuccess) {
			OnBattleSuccess(theLevel.Difficulty);
		}
	}
}
