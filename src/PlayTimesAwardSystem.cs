/*
 * Tracks level plays toward gun rewards. Plays pile up in memory through AddGameLevelPlayTime.
 * AddNewPlayTimeToGetAward then adds them to the saved count and pays out a gun whenever the total
 * reaches DEF_EveryAwardTimes.
 */
using UnityEngine;

public class PlayTimesAwardSystem : MonoBehaviour {
	public static int DEF_EveryAwardTimes = 3;

	private int[] AwardGunIndexArray = {
		2,
		3,
		4,
		5,
		6,
		7,
	};

	/// <summary>
	/// Holds plays not yet added to the saved count; zero means there is nothing pending.
	/// </summary>
	private int GameLevelPlayTime = 0;

	public int GetNewPlayTimes() {
		return ServicePlayerData.PTA_NewPlayTimes;
	}
	public void SetNewPlayTimes(int theNum) {
		ServicePlayerData.PTA_NewPlayTimes = theNum;
	}


	public int GetAwardTimes() {
		return ServicePlayerData.PTA_AwardTimes;
	}
	public void SetAwardTimes(int theNum) {
		ServicePlayerData.PTA_AwardTimes = theNum;
	}



	public bool IsShow() {
		int theAwardTimes = GetAwardTimes();

		if (0 <= theAwardTimes &&
		    AwardGunIndexArray.Length > theAwardTimes) {
			return true;
		}

		return false;
	}


	public bool IsHaveAdd() {
		return 0 < GameLevelPlayTime;
	}

	public void AddGameLevelPlayTime(int theTime) {
		GameLevelPlayTime += theTime;
	}

	public int GetGameLevelPlayTime() {
		return GameLevelPlayTime;
	}

	// 计算,并添加上游戏关卡玩的次数,获得奖励枪的索引
	public int AddNewPlayTimeToGetAward() {
		int theGunIndex = -1;
	
		int theNewPlayTimes =  GetNewPlayTimes();
		theNewPlayTimes += GameLevelPlayTime;

		// For example, a saved count of 2 plus 2 new plays gives 4, so a gun is picked and 4 % 3 =
		// 1 is saved.
		if (DEF_EveryAwardTimes <= theNewPlayTimes) {
			theGunIndex = GetAwardGunIndex();
		}

		GameLevelPlayTime = 0;

		SetNewPlayTimes(theNewPlayTimes % DEF_EveryAwardTimes);

		return theGunIndex;
	}

	private int GetAwardGunIndex() {
		int theAwardTimes = GetAwardTimes();

		// AwardTimes 0 to 5 picks guns 2 to 7. Any other value yields -1, even when the play
		// threshold has been reached.
		if (0 <= theAwardTimes &&
		    AwardGunIndexArray.Length > theAwardTimes) {
			return AwardGunIndexArray[theAwardTimes];
		}

		return -1;
	}
}
