/*
 * Pressing Escape marks the level tab as the GUI's initial state and then loads the Tab_Level
 * scene.
 */
using UnityEngine;

public class BackToMain : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            MainGUIManager.InitGUIState = MainGUIManager.EInitGUIState.EIGS_Level;

            Application.LoadLevel("Tab_Level");
        }
	}
}
