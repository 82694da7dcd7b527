using UnityEngine;

/// <summary>
/// Whether the gameplay tutorial has been played, kept in PlayerPrefs.
/// </summary>
public class TutorialSystemManager : MonoBehaviour {

	public bool IsGameplayTutorialed() {
		return 1 == PlayerPrefs.GetInt("GameplayTutorialed", 0);
	}

	public void CompleteGameplayTutorial() {
		PlayerPrefs.SetInt("GameplayTutorialed", 1);
	}
}
