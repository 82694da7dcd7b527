/*
 * Each test boots afresh, builds the menu with Scene.BuildMenu and drives it as a player would, by
 * sending OnClick to buttons and stepping frames. It then checks which panels are shown, label
 * texts, item counts and the last analytics event sent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Cloud.Analytics;
using Xunit;

public class MenuTests {

	[Fact]
	public void TabButtonsOpenOneTabEach() {
		Scene.Boot();
		Scene.BuildMenu();
		// Each pair is a button under Buttons and the one child of Tabs expected to be active
		// after clicking it; Level and GunShop never match, so they must stay hidden throughout.
		string[,] theButtonTabs = { { "SignIn", "Sign" }, { "Lottery", "Lottery" }, { "DailyEvent", "DailyEvent" }, { "Quest", "Quest" }, { "Skill", "Skill" } };

		for (int i = 0; i < theButtonTabs.GetLength(0); i++) {
			Scene.Click("Buttons/" + theButtonTabs[i, 0]);
			foreach (Transform theTab in Scene.Find("Tabs").transform) {
				// The tab must be active exactly when its name is the expected one, so a tab left
				// open by an earlier click fails here.
				Assert.Equal(theTab.name == theButtonTabs[i, 1], theTab.gameObject.activeSelf);
			}
		}
		// The last click in the loop was Skill, so its event is expected to be the newest one
		// sent.
		Assert.Equal("OpenMainTab_SkillManagement", UnityAnalytics.SentEvents[UnityAnalytics.SentEvents.Count - 1].Key);

		Scene.Click("Buttons/FreeGold");
		Assert.True(Scene.Shown("NoMoney"));
	}

	[Fact]
	public void NoMoneyTipsPlayAnAdForFreeGoldAndClose() {
		Scene.Boot();
		Scene.BuildMenu().OpenNoMoneyTips();
		// One frame runs Start and Update of the opened panel before its label is read.
		PlayerLoop.Step();
		Assert.Equal("Get Free", Scene.Text("NoMoney/OK/Label"));

		Scene.Click("NoMoney/OK");
		// Boot set the ad result to Finished and wiped the prefs, so gold is expected to equal
		// exactly the ad reward.
		Assert.Equal(QY_UnityAdsManager.freeGoldNum, Scene.Count(1001));
		Assert.Equal("UnityAds_Watch_MainPanel", UnityAnalytics.SentEvents[UnityAnalytics.SentEvents.Count - 1].Key);
		Scene.Click("NoMoney/Cancel");
		Assert.False(Scene.Shown("NoMoney"));
	}

	[Fact]
	public void InfoPopupShowsKnownAwardsInItsSlotsAndCloses() {
		Scene.Boot();
		MainGUIManager theMain = Scene.BuildMenu();
		// Slots follow list position: 2001 fills Award1, the unknown 9999 leaves Award2 hidden,
		// 3002 fills Award3, and the fourth entry has no slot.
		theMain.OpenInfo("Got", new KeyValuePair<int, int>[] {
			new KeyValuePair<int, int>(2001, 5), new KeyValuePair<int, int>(9999, 1),
			new KeyValuePair<int, int>(3002, 2), new KeyValuePair<int, int>(1001, 7) });
		PlayerLoop.Step();
		Assert.Equal("Got", Scene.Text("Info/Label"));
		Assert.Equal("cash", Scene.Get<UISprite>("Info/Award1").spriteName);
		Assert.Equal("5", Scene.Text("Info/Award1/Label_Num"));
		Assert.False(Scene.Shown("Info/Award2"));
		Assert.Equal("bomb", Scene.Get<UISprite>("Info/Award3").spriteName);

		// The text-only call is expected to hide the award slots filled by the previous call.
		theMain.OpenInfo("Only text");
		Assert.False(Scene.Shown("Info/Award1"));
		Scene.Click("Info/OK");
		Assert.False(Scene.Shown("Info"));
	}

	[Fact]
	public void NotEnoughRowsLeadToATabOrAnAdAndClose() {
		Scene.Boot();
		MainGUIManager theMain = Scene.BuildMenu();
		theMain.UIGO_NotEnough_Manager.SetSkillPoint();
		theMain.OpenNotEnough();
		PlayerLoop.Step();
		Assert.Equal("Quest", Scene.Item("NotEnough/Grid", 1).transform.Find("Label_Desc").GetComponent<UILabel>().text);
		// Rows are children of the grid in creation order, so index 2 is the third row.
		Scene.Click(Scene.Item("NotEnough/Grid", 2));
		Assert.True(Scene.Shown("Tabs/Level"));
		Assert.False(Scene.Shown("NotEnough"));

		theMain.UIGO_NotEnough_Manager.SetMoney();
		theMain.OpenNotEnough();
		PlayerLoop.Step();
		Assert.Equal(2, Scene.Find("NotEnough/Grid").transform.childCount);
		// The result is set before the click because the ad is shown and read during the click;
		// Skipped is expected to pay nothing.
		Advertisement.NextResult = ShowResult.Skipped;
		Scene.Click(Scene.Item("NotEnough/Grid", 0));
		Assert.Equal(0, Scene.Count(1001));
		// The panel is reopened before each click, since SendMessage skips an object that is not
		// active in the hierarchy.
		theMain.OpenNotEnough();
		Advertisement.NextResult = ShowResult.Finished;
		Scene.Click(Scene.Item("NotEnough/Grid", 0));
		Assert.Equal(QY_UnityAdsManager.freeGoldNum, Scene.Count(1001));
		theMain.OpenNotEnough();
		Scene.Click(Scene.Item("NotEnough/Grid", 1));
		Assert.True(Scene.Shown("Tabs/Quest"));

		theMain.OpenNotEnough();
		Scene.Click("NotEnough/Close");
		Assert.False(Scene.Shown("NotEnough"));
	}

	[Fact]
	public void EscapeGoesBackToTheMenuOnItsLevelTab() {
		Scene.Boot();
		new GameObject("Back").AddComponent<BackToMain>();
		PlayerLoop.Step();
		Input.PressKey(KeyCode.Escape);
		// The key press falls between two steps because Step clears pressed keys at the end of
		// every frame.
		PlayerLoop.Step();
		Assert.Equal("Tab_Level", Application.loadedLevelName);

		Scene.BuildMenu();
		Assert.True(Scene.Shown("Tabs/Level"));
		// Only the first menu build after Escape is expected to open the Level tab; the second one
		// is not.
		Scene.BuildMenu();
		Assert.False(Scene.Shown("Tabs/Level"));
	}
}
