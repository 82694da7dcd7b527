/*
 * Drives the skill tab: upgrades that use a skill point and a lab slot, the not-enough panel,
 * speed-up by ad, finish by gold and cancel. Grid rows are 0-based while skill numbers passed to
 * the skills manager start at 1, so row 0 matches skill 1 and row 2 matches skill 3. Finished
 * upgrades are applied when the detail window is opened again.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class SkillTests {
	private const string Detail = "Tabs/Skill/Detail";

	private static SkillManagementSystemManager Skills {
		get { return Game_Common.SkillManagementSystemManager; }
	}

	/// <summary>
	/// The menu on its skill tab, with the given skill points.
	/// </summary>
	private static void OpenSkillTab(int theSkillPoints) {
		Scene.Boot();
		Game_Common.PlayerDataManager.ObtainGameItem(4001, theSkillPoints);
		Scene.BuildMenu().OpenSkillManagementTab();
		PlayerLoop.Step();
	}

	/// <summary>
	/// Opens the detail window for a grid row; the step lets the window fill in.
	/// </summary>
	private static void OpenDetail(int theSkillIndex) {
		Scene.Click(Scene.Item("Tabs/Skill/Grid", theSkillIndex));
		PlayerLoop.Step();
	}

	[Fact]
	public void SkillPanelShowsSkillsPointsLabsAndUpgradeTime() {
		OpenSkillTab(2);
		GameObject theButton = Scene.Item("Tabs/Skill/Grid", 1);
		Assert.Equal(3, Scene.Find("Tabs/Skill/Grid").transform.childCount);
		Assert.Equal("Gun Attack + 0", theButton.transform.Find("Label_SkillInfo").GetComponent<UILabel>().text);
		Assert.Equal("Lv.1", theButton.transform.Find("Label_SkillLv").GetComponent<UILabel>().text);
		Assert.Equal("2", Scene.Text("Tabs/Skill/Points"));
		Assert.Equal("2/2", Scene.Text("Tabs/Skill/Labs"));
		Assert.False(theButton.transform.Find("UpgradeTimeInfo").gameObject.activeSelf);

		OpenDetail(1);
		Assert.Equal("Gun Attack + 0 -> 5", Scene.Text(Detail + "/Info"));
		// An upgrade takes one point and one of two labs, so points go from 2 to 1 and labs from
		// 2/2 to 1/2, and the row's timer starts just under one hour with an almost empty bar.
		Scene.Click(Detail + "/Upgrade");
		Assert.False(Scene.Shown(Detail));
		Assert.Equal("1", Scene.Text("Tabs/Skill/Points"));
		Assert.Equal("1/2", Scene.Text("Tabs/Skill/Labs"));
		PlayerLoop.Step();
		Assert.True(theButton.transform.Find("UpgradeTimeInfo").gameObject.activeSelf);
		Assert.StartsWith("0H 59M ", theButton.transform.Find("UpgradeTimeInfo/Label_Time").GetComponent<UILabel>().text);
		Assert.InRange(theButton.transform.Find("UpgradeTimeInfo/Sprite_Bar").GetComponent<UISprite>().fillAmount, 0f, 0.01f);
	}

	[Fact]
	public void UpgradeWithoutAPointOrAFreeLabOpensTheNotEnoughPanel() {
		OpenSkillTab(0);
		OpenDetail(0);
		Scene.Click(Detail + "/Upgrade");
		Assert.True(Scene.Shown("NotEnough"));
		Assert.Equal("skillPoint", Scene.Get<UISprite>("NotEnough/Item").spriteName);
		Assert.Equal(3, Scene.Find("NotEnough/Grid").transform.childCount);
		Assert.False(Skills.IsSkillInUpgrading(1));

		Game_Common.PlayerDataManager.ObtainGameItem(4001, 3);
		// The second start on skill 1 costs nothing because the skill is already upgrading, so
		// three points fall to one and two labs are busy; skill 3 then fails for lack of a lab and
		// its point is kept.
		Skills.StartUpgradeSkill(1);
		Skills.StartUpgradeSkill(1);
		Skills.StartUpgradeSkill(2);
		Assert.Equal(1, Skills.GetSkillPoint());
		OpenDetail(2);
		Scene.Click(Detail + "/Upgrade");
		PlayerLoop.Step();
		Assert.Equal("skillLab", Scene.Get<UISprite>("NotEnough/Item").spriteName);
		Assert.Equal(0, Scene.Find("NotEnough/Grid").transform.childCount);
		Assert.False(Skills.IsSkillInUpgrading(3));
		Assert.Equal(1, Skills.GetSkillPoint());
	}

	[Fact]
	public void FinishedAdsSpeedUpTheUpgradeUntilItCompletesInTheOpenWindow() {
		OpenSkillTab(1);
		OpenDetail(0);
		Scene.Click(Detail + "/Upgrade");
		OpenDetail(0);
		Assert.True(Scene.Shown(Detail + "/SpeedUp"));
		Assert.True(Scene.Shown(Detail + "/Cancel"));

		// A skipped ad leaves the hour unchanged, a finished ad cuts 30 minutes, and a second
		// finished ad ends the upgrade.
		Advertisement.NextResult = ShowResult.Skipped;
		Scene.Click(Detail + "/SpeedUp");
		Assert.InRange((Skills.GetUpgradeCompleteTime(0) - DateTime.Now).TotalMinutes, 59, 60);
		Advertisement.NextResult = ShowResult.Finished;
		OpenDetail(0);
		Scene.Click(Detail + "/SpeedUp");
		Assert.InRange((Skills.GetUpgradeCompleteTime(0) - DateTime.Now).TotalMinutes, 29, 30);
		OpenDetail(0);
		Scene.Click(Detail + "/SpeedUp");
		// The level is still 1 right after the last speed-up and becomes 2 only once the detail
		// window opens again, which also frees the lab.
		Assert.Equal(1, Skills.GetSkillLv(1));

		OpenDetail(0);
		Assert.Equal(2, Skills.GetSkillLv(1));
		Assert.Equal("Max HP + 10 -> 20", Scene.Text(Detail + "/Info"));
		Assert.True(Scene.Shown(Detail + "/Upgrade"));
		Assert.False(Scene.Shown(Detail + "/SpeedUp"));
		Assert.Equal("Lv.2", Scene.Item("Tabs/Skill/Grid", 0).transform.Find("Label_SkillLv").GetComponent<UILabel>().text);
		Assert.Equal("2/2", Scene.Text("Tabs/Skill/Labs"));
	}

	[Fact]
	public void FinishNowPaysGoldAndCancelGivesThePointBack() {
		OpenSkillTab(2);
		OpenDetail(2);
		Scene.Click(Detail + "/Upgrade");
		OpenDetail(2);
		Assert.Equal("60", Scene.Text(Detail + "/FinishNow/Sprite/Label"));

		// Finishing now costs 60 gold; with too little it does nothing, and after adding 70 the
		// upgrade completes leaving 10.
		Scene.Click(Detail + "/FinishNow");
		PlayerLoop.Step();
		Assert.True(Skills.IsSkillInUpgrading(3));
		PlayerDataManager.MoneyManager.AddGold(70);
		OpenDetail(2);
		Scene.Click(Detail + "/FinishNow");
		PlayerLoop.Step();
		Assert.Equal(10, Scene.Count(1001));
		Assert.Equal(2, Skills.GetSkillLv(3));
		Assert.Equal("Gun Max AMMO + 2", Scene.Item("Tabs/Skill/Grid", 2).transform.Find("Label_SkillInfo").GetComponent<UILabel>().text);

		// Level 2 takes two hours.
		OpenDetail(2);
		Scene.Click(Detail + "/Upgrade");
		Assert.Equal(7200, Skills.GetUpgradeTime(0));
		OpenDetail(2);
		// Cancelling during the level 2 upgrade gives the point back (0 to 1) and frees the lab.
		Scene.Click(Detail + "/Cancel");
		Assert.False(Skills.IsSkillInUpgrading(3));
		Assert.Equal("1", Scene.Text("Tabs/Skill/Points"));
		Assert.Equal("2/2", Scene.Text("Tabs/Skill/Labs"));
	}
}
