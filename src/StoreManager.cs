/*
 * Sells heal items, bombs and crash charges for gold through a single scene instance set in Awake.
 * Gold purchases spend the total price first and grant the items only when SpendGold succeeds.
 * BuyHeal and BuyBomb just raise the owned counts.
 */
using UnityEngine;


public class StoreManager : MonoBehaviour {
    public static StoreManager instance;

    //恢复道具
    public int HealGoldPrice;
    [System.NonSerialized]//购买时赋值
    public int HealOwnedNum;

    //炸弹
    public int BombGoldPrice;
    [System.NonSerialized]//购买时赋值
    public int BombOwnedNum;

    //破坏魔法
    public float CrashGoldPrice;

    void Awake() {
        instance = this;
    }





    #region 金币购买
    public bool GoldBuyHeal(int theNum) {
        // The total cost is price times count, so a price of 50 and a count of 3 cost 150 gold.
        if (PlayerDataManager.MoneyManager.SpendGold(HealGoldPrice*theNum)) {
            BuyHeal(theNum);
            PlayerEquipManager.instance.SaveHealNum();
            return true;
        }
        else {
            return false;
        }
    }

    public bool GoldBuyBomb(int theNum) {
        if (PlayerDataManager.MoneyManager.SpendGold(BombGoldPrice*theNum)) {
            BuyBomb(theNum);
            PlayerEquipManager.instance.SaveBombNum();
            return true;
        }
        else {
            return false;
        }
    }

    public bool GoldBuyCrash(int theNum) {
        // The float product is truncated, so a price of 2.5 and a count of 3 give 7.5, which
        // charges 7 gold.
        if (PlayerDataManager.MoneyManager.SpendGold((int)(CrashGoldPrice*theNum))) {
            PlayerDataManager.MoneyManager.AddCrash(theNum);
            return true;
        }
        else {
            return false;
        }
    }
    #endregion

    #region 道具购买
    /// <summary>
    /// Adds with no gold check. PlayerDataManager.ObtainGameItem uses this to grant items for free.
    /// </summary>
    public void BuyHeal(int theNum) {
        HealOwnedNum += theNum;
    }

    public void BuyBomb(int theNum) {
        BombOwnedNum += theNum;
    }
    #endregion
}
