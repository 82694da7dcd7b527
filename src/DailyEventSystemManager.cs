/*
 * Tracks the player's daily events. It builds a list of unfinished events from stored progress and
 * the daily event table, advances their counters when a battle succeeds or ammo is bought, and
 * pays out rewards. Init must run first, because it creates the list that GetDailyEventListData
 * clears and refills, and it subscribes both listeners to the static battle and purchase events.
 * Each trigger becomes a DailyEventType through an implicit conversion and is matched against
 * every listed event. Each step of progress is written back through ServicePlayerData, and the
 * red-dot and remind queries reload the list from that store before reading it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyEventSystemManager : MonoBehaviour
{
    public enum EDailyEvent
    {
        LevelComplete = 0,
        BuyWeaponAMMO,
        SurvivalMode,
    }

    /// <summary>
    /// Identifies what an event counts: a kind of action plus a parameter. The conversions below
    /// set the parameter to the difficulty (1 to 3) for LevelComplete and to 0 for the other kinds.
    /// </summary>
    [System.Serializable]
    public class DailyEventType
    {
        public EDailyEvent DailyEventEnum;
        public int DailyEventParam;

        /// <summary>
        /// Decides whether trigger B counts toward event A, and either argument being null throws.
        /// The kinds must match. Equal parameters always match, and kinds other than LevelComplete
        /// ignore the parameter. For LevelComplete, a zero on either side acts as a wildcard. For
        /// example, A = LevelComplete/0 with B from EGD_Hard (3) gives 0*3 = 0, so true, while A =
        /// LevelComplete/2 with B = 3 gives 6, so false.
        /// </summary>
        public static bool IsSameDailyEventType(DailyEventType theDETA, DailyEventType theDETB)
        {
            if (theDETA.DailyEventEnum == theDETB.DailyEventEnum)
            {
                if (theDETA.DailyEventParam == theDETB.DailyEventParam)
                {
                    return true;
                }
                else if (theDETB.DailyEventEnum == EDailyEvent.LevelComplete)
                {
                    if (theDETA.DailyEventParam * theDETB.DailyEventParam == 0)
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Lets an EDailyEvent be passed where a DailyEventType is expected, as
        /// BuyAMMOEventListener does, and every known kind gets parameter 0. A value outside the
        /// three cases keeps the new instance's defaults, which are LevelComplete and 0.
        /// </summary>
        public static implicit operator DailyEventType(EDailyEvent theDEEnum)
        {
            DailyEventType theDailyEventType = new DailyEventType();

            switch (theDEEnum)
            {
                case EDailyEvent.BuyWeaponAMMO:
                    theDailyEventType.DailyEventEnum = EDailyEvent.BuyWeaponAMMO;
                    theDailyEventType.DailyEventParam = 0;
                    break;
                case EDailyEvent.SurvivalMode:
                    theDailyEventType.DailyEventEnum = EDailyEvent.SurvivalMode;
                    theDailyEventType.DailyEventParam = 0;
                    break;
                case EDailyEvent.LevelComplete:
                    theDailyEventType.DailyEventEnum = EDailyEvent.LevelComplete;
                    theDailyEventType.DailyEventParam = 0;
                    break;
            }

            return theDailyEventType;
        }

        /// <summary>
        /// Maps a battle difficulty to a LevelComplete trigger: Easy gives 1, Normal 2 and Hard 3.
        /// Any other difficulty keeps parameter 0, which IsSameDailyEventType treats as matching
        /// every LevelComplete event.
        /// </summary>
        public static implicit operator DailyEventType(BattleManager.EGameDifficulty theGDEnum)
        {
            DailyEventType theDailyEventType = new DailyEventType();

            switch (theGDEnum)
            {
                case BattleManager.EGameDifficulty.EGD_Easy:
                    theDailyEventType.DailyEventParam = 1;
                    break;
                case BattleManager.EGameDifficulty.EGD_Normal:
                    theDailyEventType.DailyEventParam = 2;
                    break;
                case BattleManager.EGameDifficulty.EGD_Hard:
                    theDailyEventType.DailyEventParam = 3;
                    break;
            }

            // 战斗难度对应的 DailyEventEnum 为 LevelComplete
            theDailyEventType.DailyEventEnum = EDailyEvent.LevelComplete;

            return theDailyEventType;
        }
    }

    /// <summary>
    /// Live state of one event. DoneNum counts matching triggers toward RequireNum, and
    /// DailyEventId is the table id used to look up reward data and to address stored progress.
    /// </summary>
    [System.Serializable]
    public class DailyEvent
    {
        public DailyEventType DailyEventType;
        public int DoneNum;
        public int RequireNum;

        public int DailyEventId;

        /// <summary>
        /// A RequireNum of 0 or less makes a fresh event completable at once.
        /// </summary>
        public bool IsCanComplete()
        {
            return DoneNum >= RequireNum;
        }
    }

    /// <summary>
    /// Holds only the events not yet marked completed, in table order. Its 1-based positions are
    /// the indexes used by GetDailyEvent and IsCanCompleteDailyEvent, shifted down by any completed
    /// rows that were skipped.
    /// </summary>
    private List<DailyEvent> DailyEventList;

    #region interface

    /// <summary>
    /// Each call adds one more subscription to each static event, so calling it twice would advance
    /// progress twice per trigger. Nothing here removes the subscriptions.
    /// </summary>
    public void Init()
    {
        DailyEventList = new List<DailyEvent>();
        GetDailyEventListData();
        BattleManager.OnBattleSuccess += BattleEventListener;
        Btn_BulletBuy.OnBuySuccess += BuyAMMOEventListener;
    }

    /// <summary>
    ///     <para> 战斗结束时告知 DailyEventSystemManager </para>
    ///     <para> 参数为战斗难度 </para>
    /// </summary>
    /// <param name="theGDEnum"></param>
    public void BattleEventListener(BattleManager.EGameDifficulty theGDEnum)
    {
        UpdateDailyEventProgress(theGDEnum);
    }

    public void BuyAMMOEventListener()
    {
        UpdateDailyEventProgress(EDailyEvent.BuyWeaponAMMO);
    }

    /// <summary>
    /// Adds one to every listed event that matches the trigger and is still short of RequireNum,
    /// then stores the new count at once. One trigger can advance several events. A finished event
    /// stops counting, so this path never raises DoneNum past RequireNum.
    /// </summary>
    public void UpdateDailyEventProgress(DailyEventType theEDT)
    {
        foreach (var tmpDailyEvent in DailyEventList)
        {
            if ((DailyEventType.IsSameDailyEventType(tmpDailyEvent.DailyEventType, theEDT)) && (false == tmpDailyEvent.IsCanComplete()))
            {
                tmpDailyEvent.DoneNum += 1;
                ServicePlayerData.UpdateDailyEventProgress(tmpDailyEvent.DailyEventId, tmpDailyEvent.DoneNum);
            }
        }
    }

    public int GetDailyEventTotalNum()
    {
        return DailyEventList.Count;
    }

    /// <summary>
    ///     <para> 获得 DailyEvent </para>
    /// </summary>
    /// <param name="theIndex"> DailyEvent 对应的索引 </param>
    /// <returns></returns>
    public DailyEvent GetDailyEvent(int theIndex)
    {
        // Indexes are 1-based: with three events, 3 returns the third one, and 0 or 4 return null.
        if ((theIndex <= DailyEventList.Count) && (0 < theIndex))
        {
            return DailyEventList[theIndex - 1];
        }
        return null;
    }

    /// <summary>
    ///     <para> 可完成状态 </para>
    ///     <para>true  : 表示可领取DailyEvent </para>
    ///     <para>false : 表示 DailyEvent 未完成 </para>
    /// </summary>
    /// <param name="theIndex"> DailyEvent 对应的索引 </param>
    /// <returns></returns>
    public bool IsCanCompleteDailyEvent(int theIndex)
    {
        if ((theIndex <= DailyEventList.Count) && (0 < theIndex))
        {
            return DailyEventList[theIndex - 1].IsCanComplete();
        }
        return false;
    }

    /// <summary>
    /// Looks up the table row by DailyEventId, grants its RewardId, marks the event completed in
    /// the store and reports it to analytics. An out-of-range index or a missing row skips all of
    /// that, but the GUI refresh still runs. The local list keeps the event until the next reload.
    /// </summary>
    public void ObtainDailyEventReward(int theIndex)
    {
        DataManager.DailyEventData theDailyEventData = null;
        DailyEvent theDailyEvent = null;
        theDailyEvent = GetDailyEvent(theIndex); // 获取 DailyEvent

        if (null != theDailyEvent)
        {
            theDailyEventData = Game_Common.DataManager.GetDailyEventData(theDailyEvent.DailyEventId); // 获取 DailyEvent 数据
            if (null != theDailyEventData)
            {
                Game_Common.RewardSystemManager.ObtainReward(theDailyEventData.RewardId); // 获取奖励
                ServicePlayerData.CompleteDailyEvent(theDailyEvent.DailyEventId); // 完成 DailyEvent

                Game_Common.QY_UnityAnalytics.DailyEventCompleted(theDailyEvent);
            }
        }

        // 通知 UI 刷新
        NotifyGUISystemNew();
    }

    public void NotifyGUISystemNew()
    {
        if (null != MainGUIManager.instance)
        {
            MainGUIManager.instance.UpdateNewSign();
        }
    }

    /// <summary>
    /// Reloads first so the answer reflects stored progress, then reports whether any unfinished
    /// event has reached its target.
    /// </summary>
    public bool IsSystemAnyRedDot()
    {
        GetDailyEventListData();
        foreach (var tmpDailyEvent in DailyEventList)
        {
            if (tmpDailyEvent.IsCanComplete())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Does the same reload, but returns true when any listed event is still below its target. An
    /// empty list gives false.
    /// </summary>
    public bool IsSystemAnyRemind()
    {
        GetDailyEventListData();
        foreach (var tmpDailyEvent in DailyEventList)
        {
            if (false == tmpDailyEvent.IsCanComplete())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Rebuilds the list from the stored progress array, where position i pairs with
    /// DailyEventDataArray[i], so the stored array must not be longer than the table. Entries equal
    /// to Def_DailyEventCompleted are dropped. With stored values [2, completed, 0], the list holds
    /// the rows at table positions 0 and 2, and GetDailyEvent(2) returns the second of those.
    /// </summary>
    public void GetDailyEventListData()
    {
        int[] theNumArray = null;
        // 拿到服务器数据
        theNumArray = ServicePlayerData.GetDailyEventListData();
        DailyEventList.Clear();
        for (int i = 0; i < theNumArray.Length; i++)
        {
            if (theNumArray[i] != ServicePlayerData.Def_DailyEventCompleted)
            {
                DailyEvent tmpDEOA = new DailyEvent();
                tmpDEOA.DailyEventId = Game_Common.DataManager.DailyEventDataArray[i].Id;
                tmpDEOA.RequireNum = Game_Common.DataManager.DailyEventDataArray[i].RequireNum;
                tmpDEOA.DoneNum = theNumArray[i];
                tmpDEOA.DailyEventType = new DailyEventType();
                tmpDEOA.DailyEventType.DailyEventEnum = Game_Common.DataManager.DailyEventDataArray[i].DailyEventEnum;
                tmpDEOA.DailyEventType.DailyEventParam = Game_Common.DataManager.DailyEventDataArray[i].Param;
                DailyEventList.Add(tmpDEOA);
            }
        }
    }

    #endregion
}

[System.Serializable]
public class Price
{
    public int Crash;
    public int Gold;

    public int BulletCrash;
}

/// <summary>
/// Groups a gun's selectable parts by slot, together with its display assets, effect position and
/// price.
/// </summary>
[System.Serializable]
public class GunData
{
    public GunPartData[] StockParts;
    public GunPartData[] CartridgeParts;
    public GunPartData[] ScopeParts;
    public GunPartData[] BarrelParts;
    public GunPartData[] OtherParts;
    public SGunDetail GDetail;

    public string DisplayName;
    public Sprite DisplayImage;
    public Sprite ShootTypeAImage;
    public Sprite ShootTypeBImage;

    public Vector3 LocalFXPos;

    public Price GPrice;
}
