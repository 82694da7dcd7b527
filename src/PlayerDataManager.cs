/*
 * Holds the player's persistent data. Init builds the weapon upgrade table, initialises the money
 * component and loads each weapon's level from PlayerPrefs. Item grants are routed by numeric id
 * to the money, store and skill managers, and each weapon upgrade writes every level back to
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

///<summary>
///Fun:存放玩家的數據,例如金錢 掉落物。
///</summary>
public class PlayerDataManager : MonoBehaviour {
    //武器强化数据
    public Dictionary<string, WeaponStrengthenData> WeaponStrengthenDataDict;

	/// <summary>
	/// Call this before any other member. The dictionary is rebuilt empty here, so Load fills it
	/// without meeting keys from an earlier run.
	/// </summary>
	public void Init(){
        WeaponStrengthenDataDict = new Dictionary<string, WeaponStrengthenData>();

        MoneyManager.Init();
        
        Load();
	}

    void Load() {
        LoadWeaponStrengthenData();
    }

    void Save() {
        SaveWeaponStrengthenData();
    }

    /// <summary>
    /// Looked up again on each access from the Game_Common instance, and yields null while that
    /// instance is absent.
    /// </summary>
    public static MoneyManager MoneyManager {
        get {
            if(Game_Common.instance != null) {
                return Game_Common.instance.GetComponent<MoneyManager>();
            }
            else {
                return null;
            }
        }
    }

    /// <summary>
    /// Ids with no case fall to default and are ignored. Heal and bomb grants also persist the new
    /// count through PlayerEquipManager.
    /// </summary>
    public void ObtainGameItem(int theGameItemId, int theGameItemNum) {
        switch (theGameItemId) {
            case 1001:
                MoneyManager.AddGold(theGameItemNum);
                break;
            case 2001:
                MoneyManager.AddCrash(theGameItemNum);
                break;
            case 3001://恢复道具
                StoreManager.instance.BuyHeal(theGameItemNum);
                PlayerEquipManager.instance.SaveHealNum();
                break;
            case 3002:
                StoreManager.instance.BuyBomb(theGameItemNum);
                PlayerEquipManager.instance.SaveBombNum();
                break;
            case 4001:
                Game_Common.SkillManagementSystemManager.AddSkillPoint(theGameItemNum);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// A null array grants nothing. Pairs are handled in order, with Key as the item id and Value
    /// as the count.
    /// </summary>
    public void ObtainGameItems(KeyValuePair<int, int>[] theArray) {
        if(theArray != null) {
            for (int i = 0; i < theArray.Length; i++) {
                ObtainGameItem(theArray[i].Key, theArray[i].Value);
            }
        }
    }

    void LoadWeaponStrengthenData() {
        int initLv = 1;
        for(int i = 0; i < WeaponSystemManager.WeaponNameStrArray.Length; i++) {
            WeaponStrengthenData theWeaponData = new WeaponStrengthenData();
            // Stored under "Weapon_" plus the weapon name, with level 1 when no key exists yet.
            theWeaponData.Lv = PlayerPrefs.GetInt("Weapon_" + WeaponSystemManager.WeaponNameStrArray[i], initLv);

            // Add throws on a repeated key, so the weapon names must be distinct.
            WeaponStrengthenDataDict.Add(WeaponSystemManager.WeaponNameStrArray[i], theWeaponData);
        }
    }

    void SaveWeaponStrengthenData() {
        foreach (KeyValuePair<string, WeaponStrengthenData> data in WeaponStrengthenDataDict) {
            PlayerPrefs.SetInt("Weapon_" + data.Key, data.Value.Lv);
        }
    }

    public void WeaponStrengthen(string theWeaponSaveStr) {
        // The name must be a key loaded from WeaponNameStrArray, or the indexer throws. All weapon
        // levels are rewritten after each upgrade.
        WeaponStrengthenDataDict[theWeaponSaveStr].Lv++;
        SaveWeaponStrengthenData();
    }

    /// <summary>
    /// Returns 0 when the table is empty. Levels 1, 3 and 2 give 3.
    /// </summary>
    public int GetWeaponMaxLv() {
        int maxLv = 0;
        foreach(WeaponStrengthenData value in WeaponStrengthenDataDict.Values) {
            if(maxLv < value.Lv) {
                maxLv = value.Lv;
            }
        }

        return maxLv;
    }



    //####################
    //武器强化数据类
    public class WeaponStrengthenData {
        public int Lv;
    }
}
