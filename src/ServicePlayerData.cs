using UnityEngine;
using System;

/// <summary>
/// The player's progress in daily events, quests, lottery, seven-day sign-in and the play-count
/// award, kept in PlayerPrefs. A day is counted in whole days of the local date.
/// </summary>
public static class ServicePlayerData {

	// A claimed daily event, as DailyEventSystemManager reads it.
	public const int Def_DailyEventCompleted = -999;

	private static int Today {
		get { return (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay); }
	}

	#region PlayTimesAward
	public static int PTA_NewPlayTimes {
		get { return PlayerPrefs.GetInt("PTA_NewPlayTimes", 0); }
		set { PlayerPrefs.SetInt("PTA_NewPlayTimes", value); }
	}

	public static int PTA_AwardTimes {
		get { return PlayerPrefs.GetInt("PTA_AwardTimes", 0); }
		set { PlayerPrefs.SetInt("PTA_AwardTimes", value); }
	}
	#endregion

	#region DailyEvent
	/// <summary>
	/// One entry per row of DailyEventDataArray: the progress, or -999 once claimed. The first
	/// read of a new day starts every entry again at 0.
	/// </summary>
	public static int[] GetDailyEventListData() {
		int[] theArray = new int[Game_Common.DataManager.DailyEventDataArray.Length];
		bool isNewDay = Today != PlayerPrefs.GetInt("DailyEvent_Day", -1);

		if (isNewDay) {
			PlayerPrefs.SetInt("DailyEvent_Day", Today);
		}
		for (int i = 0; i < theArray.Length; i++) {
			// Ids are 1-based positions in DailyEventDataArray.
			if (isNewDay) {
				UpdateDailyEventProgress(i + 1, 0);
			}
			theArray[i] = PlayerPrefs.GetInt("DailyEvent_" + (i + 1), 0);
		}
		return theArray;
	}

	public static void UpdateDailyEventProgress(int theId, int theDoneNum) {
		PlayerPrefs.SetInt("DailyEvent_" + theId, theDoneNum);
	}

	public static void CompleteDailyEvent(int theId) {
		UpdateDailyEventProgress(theId, Def_DailyEventCompleted);
	}
	#endregion

	#region Quest
	/// <summary>
	/// The current quest id of each QuestType slot (slot i is type i+1), -1 once its chain is done.
	/// </summary>
	public static int[] GetQuestListData() {
		int[] theArray = new int[QuestSystemManager.QuestType.GetQuestTypeCount()];

		for (int i = 0; i < theArray.Length; i++) {
			int theFirstId = Game_Common.DataManager.GetNextQuestId(0, QuestSystemManager.QuestType.GetQuestType(i + 1));
			theArray[i] = PlayerPrefs.GetInt("Quest_" + i, GetExistingQuestId(theFirstId));
		}
		return theArray;
	}

	/// <summary>
	/// Moves the quest's slot on to the next quest of its chain.
	/// </summary>
	public static void CompleteQuest(QuestSystemManager.Quest theQuest) {
		int[] theArray = GetQuestListData();

		for (int i = 0; i < theArray.Length; i++) {
			if (theQuest.QuestId == theArray[i]) {
				PlayerPrefs.SetInt("Quest_" + i, GetExistingQuestId(Game_Common.DataManager.GetNextQuestId(theQuest.QuestId, theQuest.QuestType)));
			}
		}
	}

	private static int GetExistingQuestId(int theId) {
		return Game_Common.DataManager.IsHaveQuest(theId) ? theId : -1;
	}
	#endregion

	#region Lottery
	/// <summary>
	/// One draw a day.
	/// </summary>
	public static bool IsCanLottery() {
		return Today != PlayerPrefs.GetInt("Lottery_LastDay", -1);
	}

	public static void UpdateLotteryLastDay() {
		PlayerPrefs.SetInt("Lottery_LastDay", Today);
	}
	#endregion

	#region SignIn
	public static DateTime SignInFirstDay {
		get { return new DateTime(GetSignInFirstDay() * TimeSpan.TicksPerDay); }
	}

	/// <summary>
	/// Day 1 of the current round, one day for each row of SignRewardDataArray. A round starts
	/// today when there is none yet or its days have run out.
	/// </summary>
	private static int GetSignInFirstDay() {
		int theFirstDay = PlayerPrefs.GetInt("Sign_FirstDay", -1);

		if (theFirstDay < 0 || Today >= theFirstDay + Game_Common.DataManager.SignRewardDataArray.Length) {
			theFirstDay = Today;
			PlayerPrefs.SetInt("Sign_FirstDay", theFirstDay);
			DeleteSignInDays();
		}
		return theFirstDay;
	}

	/// <summary>
	/// 1 for each signed day of the round, else 0.
	/// </summary>
	public static int[] GetPlayerSignStatus() {
		int[] theArray = new int[Game_Common.DataManager.SignRewardDataArray.Length];

		// A round that has run out is ended first.
		GetSignInFirstDay();
		for (int i = 0; i < theArray.Length; i++) {
			theArray[i] = PlayerPrefs.GetInt("Sign_" + (i + 1), 0);
		}
		return theArray;
	}

	/// <summary>
	/// Whether the 1-based day of the round is today.
	/// </summary>
	public static bool IsTodaySignIn(int theDay) {
		return Today == GetSignInFirstDay() + theDay - 1;
	}

	public static void SignIn(int theDay) {
		PlayerPrefs.SetInt("Sign_" + theDay, 1);
	}

	private static void DeleteSignInDays() {
		for (int i = 1; i <= Game_Common.DataManager.SignRewardDataArray.Length; i++) {
			PlayerPrefs.DeleteKey("Sign_" + i);
		}
	}
	#endregion

	public static void ClearServicePlayerData() {
		foreach (string theKey in new string[] { "PTA_NewPlayTimes", "PTA_AwardTimes", "DailyEvent_Day", "Lottery_LastDay", "Sign_FirstDay" }) {
			PlayerPrefs.DeleteKey(theKey);
		}
		for (int i = 1; i <= Game_Common.DataManager.DailyEventDataArray.Length; i++) {
			PlayerPrefs.DeleteKey("DailyEvent_" + i);
		}
		for (int i = 0; i < QuestSystemManager.QuestType.GetQuestTypeCount(); i++) {
			PlayerPrefs.DeleteKey("Quest_" + i);
		}
		DeleteSignInDays();
	}
}
