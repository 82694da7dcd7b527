/*
 * Drives the service panels (daily events, quests, lottery, sign-in and the play-count gun award)
 * through the scene helpers and checks labels, granted item counts and the last analytics event.
 * Each test boots a fresh scene, sets up player progress through the managers, then builds the
 * menu and opens a tab. A tab is filled only after PlayerLoop.Step runs, and claimed rows leave
 * the grid only on a later step or reopen. Day-based rules are tested by writing earlier day
 * numbers into PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

public class ServicePanelTests {
	private const string DailyGrid = "Tabs/DailyEvent/Grid";
	private const string QuestGrid = "Tabs/Quest/Grid";

	/// <summary>
	/// Formats the most recent analytics event as "Name Key=Value", using only its first parameter
	/// because the loop returns on its first pass; an event with no parameters gives just its name,
	/// for example "DailyEventCompleted LevelComplete=1".
	/// </summary>
	private static string LastAnalyticsEvent() {
		KeyValuePair<string, IDictionary<string, object>> theEvent = UnityAnalytics.SentEvents[UnityAnalytics.SentEvents.Count - 1];
		foreach (KeyValuePair<string, object> theEntry in theEvent.Value) {
			return theEvent.Key + " " + theEntry.Key + "=" + theEntry.Value;
		}
		return theEvent.Key;
	}

	/// <summary>
	/// Turning the panel off and on reruns its disable and enable handlers, so it rebuilds from
	/// current data; the step lets the rebuilt content settle before assertions.
	/// </summary>
	private static void Reopen(GameObject thePanel) {
		thePanel.SetActive(false);
		thePanel.SetActive(true);
		PlayerLoop.Step();
	}

	[Fact]
	public void DailyEventPanelShowsUnitsAndAClaimGrantsTheRewardOnce() {
		Scene.Boot();
		// Winning a battle before the menu is built makes the first daily event already met, so
		// the red dot shows and the first unit reads "1/1" with its claim mark in place of the go
		// button.
		BattleManager.BattleSuccess();
		MainGUIManager theMain = Scene.BuildMenu();
		Assert.True(Scene.Shown("Buttons/DailyEvent/Sprite_RedDot"));
		theMain.OpenDailyEventTab();
		PlayerLoop.Step();

		GameObject theUnit = Scene.Item(DailyGrid, 0);
		Assert.Equal(3, Scene.Find(DailyGrid).transform.childCount);
		Assert.Equal("Complete 1 level", theUnit.transform.Find("Label_Desc").GetComponent<UILabel>().text);
		Assert.Equal("1/1", theUnit.transform.Find("Label_Progress").GetComponent<UILabel>().text);
		Assert.Equal("gold", theUnit.transform.Find("Label_Award/Sprite_Award_1_Icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("x 1", theUnit.transform.Find("Label_Award/Sprite_Award_2_Icon/Label_Num").GetComponent<UILabel>().text);
		Assert.True(theUnit.transform.Find("Sprite_CanCompleted").gameObject.activeSelf);
		Assert.False(theUnit.transform.Find("Btn_Do").gameObject.activeSelf);

		// Clicking a finished unit claims it: the item counts rise, the Info panel opens and the
		// red dot goes away because no other event is claimable.
		Scene.Click(theUnit);
		Assert.Equal(100, Scene.Count(1001));
		Assert.Equal(1, Scene.Count(4001));
		Assert.True(Scene.Shown("Info"));
		Assert.Equal("Congratulations!\nYou get:", Scene.Text("Info/Label"));
		Assert.Equal("DailyEventCompleted LevelComplete=1", LastAnalyticsEvent());
		Assert.False(Scene.Shown("Buttons/DailyEvent/Sprite_RedDot"));

		// The claimed unit stays in the grid until a later step and reopen, after which three rows
		// become two.
		PlayerLoop.Step();
		Reopen(Scene.Find("Tabs/DailyEvent"));
		Assert.Equal(2, Scene.Find(DailyGrid).transform.childCount);
		Assert.Equal("Buy ammo 2 times", Scene.Item(DailyGrid, 0).transform.Find("Label_Desc").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ClaimsInARowWithoutReopeningGrantEachUnitsOwnEvent() {
		Scene.Boot();
		PlayerEquipManager.SetLevelSelected(0, 0, BattleManager.EGameDifficulty.EGD_Hard);
		BattleManager.BattleSuccess();
		Game_Common.DailyEventSystemManager.BuyAMMOEventListener();
		Game_Common.DailyEventSystemManager.BuyAMMOEventListener();
		Scene.BuildMenu().OpenDailyEventTab();
		PlayerLoop.Step();

		// The ammo unit is taken before any claim because the grid is not rebuilt between clicks;
		// claiming it afterwards must still grant its own event, not the row that shifted into its
		// slot.
		GameObject theAmmoUnit = Scene.Item(DailyGrid, 1);
		Scene.Click(Scene.Item(DailyGrid, 0));
		Scene.Click(theAmmoUnit);
		// Two claims give 5 of item 2001 and 1 of item 3001, while item 3002 stays at 0 until the
		// hard-level unit is claimed after the grid refresh.
		Assert.Equal(5, Scene.Count(2001));
		Assert.Equal(1, Scene.Count(3001));
		Assert.Equal(0, Scene.Count(3002));
		Assert.Equal("DailyEventCompleted BuyWeaponAMMO=2", LastAnalyticsEvent());

		PlayerLoop.Step();
		Assert.Equal(1, Scene.Find(DailyGrid).transform.childCount);
		Assert.Equal("Complete 1 level on hard", Scene.Item(DailyGrid, 0).transform.Find("Label_Desc").GetComponent<UILabel>().text);
		Scene.Click(Scene.Item(DailyGrid, 0));
		Assert.Equal(1, Scene.Count(3002));
	}

	[Fact]
	public void NestedRewardBundlesGrantEachItemTheirCountOfTimes() {
		Scene.Boot();
		// Reward 3 holds bundles inside bundles; each item is granted as many times as its bundle
		// repeats, giving 200, 2 and 1 of the three items.
		Game_Common.RewardSystemManager.ObtainReward(3);
		Assert.Equal(200, Scene.Count(1001));
		Assert.Equal(2, Scene.Count(4001));
		Assert.Equal(1, Scene.Count(3002));
	}

	[Fact]
	public void UnfinishedDailyEventsLeadToTheirButton() {
		Scene.Boot();
		MainGUIManager theMain = Scene.BuildMenu();
		theMain.OpenDailyEventTab();
		PlayerLoop.Step();

		// Row 2 is unfinished, so its Btn_Do opens the level tab on the matching stage and
		// difficulty and shows a hand hint on the play button, which a play click hides.
		Scene.Click(Scene.Item(DailyGrid, 2).transform.Find("Btn_Do").gameObject);
		Assert.True(Scene.Shown("Tabs/Level"));
		Assert.Equal("Stage 1 Level 1 Hard", Scene.Text("Tabs/Level/Label"));
		Transform theHand = Scene.Find("Buttons/Btn_Play").transform.GetChild(0);
		Assert.True(theHand.gameObject.activeSelf);
		Scene.Click("Buttons/Btn_Play");
		Assert.False(theHand.gameObject.activeSelf);

		theMain.OpenDailyEventTab();
		Scene.Click(Scene.Item(DailyGrid, 1));
		Assert.True(Scene.Shown("Tabs/GunShop"));
		// The same hand transform is found under the gun shop button, so the hint object is moved
		// between buttons rather than duplicated.
		Assert.Equal(theHand, Scene.Find("Tabs/GunShop/Panel-Buyed/Btn_EquipCrashBuy").transform.GetChild(0));
		Assert.True(theHand.gameObject.activeSelf);
	}

	[Fact]
	public void QuestPanelClaimsAndThenShowsTheNextQuestOfTheChain() {
		Scene.Boot();
		BattleManager.BattleSuccess();
		MainGUIManager theMain = Scene.BuildMenu();
		theMain.OpenQuestTab();
		PlayerLoop.Step();

		GameObject theUnit = Scene.Item(QuestGrid, 0);
		Assert.Equal(5, Scene.Find(QuestGrid).transform.childCount);
		Assert.Equal("QuestUnit_1", theUnit.name);
		Assert.Equal("Complete stage 1 level 1 on easy", theUnit.transform.Find("Label_Desc").GetComponent<UILabel>().text);
		// A level quest hides its progress label, while the gun quest in row 4 shows "1/2".
		Assert.False(theUnit.transform.Find("Label_Progress").gameObject.activeSelf);
		Assert.Equal("1/2", Scene.Item(QuestGrid, 4).transform.Find("Label_Progress").GetComponent<UILabel>().text);

		Scene.Click(theUnit);
		Assert.Equal(100, Scene.Count(1001));
		Assert.Equal("QuestCompleted LevelComplete=1", LastAnalyticsEvent());
		PlayerLoop.Step();
		// After the claim and reopen, the first slot shows the next quest of the same chain.
		Reopen(Scene.Find("Tabs/Quest"));
		Assert.Equal("QuestUnit_2", Scene.Item(QuestGrid, 0).name);

		// A chain with no next quest leaves its slot empty.
		Assert.Equal(5, Game_Common.QuestSystemManager.GetQuestTotalNum());
		ServicePlayerData.CompleteQuest(Game_Common.QuestSystemManager.GetQuest(3));
		// Refreshing the quest list after completing quest 3, which has no successor, drops the
		// total from 5 to 4.
		Game_Common.QuestSystemManager.GetQuestListData();
		Assert.Equal(4, Game_Common.QuestSystemManager.GetQuestTotalNum());

		// The row that showed the hard stage quest now shows the gun quest with its progress.
		Reopen(Scene.Find("Tabs/Quest"));
		Assert.Equal("QuestUnit_3001", Scene.Item(QuestGrid, 2).name);
		Assert.True(Scene.Item(QuestGrid, 2).transform.Find("Label_Progress").gameObject.activeSelf);
	}

	[Fact]
	public void QuestButtonsLeadToAnOpenLevelOrTheGunShop() {
		Scene.Boot();
		BattleManager.BattleSuccess();
		// Completing quest 1 first puts in slot 0 a quest whose level is still locked.
		ServicePlayerData.CompleteQuest(Game_Common.QuestSystemManager.GetQuest(1));
		MainGUIManager theMain = Scene.BuildMenu();
		theMain.OpenQuestTab();
		PlayerLoop.Step();

		// Clicking a quest for a locked level only shows a message and does not open the level
		// tab.
		Scene.Click(Scene.Item(QuestGrid, 0));
		Assert.True(Scene.Shown("Info"));
		Assert.Equal("You do not yet unlock the level.", Scene.Text("Info/Label"));
		Assert.False(Scene.Shown("Tabs/Level"));

		Scene.Click(Scene.Item(QuestGrid, 1).transform.Find("Btn_Do").gameObject);
		Assert.True(Scene.Shown("Tabs/Level"));
		Assert.Equal("Stage 1 Level 1 Normal", Scene.Text("Tabs/Level/Label"));
		Assert.True(Scene.Find("Buttons/Btn_Play").transform.GetChild(0).gameObject.activeSelf);

		theMain.OpenQuestTab();
		Scene.Click(Scene.Item(QuestGrid, 4));
		Assert.True(Scene.Shown("Tabs/GunShop"));
	}

	[Fact]
	public void LotteryDrawsOneWeightedRewardADay() {
		Scene.Boot();
		MainGUIManager theMain = Scene.BuildMenu();
		theMain.OpenLotteryTab();
		PlayerLoop.Step();
		Assert.Equal("Free reward, Click every day", Scene.Text("Tabs/Lottery/Tip"));

		Scene.Click("Tabs/Lottery/Btn");
		Assert.False(Scene.Shown("Tabs/Lottery/Btn"));
		Assert.True(Scene.Shown("Tabs/Lottery/Reward"));
		string theSprite = Scene.Get<UISprite>("Tabs/Lottery/Reward/Sprite_Image").spriteName;
		// The draw is weighted and random, so the test finds the drawn reward by matching the
		// sprite shown, then checks its label and granted amount.
		DataManager.LotteryRewardData theReward = Array.Find(Game_Common.DataManager.LotteryRewardDataArray, theData => Game_Common.DataManager.GetGameItem(theData.GameItemId).SpriteImageNameStr == theSprite);
		Assert.Equal("" + theReward.GameItemNum, Scene.Text("Tabs/Lottery/Reward/Label_Num"));
		Assert.Equal(theReward.GameItemNum, Scene.Count(theReward.GameItemId));
		Reopen(Scene.Find("Tabs/Lottery"));
		Assert.Equal("Please wait tomorrow", Scene.Text("Tabs/Lottery/Tip"));

		// After a second boot and another click the count still equals one draw and no reward
		// shows, so the saved draw day blocks a second draw on the same day.
		Scene.Boot(true);
		Scene.BuildMenu().OpenLotteryTab();
		PlayerLoop.Step();
		Scene.Click("Tabs/Lottery/Btn");
		Assert.Equal(theReward.GameItemNum, Scene.Count(theReward.GameItemId));
		Assert.False(Scene.Shown("Tabs/Lottery/Reward"));
	}

	[Fact]
	public void SignInGrantsTodaysItemOnce() {
		Scene.Boot();
		MainGUIManager theMain = Scene.BuildMenu();
		theMain.OpenSignTab();
		PlayerLoop.Step();
		Assert.Equal("Day 2", Scene.Text("Tabs/Sign/Day2/Label_Day"));
		Assert.Equal("100", Scene.Text("Tabs/Sign/Day1/Label_Num"));
		// Day 1 is today and is marked yellow; clicking day 2 grants nothing, and a second click
		// on day 1 adds no more than the first.
		Assert.Equal(Color.yellow, Scene.Get<UISprite>("Tabs/Sign/Day1").color);
		Assert.NotEqual(Color.yellow, Scene.Get<UISprite>("Tabs/Sign/Day2").color);

		Scene.Click("Tabs/Sign/Day2");
		Assert.Equal(0, Scene.Count(2001));
		Scene.Click("Tabs/Sign/Day1");
		Scene.Click("Tabs/Sign/Day1");
		Assert.Equal(100, Scene.Count(1001));
		Assert.True(Scene.Shown("Tabs/Sign/Day1/Sprite_Check"));
		Assert.True(Scene.Shown("Info/Award1"));
		// Only the first of the seven sign-in slots is marked.
		Assert.Equal(new int[] { 1, 0, 0, 0, 0, 0, 0 }, ServicePlayerData.GetPlayerSignStatus());
	}

	[Fact]
	public void ANewDayRestartsDailyEventsTheLotteryAndRunOutSignInRounds() {
		Scene.Boot();
		BattleManager.BattleSuccess();
		ServicePlayerData.CompleteDailyEvent(2);
		ServicePlayerData.UpdateLotteryLastDay();
		ServicePlayerData.SignIn(1);
		// Day number counted from DateTime ticks, the same scale the PlayerPrefs day keys are set
		// on.
		int theToday = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
		Assert.Equal(new int[] { 1, -999, 0 }, ServicePlayerData.GetDailyEventListData());

		// Moving the saved days back simulates a new day: the daily event list resets to zeros and
		// the lottery opens again.
		PlayerPrefs.SetInt("DailyEvent_Day", theToday - 1);
		PlayerPrefs.SetInt("Lottery_LastDay", theToday - 1);
		// First sign-in day six days back: today is day 7 of the round, the day 1 sign-in is kept
		// and day 7 can be signed.
		PlayerPrefs.SetInt("Sign_FirstDay", theToday - 6);
		Assert.Equal(new int[] { 0, 0, 0 }, ServicePlayerData.GetDailyEventListData());
		Assert.True(ServicePlayerData.IsCanLottery());
		Assert.True(ServicePlayerData.IsTodaySignIn(7));
		Assert.Equal(1, ServicePlayerData.GetPlayerSignStatus()[0]);

		// Seven days back the round has run out: all seven slots clear and today is day 1 again.
		PlayerPrefs.SetInt("Sign_FirstDay", theToday - 7);
		Assert.Equal(new int[7], ServicePlayerData.GetPlayerSignStatus());
		Assert.True(ServicePlayerData.IsTodaySignIn(1));
	}

	[Fact]
	public void EveryThirdPlayAwardsTheNextGun() {
		Scene.Boot();
		// The panel is built by hand on an inactive object so that all its fields are set before
		// its enable code first runs.
		Scene.UI = new GameObject("UI");
		Scene.UI.SetActive(false);
		UIGO_PlayTimesAward_Manager thePanel = Scene.UI.AddComponent<UIGO_PlayTimesAward_Manager>();
		thePanel.Container_Times = Scene.Add(Scene.UI, "Times");
		thePanel.UISprite_Progress_Front = Scene.Add(Scene.UI, "Times/Bar:UISprite").GetComponent<UISprite>();
		thePanel.UILabel_Progress = Scene.Add(Scene.UI, "Times/Label:UILabel").GetComponent<UILabel>();
		thePanel.UIBtn_Close = Scene.Add(Scene.UI, "Close:UIButton").GetComponent<UIButton>();
		thePanel.Container_Get = Scene.Add(Scene.UI, "Get");
		thePanel.UI2DSprite_Gun = Scene.Add(Scene.UI, "Get/Gun:UI2DSprite").GetComponent<UI2DSprite>();
		thePanel.UIBtn_EquipAndPlay = Scene.Add(Scene.UI, "Get/Play:UIButton").GetComponent<UIButton>();

		// Two plays of three show "2 / 3" with only the close button; the third play shows the
		// award view instead.
		Game_Common.PlayTimesAwardSystem.AddGameLevelPlayTime(2);
		Scene.UI.SetActive(true);
		PlayerLoop.Step(400);
		Assert.Equal("2 / 3", Scene.Text("Times/Label"));
		Assert.True(Scene.Shown("Close"));
		Assert.False(Scene.Shown("Get"));

		Game_Common.PlayTimesAwardSystem.AddGameLevelPlayTime(1);
		Reopen(Scene.UI);
		PlayerLoop.Step(400);
		Assert.False(Scene.Shown("Close"));
		Assert.True(Scene.Shown("Get"));
		Assert.Equal("gun_UMP", Scene.Get<UI2DSprite>("Get/Gun").sprite2D.name);
		// The award adds the gun as the second bought gun, equips it at index 2 and logs the gun
		// index; Play then loads Stage_0.
		Assert.Equal(2, GunBuyDataManager.instance.GetBuyedGunNum());
		Assert.Equal(2, PlayerEquipManager.instance.GetEquipedGunIndex());
		Assert.Equal("PlayTimesAward_GunGet GunIndex=GunIndex_2", LastAnalyticsEvent());
		Scene.Click("Get/Play");
		Assert.Equal("Stage_0", Application.loadedLevelName);

		// With the award count set to 5, three more plays award a different gun, and afterwards
		// the panel no longer reports it should show.
		ServicePlayerData.PTA_AwardTimes = 5;
		Game_Common.PlayTimesAwardSystem.AddGameLevelPlayTime(3);
		Reopen(Scene.UI);
		PlayerLoop.Step(400);
		Assert.Equal("gun_M82A1", Scene.Get<UI2DSprite>("Get/Gun").sprite2D.name);
		Assert.False(Game_Common.PlayTimesAwardSystem.IsShow());
	}
}
