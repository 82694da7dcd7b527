/*
 * Holds the game's lookup tables: arrays filled in the inspector, dictionaries built from them for
 * lookup by id, and skill arrays loaded from JSON resources. Init builds the item, quest and
 * reward dictionaries and then loads the skill tables, so every getter that reads a dictionary
 * needs Init to have run. Item ids pack an item type and a sub id into one number, daily event
 * rows are addressed by 1-based position, and quest chains advance by consecutive ids.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public partial class DataManager: MonoBehaviour 
{
    /// <summary>
    /// Width of each item type's id band, so sub ids from 0 to 999 fit inside one band.
    /// </summary>
    public const int EItemTypeIDNum = 1000;
    public const int Def_RewardCount = 3;
    
    public void Init()
    {
        InitGameItemDict();
        InitQuestDataDict();
        InitRewardDataDict();
        LoadAll();
    }
    
    public void LoadAll()
    {
        SkillManagement_Data_Array = loadSettings<SkillManagement_Data>("SkillManagement");
        SkillManagementTimeCost_Data_Array = loadSettings<SkillManagementTimeCost_Data>("SkillManagement_TimeCost");
    }


	#region QmData
    public GameItem[] OrgGameItemArray;		
    public Dictionary<int, GameItem> GameItemDict;

    /// <summary>
    /// Returns null for an unknown id instead of throwing.
    /// </summary>
    public DataManager.GameItem GetGameItem(int theId)
    {
        if(GameItemDict.ContainsKey(theId))
            return GameItemDict[theId];

        return null;
    }

    // 初始化 GameItemDict
    private void InitGameItemDict()
    {
        // Dictionary.Add throws on a repeated key, so every entry in OrgGameItemArray needs a
        // distinct Id.
        GameItemDict = new Dictionary<int, GameItem>();
        
        for(int i=0; i<OrgGameItemArray.Length; i++)
            GameItemDict.Add(OrgGameItemArray[i].Id, OrgGameItemArray[i]);
    }

    /// <summary>
    /// Encodes an id as (type + 1) * 1000 + sub id. For example, Cash (1) with sub id 5 gives 2005.
    /// Gold starts at 1000, so no encoded id falls below that.
    /// </summary>
    public int GetGameItemIdBySubId(EItemType theItemType, int theSubId)
    {
        return ((int)theItemType + 1) * EItemTypeIDNum + theSubId;
    }

    /// <summary>
    /// Recovers the sub id as the remainder by 1000, so 2005 gives 5. The id's band is not checked
    /// against theItemType.
    /// </summary>
    public int GetSubIdByGameItem(EItemType theItemType, int theGameItemId)
    {
        return theGameItemId % EItemTypeIDNum;
    }
    #endregion

    #region SignReward
    // 7天签到
    public SignRewardData[] SignRewardDataArray;
    #endregion

    #region LotteryReward
    // Lottery
    public LotteryRewardData[] LotteryRewardDataArray;
    #endregion

    #region WeaponStrengthen
    // 对应 [武器等级升级表]
    public WeaponUpgradeCost[] WeaponUpgradeCostArray;
    public WeaponStrengthenInfo[] WeaponStrengthenInfoArray;
    #endregion

    #region DailyEvent
    // 对应 [日常活动表]
    public DailyEventData[] DailyEventDataArray;

    /// <summary>
    /// Treats theId as a 1-based position in the table rather than searching the rows' Id fields,
    /// so each row's Id must equal its position. An id of 0 or one past the end returns null.
    /// </summary>
    public DataManager.DailyEventData GetDailyEventData(int theId)
    {
        if((theId <= DailyEventDataArray.Length) && (0 < theId))
            return DailyEventDataArray[theId-1];

        return null;
    }
    #endregion
    
    #region Quest
	// 对应 [任务表]
    public QuestData[] OrgQuestDataArray;
    public Dictionary<int, QuestData> QuestDataDict;

    public bool IsHaveQuest(int theId)
    {
        return QuestDataDict.ContainsKey(theId);
    }

    /// <summary>
    /// A nonzero id yields the next consecutive id and throws KeyNotFoundException if the id is not
    /// in the dictionary. Zero picks the start of a chain from the quest kind: LevelComplete with
    /// parameter 3 starts at 2001, with 2 at 1001, and with anything else at 1. WeaponNum starts at
    /// 3001, WeaponLv at 4001, and other kinds return 0.
    /// </summary>
    public int GetNextQuestId(int theQuestId, QuestSystemManager.QuestType theQT)
    {
        QuestData theQD = null;
        // 如果任务编号为 0 则获取 theQT 对应的第一个任务编号
        if (0 != theQuestId)
        {
            theQD = QuestDataDict[theQuestId];
            return (theQD.Id + 1);
        }
        else
        {
            switch (theQT.QuestEnum)
            {
                case QuestSystemManager.EQuest.LevelComplete:
                    if (3 == theQT.QuestParam)
                    {
                        return 2001;
                    }
                    else if (2 == theQT.QuestParam)
                    {
                        return 1001;
                    }
                    else
                    {
                        return 1;
                    }
                case QuestSystemManager.EQuest.WeaponNum:
                    return 3001;
                case QuestSystemManager.EQuest.WeaponLv:
                    return 4001;
                default:
                    return 0;
            }
        }
    }

    public DataManager.QuestData GetQuestData(int theId)
    {
        if(QuestDataDict.ContainsKey(theId))
            return QuestDataDict[theId];
        
        return null;
    }

    private void InitQuestDataDict()
    {
        // Add throws on a repeated quest Id.
        QuestDataDict = new Dictionary<int, QuestData>();
        
        for(int i=0; i<OrgQuestDataArray.Length; i++)
            QuestDataDict.Add(OrgQuestDataArray[i].Id, OrgQuestDataArray[i]);
    }
    #endregion
    
    #region Reward
    public RewardData[] OrgRewardDataArray;
    public Dictionary<int, RewardData> RewardDataDict;
    
    public RewardData GetRewardData(int theId)
    {
        if(RewardDataDict.ContainsKey(theId))
            return RewardDataDict[theId];
        
        return null;
    }
    
    private void InitRewardDataDict()
    {
        // Add throws on a repeated reward Id.
        RewardDataDict = new Dictionary<int, RewardData>();
        
        for(int i=0; i<OrgRewardDataArray.Length; i++)
            RewardDataDict.Add(OrgRewardDataArray[i].Id, OrgRewardDataArray[i]);
    }
    #endregion
    
    #region NYG
    public int[] ReviveCostArray;	// 复活所需数据

    /// <summary>
    /// Charges by the number of revives so far and repeats the last price once the array runs out.
    /// With [10, 20, 40], 0 gives 10 and 5 gives 40. The array must not be empty.
    /// </summary>
    public int GetRevieCost(int theHaveRevivedTime)
    {
        if (theHaveRevivedTime >= ReviveCostArray.Length)
            return ReviveCostArray[ReviveCostArray.Length - 1];

        return ReviveCostArray[theHaveRevivedTime];
    }
    #endregion
    
    #region Tutorial
    public TutorialTaskData[] OrgTutorialTaskDataArray;
    #endregion

    #region SkillManagement
    public SkillManagement_Data[] SkillManagement_Data_Array;
    public SkillManagementTimeCost_Data[] SkillManagementTimeCost_Data_Array;
    #endregion
}
