/*
 * Reports gameplay and monetization events to Unity Analytics as custom events, each with an
 * optional dictionary of string-keyed parameters. Start initializes the SDK first and then sends
 * the client version event. The EN_ strings name most of the events, while some methods pass
 * literal names or a null parameter dictionary. Money values come from PlayerDataManager, and
 * weapon levels come from the WeaponSystemManager held by Game_Common.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class QY_UnityAnalytics : MonoBehaviour 
{
	public int ClientVersionCode;
	/// <summary>
	/// Reads the manager from Game_Common on every access instead of keeping its own reference.
	/// </summary>
	private static WeaponSystemManager WeaponSystemManager { get { return Game_Common.WeaponSystemManager; } }
	/// <summary>
	/// These event names are public static and not readonly, so other code can reassign them and
	/// change what later calls send.
	/// </summary>
	public static string EN_LevelBegin = "LevelBegin";
	public static string EN_LevelCompleted = "LevelCompleted";
	public static string EN_LevelEnd = "LevelEnd";
	public static string EN_QuestCompleted = "QuestCompleted";
	public static string EN_DailyEventCompleted = "DailyEventCompleted";
	public static string EN_WeaponLv = "WeaponLv";
	public static string EN_WeaponNum = "WeaponNum";
	public static string EN_OpenUnityAdPanel = "OpenUnityAdPanel";
	public static string EN_NoLifePanelOpen = "NoLifePanelOpen";
	public static string EN_FreeGold = "FreeGold";
	public static string EN_Money_Gold = "Money_Gold";
	public static string EN_Money_Cash = "Money_Cash";
	public static string EN_ClientVersion = "ClientVersion";
	public static string EN_PlayTimesAward_GunGet = "PlayTimesAward_GunGet";
	public static string EN_AdmobDisplayAsk = "AdmobDisplayAsk";
	
	// Use this for initialization
	void Start () 
	{
		UnityAnalytics.StartSDK ("YOUR_UNITY_ANALYTICS_PROJECT_ID");
		ClientVersion();
	}

	public void ClientVersion()
	{
		string EN_String = EN_ClientVersion;
		Dictionary<string , object> EDD_String = new Dictionary<string , object>();
		// The code is sent as text with a prefix, so ClientVersionCode 12 is recorded as "Ver_12".
		EDD_String.Add ("VersionCode" , "Ver_" + ClientVersionCode);
		UnityAnalytics.CustomEvent(EN_String , EDD_String);
	}

	/// <summary>
	/// Sends three separate events in order: gold, cash, then weapon levels. Each money event uses
	/// its own event name as the key for the value.
	/// </summary>
	private void PlayerInfo()
	{
		string EN_String = EN_Money_Gold;
		Dictionary<string , object> EDD_String = new Dictionary<string , object>();
		EDD_String.Add ( EN_Money_Gold , PlayerDataManager.MoneyManager.GetGold());
		UnityAnalytics.CustomEvent(EN_String , EDD_String);

		EN_String = EN_Money_Cash;
		EDD_String = new Dictionary<string , object>();
		EDD_String.Add ( EN_Money_Cash , PlayerDataManager.MoneyManager.GetCash());
		UnityAnalytics.CustomEvent(EN_String , EDD_String);

		EN_String = EN_WeaponLv;
		EDD_String = new Dictionary<string , object>();
		// Reads exactly indices 0 through 7 of WeaponNameStrArray, so the array needs at least
		// eight names. Dictionary.Add throws if two of those names are equal.
		EDD_String.Add ( WeaponSystemManager.WeaponNameStrArray[0],WeaponSystemManager.GetWeaponLv(WeaponSystemManager.WeaponNameStrArray[0]));
		EDD_String.Add ( WeaponSystemManager.WeaponNameStrArray[1],WeaponSystemManager.GetWeaponLv(WeaponSystemManager.WeaponNameStrArray[1]));
		EDD_String.Add ( WeaponSystemManager.WeaponNameStrArray[2],WeaponSystemManager.GetWeaponLv(WeaponSystemManager.WeaponNameStrArray[2]));
		EDD_String.Add ( WeaponSystemManager.WeaponNameStrArray[3],WeaponSystemManager.GetWeaponLv(WeaponSystemManager.WeaponNameStrArray[3]));
		EDD_String.Add ( WeaponSystemManager.WeaponNameStrArray[4],WeaponSystemManager.GetWeaponLv(WeaponSystemManager.WeaponNameStrArray[4]));
		EDD_String.Add ( WeaponSystemManager.WeaponNameStrArray[5],WeaponSystemManager.GetWeaponLv(WeaponSystemManager.WeaponNameStrArray[5]));
		EDD_String.Add ( WeaponSystemManager.WeaponNameStrArray[6],WeaponSystemManager.GetWeaponLv(WeaponSystemManager.WeaponNameStrArray[6]));
		EDD_String.Add ( WeaponSystemManager.WeaponNameStrArray[7],WeaponSystemManager.GetWeaponLv(WeaponSystemManager.WeaponNameStrArray[7]));
		UnityAnalytics.CustomEvent(EN_String , EDD_String);
	}

	public void QuestCompleted(QuestSystemManager.Quest theQuest)
	{
		string EN_String = EN_QuestCompleted;
		Dictionary<string , object> EDD_String = new Dictionary<string , object>();
		// One pair per event: the quest type's enum name as key and the quest id as text as value.
		EDD_String.Add ( theQuest.QuestType.QuestEnum.ToString() , theQuest.QuestId.ToString());
		UnityAnalytics.CustomEvent(EN_String , EDD_String);
	}

	public void DailyEventCompleted(DailyEventSystemManager.DailyEvent theDE)
	{
		string EN_String = EN_DailyEventCompleted;
		Dictionary<string , object> EDD_String = new Dictionary<string , object>();
		// Same shape as QuestCompleted: the daily event type's enum name is the key and its id as
		// text is the value.
		EDD_String.Add ( theDE.DailyEventType.DailyEventEnum.ToString() , theDE.DailyEventId.ToString());
		UnityAnalytics.CustomEvent(EN_String , EDD_String);
	}

	public void StageLevelBegin( int theStageIndex , 
	                               int theLevelIndex,
	                               BattleManager.EGameDifficulty theD)
	{
		string EN_StageLevelBegin = EN_LevelBegin;
		Dictionary<string , object> EDD_StageLevelBegin = new Dictionary<string , object>();
		// Only the difficulty is put into the event. The stage and level arguments are not sent.
		EDD_StageLevelBegin.Add("Difficulty" ,  theD.ToString());
		UnityAnalytics.CustomEvent(EN_StageLevelBegin , EDD_StageLevelBegin);
	}

	public void StageLevelCompleted( int theStageIndex , 
	                            int theLevelIndex,
	                            BattleManager.EGameDifficulty theD)
	{
		string EN_StageLevelCompleted = EN_LevelCompleted;
		Dictionary<string , object> EDD_StageLevelCompleted = new Dictionary<string , object>();
		// The parameter shape matches StageLevelBegin, so begin and completion counts can be
		// compared per difficulty.
		EDD_StageLevelCompleted.Add("Difficulty" ,  theD.ToString());
		UnityAnalytics.CustomEvent(EN_StageLevelCompleted , EDD_StageLevelCompleted);
	}

	public void OpenMainUITab(string theTab)
	{
		// The tab becomes part of the event name itself, so "Shop" yields the event
		// "OpenMainTab_Shop" with no parameters.
		UnityAnalytics.CustomEvent("OpenMainTab_" + theTab , null);
	}


	public void UnityAds_OpenMainPanel()
	{
		UnityAnalytics.CustomEvent("UnityAds_OpenMainPanel" , null);
	}

	public void UnityAds_OpenNoLifePanel( int theStageIndex , 
	                                     int theLevelIndex,
	                                     BattleManager.EGameDifficulty theD , int theTimes )
	{
		string EN_String = "UnityAds_OpenNoLifePanel";
		Dictionary<string , object> EDD_String = new Dictionary<string , object>();
		// The count is sent as text, so 2 becomes "Times 2". Stage, level and difficulty are not
		// recorded.
		EDD_String.Add ( "Times" , "Times " + theTimes.ToString());
		UnityAnalytics.CustomEvent(EN_String , EDD_String);
	}

	public void UnityAds_OpenTrialPanel(  int theStageIndex , 
	                              int theLevelIndex,
	                              BattleManager.EGameDifficulty theD )
	{
		string EN_String = "UnityAds_OpenTrialPanel";
		Dictionary<string , object> EDD_String = new Dictionary<string , object>();
		// Difficulty carries a "Difficulty " prefix here, unlike StageLevelBegin, which sends the
		// bare enum name.
		EDD_String.Add ( "Difficulty" , "Difficulty " + theD.ToString());
		UnityAnalytics.CustomEvent(EN_String , EDD_String);
	}

	public void UnityAds_Watch_MainPanel()
	{
		UnityAnalytics.CustomEvent("UnityAds_Watch_MainPanel" , null);
	}
	
	public void UnityAds_Watch_NoLifePanel(int theStageIndex , 
	                                      int theLevelIndex,
	                                      BattleManager.EGameDifficulty theD , int theTimes)
	{
		string EN_String = "UnityAds_Watch_NoLifePanel";
		Dictionary<string , object> EDD_String = new Dictionary<string , object>();
		// Uses the same "Times N" value format as UnityAds_OpenNoLifePanel, so opens and watches
		// line up by count.
		EDD_String.Add ( "Times" , "Times " + theTimes.ToString());
		UnityAnalytics.CustomEvent(EN_String , EDD_String);
	}
	
	public void UnityAds_Watch_NoTrialPanel( int theStageIndex , 
	                                    int theLevelIndex,
	                                    BattleManager.EGameDifficulty theD)
	{
		string EN_String = "UnityAds_Watch_NoTrialPanel";
		Dictionary<string , object> EDD_String = new Dictionary<string , object>();
		// Uses the same prefixed difficulty format as UnityAds_OpenTrialPanel.
		EDD_String.Add ( "Difficulty" , "Difficulty " + theD.ToString());
		UnityAnalytics.CustomEvent(EN_String , EDD_String);
	}

	public void PlayTimesAward( int theGunIndex )
	{
		string EN_String = EN_PlayTimesAward_GunGet;
		Dictionary<string , object> EDD_String = new Dictionary<string , object>();
		// The index is sent as text, so gun 3 is recorded as "GunIndex_3".
		EDD_String.Add ( "GunIndex" , "GunIndex_" + theGunIndex);
		UnityAnalytics.CustomEvent(EN_String , EDD_String);
	}

	public void AdmobDisplayAsk()
	{
		// Sent with no parameters, so only the number of times it happens is recorded.
		UnityAnalytics.CustomEvent(EN_AdmobDisplayAsk, null);
	}

}
