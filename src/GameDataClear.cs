/*
 * On start, wipes level data, service player data and every PlayerPrefs key, then logs.
 */
using UnityEngine;

public class GameDataClear : MonoBehaviour {
	// Use this for initialization
	void Start () {
		LevelsDataManager.instance.ClearAllData();
		ServicePlayerData.ClearServicePlayerData();
		PlayerPrefs.DeleteAll();
		Debug.Log("GameDataClear!");
	}
}
