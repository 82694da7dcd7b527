/*
 * Declares the record types and enums that fill DataManager's tables, plus two loaders that read
 * JSON text assets from the Resources Config folder through LitJson. The record classes are
 * serializable so the inspector can fill their arrays, and RewardData sizes its slots with
 * Def_RewardCount from the other half of the class. EItemType picks the id band in
 * GetGameItemIdBySubId, and the daily event and quest rows carry enums owned by their system
 * managers.
 */
using UnityEngine;
using LitJson;

public partial class DataManager
{
	/// <summary>
	/// Parses one JSON object and wraps it in a one-element array, so it fits the same array-typed
	/// fields as loadSettings. The asset must exist at Resources/Config/config, or reading s.text
	/// throws.
	/// </summary>
	private static T[] loadSetting<T>(string config){
		TextAsset s = Resources.Load("Config/" + config) as TextAsset;
		T[] tn = new T[1];
		tn[0] = JsonMapper.ToObject<T>(s.text);
		return tn;
	}

	/// <summary>
	/// Parses a JSON array straight into T[]. LitJson fills members by name, so the JSON keys must
	/// match the field names.
	/// </summary>
	private static T[] loadSettings<T>(string config){
		TextAsset s = Resources.Load("Config/" + config) as TextAsset;
		return JsonMapper.ToObject<T[]>(s.text);
	}

	#region QmData
	/// <summary>
	/// The declaration order sets the id bands: Gold 1000–1999, Cash 2000–2999, BattleItem
	/// 3000–3999, SkillPoint 4000–4999.
	/// </summary>
	public enum EItemType
	{
		Gold=0,
		Cash,
		BattleItem,
        SkillPoint
	}

	[System.Serializable]
	public class GameItem
	{
		public EItemType Type;
		public int Id;
		public string GameItemName;
		public string SpriteImageNameStr;
	}
    // 7天签到奖励
    [System.Serializable]
    public class SignRewardData
    {
        public int GameItemId;
        public int GameItemNum;
    }
    // Lottery奖励
    [System.Serializable]
    public class LotteryRewardData
    {
        public int GameItemId;
        public int GameItemNum;
        // Lottery 权重
        public int LotteryWeight;
    }
	/// <summary>
	/// The attribute applies to WeaponUpgradeCost despite the blank line after it.
	/// </summary>
	[System.Serializable]

    public class WeaponUpgradeCost
    {
        public int Lv;
        public int GoldCost;
    }

    [System.Serializable]
    public class WeaponPropertyStrengthenInfo
    {
        // y = a*x^n+b
        public bool IsPropertyCanUpgrade; // 部分属性是没法升级的
        public float Param_A;
        public float Param_N;
        public float Param_B;
    }
    
    [System.Serializable]
    public class WeaponStrengthenInfo
    {
        // accur 精准
        // dmg 伤害
        // f_rate 射速
        // reload 换弹
        // ammo 弹药容量
        public WeaponPropertyStrengthenInfo accur = new WeaponPropertyStrengthenInfo();
        public WeaponPropertyStrengthenInfo dmg = new WeaponPropertyStrengthenInfo();
        public WeaponPropertyStrengthenInfo f_rate = new WeaponPropertyStrengthenInfo();
        public WeaponPropertyStrengthenInfo reload = new WeaponPropertyStrengthenInfo();
        public WeaponPropertyStrengthenInfo ammo = new WeaponPropertyStrengthenInfo();
    }
    


    /// <summary>
    /// One row of the daily event table. Its Id doubles as its 1-based position for
    /// GetDailyEventData. IsSameDailyEventType compares Param with trigger parameters, and a 0 on a
    /// LevelComplete row matches any difficulty.
    /// </summary>
    [System.Serializable]
    public class DailyEventData
    {
        public int Id;

        public DailyEventSystemManager.EDailyEvent DailyEventEnum;
        public int Param;
        public int RequireNum;
        public int RewardId;
        public string Desc;
        public string ArtResource;
    }
    
    [System.Serializable]
    public class QuestData
    {
        public int Id;

        public QuestSystemManager.EQuest QuestEnum;
        public int Param;
        public int RequireNum;
        public int PreQuestId;
        public int RewardId;
        public string Desc;
        public string ArtResource;
    }
    
    public enum ERewardType
    {
        NULL = 0,
        GameItem,
        Reward,
    }

    /// <summary>
    ///     <para> 奖励数据 </para>
    /// </summary>
    [System.Serializable]
    public class RewardData
    {
        public int Id;
        /// <summary>
        /// The three arrays are parallel, so slot i pairs a reward type with its parameter and
        /// count. Each starts with Def_RewardCount entries of type NULL and zeros until the
        /// inspector or JSON replaces them.
        /// </summary>
        public ERewardType[] RewardTypeEnumArray = new ERewardType[Def_RewardCount];
        public int[] ParamArray = new int[Def_RewardCount];
        public int[] NumArray = new int[Def_RewardCount];
    }

    // 引导任务
    public enum ETutorialTaskDataField
    {
        Id = 0,
        Info,
        Step,
        Text,
        TextParam,
        Type,
        TypeParam,
        CompleteType,
        CompleteParam,
    }
    
    public enum ETutorialTaskData_Type
    {
        Tap_Button = 0,
    }
    
    #region CompleteType
    public enum ETutorialTaskData_CompleteType
    {
        None = 0,
        Open_Panel,
        Weapon_Lv, // - 玩家的武器达到某个级别就 - 这里指当前装备使用的武器
        Select_Level,
    }
    
    #endregion

    [System.Serializable]
    public class TutorialTaskData
    {
        public int ID;
        public int Step;
        public string Text;
        public string TextParam;
        public ETutorialTaskData_Type Type;
        public string TypeParam;
        public ETutorialTaskData_CompleteType CompleteType;//完成条件
        public string CompleteParam;
    }
    #endregion
    
    #region SkillManagement

    [System.Serializable]
    public class SkillManagement_Data
    {
        public int SkillID;
        public string SkillInfo;
        public string TypeStr;
        public int InitValue;
        public int AddValue;
    }

    [System.Serializable]
    public class SkillManagementTimeCost_Data
    {
        public int SkillLv;
        public int TimeCost;
    }

    public enum EEffect_Type
    {
        PlayerMAXHP = 0,
        GunAttack = 1,
        GunMaxAMMO = 2,
    }

    #endregion
}
