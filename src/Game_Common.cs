/*
 * Boots the game and gives global access to its managers. Awake publishes this object as the
 * static instance and initialises the data, player data, daily event and quest managers. Start
 * keeps it alive across scene loads and then picks the first scene. Each static property looks up
 * its manager as a component on this same GameObject, so every manager must be attached alongside
 * it, and each access repeats the GetComponent lookup. The first launch marks the gameplay
 * tutorial complete and goes straight into stage 0 on Easy; later launches open the level menu.
 */
using UnityEngine;
using LitJson;
using System.Xml.Serialization;
using System.Security.Cryptography;

public class Game_Common : MonoBehaviour {

	public static Game_Common instance = null;
	
	void Awake () {
		// This must be assigned before Init runs, because the manager properties used there return
		// null while instance is null.
		instance = this;

		this.Init();
	}

	void Start () {
		// The object survives LoadLevel, so its manager components stay reachable from later
		// scenes.
		DontDestroyOnLoad(this);
		
		if (!TutorialSystemManager.IsGameplayTutorialed()) {
            TutorialSystemManager.CompleteGameplayTutorial();		
			
			PlayerEquipManager.SetLevelSelected(0, 0, BattleManager.EGameDifficulty.EGD_Easy);
			
	        Application.LoadLevel("Stage_" + 0);
        } else {
        	Application.LoadLevel("Tab_Level");
        }
	}

	private void Init() {
        DataManager.Init();
		PlayerDataManager.Init();
        DailyEventSystemManager.Init();
        QuestSystemManager.Init();
	}

    public static DataManager DataManager {
        get { return instance != null ? instance.GetComponent<DataManager>() : null; }
    }

    public static WeaponSystemManager WeaponSystemManager {
        get { return instance != null ? instance.GetComponent<WeaponSystemManager>() : null; }
    }

    public static PlayerDataManager PlayerDataManager {
        get { return instance != null ? instance.GetComponent<PlayerDataManager>() : null; }
    }

    public static DailyEventSystemManager DailyEventSystemManager {
        get { return instance != null ? instance.GetComponent<DailyEventSystemManager>() : null; }
    }

    public static QuestSystemManager QuestSystemManager {
        get { return instance != null ? instance.GetComponent<QuestSystemManager>() : null; }
    }

    public static RewardSystemManager RewardSystemManager {
        get { return instance != null ? instance.GetComponent<RewardSystemManager>() : null; }
    }

    public static TutorialSystemManager TutorialSystemManager {
        get { return instance != null ? instance.GetComponent<TutorialSystemManager>() : null; }
    }

    public static SkillManagementSystemManager SkillManagementSystemManager {
        get { return instance != null ? instance.GetComponent<SkillManagementSystemManager>() : null; }
    }

    public static QY_UnityAnalytics QY_UnityAnalytics {
        get { return instance != null ? instance.GetComponent<QY_UnityAnalytics>() : null; }
    }

    public static PlayTimesAwardSystem PlayTimesAwardSystem {
        get { return instance != null ? instance.GetComponent<PlayTimesAwardSystem>() : null; }
    }

    public static AudioSystemManager AudioSystemManager {
        get { return instance != null ? instance.GetComponent<AudioSystemManager>() : null; }
    }
}
