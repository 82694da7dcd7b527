using UnityEngine;

/// <summary>
/// The level tab: shows PlayerEquipManager's selected stage, level and difficulty.
/// </summary>
public class GUI_Level_Manager : MonoBehaviour {
	public static GUI_Level_Manager instance;

	public UILabel UILabel_SelectedLevel;

	void Awake() {
		instance = this;
	}

	public void UpdatePanel() {
		PlayerEquipManager.SelectedLevel theLevel = PlayerEquipManager.instance.PlayerSelectedLevel;

		// Stage and level count from 1 here; "EGD_Easy" shows as "Easy".
		UILabel_SelectedLevel.text = "Stage " + (theLevel.StageIndex + 1) + " Level " + (theLevel.LevelIndex + 1) + " " + theLevel.Difficulty.ToString().Substring(4);
	}
}
