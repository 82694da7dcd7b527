/*
 * These tests check saved player data across restarts: Scene.Boot() wipes PlayerPrefs as a first
 * start does, while Boot(true) keeps the file, so the new start reads what the last one wrote.
 * They cover the first-start level choice, item grants, store purchases and the labels showing
 * them, weapon upgrades, level unlocking with its daily-event and quest progress, the ammo button,
 * and the full data wipe.
 */
using UnityEngine;
using Xunit;

public class PlayerDataTests {

	[Fact]
	public void FirstStartSelectsStageZeroThenLaterStartsOpenTheMenu() {
		Scene.Boot();
		Assert.Equal("Stage_0", Application.loadedLevelName);
		PlayerEquipManager.SelectedLevel theLevel = PlayerEquipManager.instance.PlayerSelectedLevel;
		Assert.Equal(0, theLevel.StageIndex);
		Assert.Equal(BattleManager.EGameDifficulty.EGD_Easy, theLevel.Difficulty);

		// A second start with the prefs kept is expected to open the menu instead.
		Scene.Boot(true);
		Assert.Equal("Tab_Level", Application.loadedLevelName);
	}

	[Fact]
	public void ItemGrantsAddAndSurviveARestart() {
		Scene.Boot();
		int[] theIds = { 1001, 2001, 3001, 3002, 4001 };
		for (int i = 0; i < theIds.Length; i++) {
			// Each id gets one more than its index, so 1001 gets 1 and 4001 gets 5.
			Game_Common.PlayerDataManager.ObtainGameItem(theIds[i], i + 1);
		}
		// Scene.Count reads skill points for every id it does not list, 4001 included, so the
		// later check that 4001 holds 5 also requires this unknown grant to add nothing.
		Game_Common.PlayerDataManager.ObtainGameItem(9999, 5);

		Scene.Boot(true);
		for (int i = 0; i < theIds.Length; i++) {
			Assert.Equal(i + 1, Scene.Count(theIds[i]));
		}
	}

	[Fact]
	public void StoreSpendsGoldOnlyWhenItIsThereAndPanelsShowTheCounts() {
		Scene.Boot();
		PlayerDataManager.MoneyManager.AddGold(200);

		// Gold goes 200 to 93: the two purchases that succeed cost 100 and 7 between them, and the
		// refused bomb purchase leaves 3002 at 0.
		Assert.True(StoreManager.instance.GoldBuyHeal(2));
		Assert.False(StoreManager.instance.GoldBuyBomb(2));
		Assert.True(StoreManager.instance.GoldBuyCrash(3));
		Assert.Equal(200 - 100 - 7, Scene.Count(1001));
		Assert.Equal(2, Scene.Count(3001));
		Assert.Equal(0, Scene.Count(3002));
		Assert.Equal(3, Scene.Count(2001));

		GameObject thePanel = new GameObject("Shop");
		// The panel stays inactive while its fields are set, so its scripts are notified only when
		// it is activated at 633.
		thePanel.SetActive(false);
		GUI_PlayerBar_Manager theBar = thePanel.AddComponent<GUI_PlayerBar_Manager>();
		GUI_MoneyShop_Manager theShop = thePanel.AddComponent<GUI_MoneyShop_Manager>();
		// Each label is shared: A shows gold for the bar and heals for the shop, B shows cash and
		// bombs, so whichever script wrote last decides the text.
		theBar.UILabel_Gold = theShop.UIHealLabel = Scene.Add(thePanel, "A:UILabel").GetComponent<UILabel>();
		theBar.UILabel_Cash = theShop.UISmokeBombLabel = Scene.Add(thePanel, "B:UILabel").GetComponent<UILabel>();
		thePanel.SetActive(true);
		// Read before any frame, the labels show the bar's 93 gold and 3 cash; after one frame the
		// shop's counts are expected to have replaced them.
		theBar.Refresh();
		Assert.Equal("93", theBar.UILabel_Gold.text);
		Assert.Equal("3", theBar.UILabel_Cash.text);
		PlayerLoop.Step();
		Assert.Equal("2", theShop.UIHealLabel.text);
		Assert.Equal("0", theShop.UISmokeBombLabel.text);
	}

	[Fact]
	public void WeaponUpgradeSpendsTheCostRowAndStatsFollowTheFormula() {
		Scene.Boot();
		Scene.BuildMenu();
		WeaponSystemManager theWeapons = Game_Common.WeaponSystemManager;

		// With no gold the upgrade fails and the NoMoney tips are shown, which needs the menu
		// built at 645.
		Assert.False(theWeapons.UpgradeWeapon("DE"));
		Assert.True(Scene.Shown("NoMoney"));

		PlayerDataManager.MoneyManager.AddGold(150);
		// Starting from 150 gold, 50 is left after the upgrade, so the first upgrade costs 100 and
		// the next attempt is expected to fail.
		Assert.True(theWeapons.UpgradeWeapon("DE"));
		Assert.Equal(2, theWeapons.GetWeaponLv("DE"));
		Assert.Equal(50, Scene.Count(1001));
		Assert.False(theWeapons.UpgradeWeapon("DE"));

		// DE's damage row: A=2, N=1, B=20.
		Assert.Equal(22f, theWeapons.GetCurrentWPD("DE").dmg);
		// Damage is expected at 22 for the current level 2 and 24 for the next level, a step of
		// A=2.
		Assert.Equal(24f, theWeapons.GetUpgradeWPD("DE").dmg);
		SGunDetail theDetail = new SGunDetail();
		theWeapons.ApplyWeaponStrengthenProperty("DE", theDetail);
		Assert.Equal(22f, theDetail.SGD_DMG);
		Assert.Equal(60.5f, theDetail.SGD_Accur);
		Assert.Equal(7, theDetail.SGD_MaxAMMO);
	}

	[Fact]
	public void WeaponAtLevelFiftyIsNotUpgraded() {
		Scene.Boot();
		// The level is written straight into prefs, and Boot(true) reloads it from the file as a
		// new start would.
		PlayerPrefs.SetInt("Weapon_AK", 50);
		Scene.Boot(true);
		Scene.BuildMenu();
		PlayerDataManager.MoneyManager.AddGold(100000);

		Assert.False(Game_Common.WeaponSystemManager.UpgradeWeapon("AK"));
		// At level 50 the upgrade is refused, no gold is spent and the next-level stats equal the
		// current ones.
		Assert.Equal(100000, Scene.Count(1001));
		Assert.Equal(Game_Common.WeaponSystemManager.GetCurrentWPD("AK").dmg, Game_Common.WeaponSystemManager.GetUpgradeWPD("AK").dmg);
	}

	[Fact]
	public void WonLevelOpensTheNextLevelAndAdvancesDailyEventsAndQuests() {
		Scene.Boot();
		// The win counts for the level chosen by the first start, stage 0 and level 0 on Easy.
		BattleManager.BattleSuccess();

		// Only the next level opens, and only on the difficulty that was played.
		Assert.True(LevelsDataManager.instance.IfLevelUnLock(0, 1, BattleManager.EGameDifficulty.EGD_Easy));
		Assert.False(LevelsDataManager.instance.IfLevelUnLock(0, 2, BattleManager.EGameDifficulty.EGD_Easy));
		Assert.False(LevelsDataManager.instance.IfLevelUnLock(0, 1, BattleManager.EGameDifficulty.EGD_Normal));
		Assert.True(Game_Common.DailyEventSystemManager.IsCanCompleteDailyEvent(1));
		Assert.Equal(0, Game_Common.DailyEventSystemManager.GetDailyEvent(3).DoneNum);
		Assert.True(Game_Common.QuestSystemManager.IsCanCompleteQuest(1));
		Assert.False(Game_Common.QuestSystemManager.IsCanCompleteQuest(2));

		// The daily progress is kept.
		Scene.Boot(true);
		Assert.True(Game_Common.DailyEventSystemManager.IsCanCompleteDailyEvent(1));
	}

	[Fact]
	public void LevelsOpenInOrderAcrossStagesAndNeverClose() {
		Scene.Boot();
		// Winning level 9 of stage 0 on Hard opens stage 1 at level 0, while stage 0 keeps 9 as
		// its open index.
		PlayerEquipManager.SetLevelSelected(0, 9, BattleManager.EGameDifficulty.EGD_Hard);
		BattleManager.BattleSuccess();
		Assert.Equal(1, LevelsDataManager.GetUnLockStageIndex(BattleManager.EGameDifficulty.EGD_Hard));
		Assert.Equal(9, LevelsDataManager.GetUnLockLevelIndex(0, BattleManager.EGameDifficulty.EGD_Hard));
		Assert.Equal(0, LevelsDataManager.GetUnLockLevelIndex(1, BattleManager.EGameDifficulty.EGD_Hard));
		Assert.True(Game_Common.DailyEventSystemManager.IsCanCompleteDailyEvent(3));

		// A later win on an earlier level must not move the open stage back.
		PlayerEquipManager.instance.SetStageLevelSelected(0, 3);
		BattleManager.BattleSuccess();
		Assert.Equal(1, LevelsDataManager.GetUnLockStageIndex(BattleManager.EGameDifficulty.EGD_Hard));

		PlayerEquipManager.instance.SetStageLevelSelected(2, 9);
		BattleManager.BattleSuccess();
		// A win on a level of stage 2, which is not yet open, is expected to leave stage 2 locked.
		Assert.False(LevelsDataManager.instance.IfStageUnLock(2, BattleManager.EGameDifficulty.EGD_Hard));
	}

	[Fact]
	public void AmmoButtonPaysInCashAndAdvancesTheAmmoDailyEvent() {
		Scene.Boot();
		Scene.BuildMenu();
		// The button is found while its tab is still hidden; Scene.Find reads the tree whether or
		// not it is shown.
		GameObject theButton = Scene.Find("Tabs/GunShop/Panel-Buyed/Btn_EquipCrashBuy");
		Game_Common.PlayerDataManager.ObtainGameItem(2001, 1);
		PlayerEquipManager.instance.SetEquipedGunIndex(3);

		// AK's bullets cost 2 cash.
		Scene.Find("Tabs/GunShop").SetActive(true);
		// The tab is shown first so SendMessage reaches the button; with 1 cash, below the cost of
		// 2, nothing is bought and the ammo event stays at 0.
		Scene.Click(theButton);
		Assert.Equal(1, Scene.Count(2001));
		Assert.Equal(0, Game_Common.DailyEventSystemManager.GetDailyEvent(2).DoneNum);

		// 1 + 3 = 4 cash, and the purchase spends 2, leaving 2 and counting once for daily event
		// 2.
		Game_Common.PlayerDataManager.ObtainGameItem(2001, 3);
		Scene.Click(theButton);
		Assert.Equal(2, Scene.Count(2001));
		Assert.Equal(1, Game_Common.DailyEventSystemManager.GetDailyEvent(2).DoneNum);
	}

	[Fact]
	public void GameDataClearWipesLevelsServiceDataAndPrefs() {
		Scene.Boot();
		PlayerDataManager.MoneyManager.AddGold(10);
		BattleManager.BattleSuccess();
		ServicePlayerData.UpdateLotteryLastDay();

		// The object is a root that is already active, so its script is woken as it is added and
		// the step runs its Start and Update.
		new GameObject("Clear").AddComponent<GameDataClear>();
		PlayerLoop.Step();

		// After the wipe, a start that keeps prefs is expected to look like a first start:
		// Stage_0, no gold, level 1 locked, the lottery open and no daily event ready.
		Scene.Boot(true);
		Assert.Equal("Stage_0", Application.loadedLevelName);
		Assert.Equal(0, Scene.Count(1001));
		Assert.False(LevelsDataManager.instance.IfLevelUnLock(0, 1, BattleManager.EGameDifficulty.EGD_Easy));
		Assert.True(ServicePlayerData.IsCanLottery());
		Assert.False(Game_Common.DailyEventSystemManager.IsCanCompleteDailyEvent(1));
	}
}
