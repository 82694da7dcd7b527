/*
 * Boot imitates a new start of the game: it drops every live object, wipes PlayerPrefs unless
 * asked to keep them, nulls static instances and delegates, loads Game_Common from Boot.json and
 * runs one frame. BuildMenu builds the menu tree under an inactive root named UI, wires each
 * script's fields to the objects it needs, then activates the root, so every Awake and OnEnable
 * already sees its wired fields. Find, Get, Text, Shown, Click and Item resolve paths under that
 * root, and Count maps item ids to the counters the game keeps.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The scripts share static state (Game_Common.instance, PlayerPrefs), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the engine's part for the tests: starts the boot object as the example does, and builds
/// the menu panels the way the menu scene holds them.
/// </summary>
public static class Scene {
	/// <summary>
	/// Root of the latest BuildMenu; Boot never resets it, so the path helpers need a BuildMenu
	/// first, and until the first one they fail on null.
	/// </summary>
	public static GameObject UI;

	/// <summary>
	/// A new start of the game; without theKeepPrefs it is the first one.
	/// </summary>
	public static void Boot(bool theKeepPrefs = false) {
		// Clear goes first: it destroys the old root objects and forgets the cached prefs, so the
		// next read, DeleteAll included, starts from the file.
		PlayerLoop.Clear();
		if (!theKeepPrefs) {
			// DeleteAll saves an empty file, which makes this a first start.
			PlayerPrefs.DeleteAll();
		}
		// A new process would start without the listeners and instances of the last start.
		foreach (Type theType in typeof(Game_Common).Assembly.GetTypes()) {
			foreach (FieldInfo theField in theType.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				// Only fields that are not readonly and are either named instance or of a delegate
				// type are nulled; every other static keeps its value across boots.
				if (!theField.IsInitOnly && (theField.Name == "instance" || typeof(Delegate).IsAssignableFrom(theField.FieldType))) {
					theField.SetValue(null, null);
				}
			}
		}
		// Restores the default ad result, so a test that set Skipped cannot affect the next one.
		Advertisement.NextResult = ShowResult.Finished;
		// LoadObject adds the components in the JSON's order and sets their saved fields before
		// activating the object.
		PlayerLoop.LoadObject("Game_Common", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Boot.json")));
		// One frame, so each boot script's Start has run before the test goes on.
		PlayerLoop.Step();
	}

	/// <summary>
	/// Adds the object at the path under the root, making the missing ones, with the components
	/// named after ":" (comma-separated).
	/// </summary>
	public static GameObject Add(GameObject theRoot, string theSpec) {
		// "A/B:X,Y" makes path A/B carrying components X and Y; any further ":" part is also read
		// as a list of components.
		string[] theParts = theSpec.Split(':');
		Transform theNode = theRoot.transform;
		foreach (string theName in theParts[0].Split('/')) {
			// Transform.Find takes the first child with that name, so repeated Adds reuse nodes
			// that already exist instead of making duplicates.
			Transform theChild = theNode.Find(theName);
			if (null == theChild) {
				theChild = new GameObject(theName).transform;
				// Setting parent refreshes activity: under an inactive ancestor the new node is
				// marked not notified, so components added next wait for that ancestor to
				// activate, while under an active one they are woken at once.
				theChild.parent = theNode;
			}
			theNode = theChild;
		}
		for (int i = 1; i < theParts.Length; i++) {
			foreach (string theTypeName in theParts[i].Split(',')) {
				Assembly theAssembly = typeof(Game_Common).Assembly;
				// Types are looked up by full name, then with the UnityEngine prefix; if neither
				// exists, AddComponent gets null and Activator.CreateInstance throws.
				theNode.gameObject.AddComponent(theAssembly.GetType(theTypeName) ?? theAssembly.GetType("UnityEngine." + theTypeName));
			}
		}
		return theNode.gameObject;
	}

	public static GameObject Find(string thePath) {
		// Transform.Find returns null for a missing path, so a wrong path fails here with a
		// NullReferenceException.
		return UI.transform.Find(thePath).gameObject;
	}

	public static T Get<T>(string thePath) {
		return Find(thePath).GetComponent<T>();
	}

	public static string Text(string thePath) {
		return Get<UILabel>(thePath).text;
	}

	public static bool Shown(string thePath) {
		// Hidden when any ancestor is inactive, not only when the node itself is.
		return Find(thePath).activeInHierarchy;
	}

	public static void Click(GameObject theGO) {
		// SendMessage does nothing on an object that is not active in the hierarchy, so clicking a
		// hidden button has no effect.
		theGO.SendMessage("OnClick");
	}

	public static void Click(string thePath) {
		Click(Find(thePath));
	}

	public static GameObject Item(string theGridPath, int theIndex) {
		// Children keep the order in which they were parented; an index past the end throws.
		return Find(theGridPath).transform.GetChild(theIndex).gameObject;
	}

	/// <summary>
	/// How many of the game item the player has.
	/// </summary>
	public static int Count(int theGameItemId) {
		// Any id not listed here, 4001 and unknown ids included, reads skill points.
		switch (theGameItemId) {
			case 1001: return PlayerDataManager.MoneyManager.GetGold();
			case 2001: return PlayerDataManager.MoneyManager.GetCash();
			case 3001: return StoreManager.instance.HealOwnedNum;
			case 3002: return StoreManager.instance.BombOwnedNum;
			default: return Game_Common.SkillManagementSystemManager.GetSkillPoint();
		}
	}

	/// <summary>
	/// Children of the daily-event and quest row prefabs; the Label_Award parent is made the first
	/// time one of its paths is added.
	/// </summary>
	private static readonly string[] UnitSpec = {
		"Sprite_Icon:UISprite", "Label_Desc:UILabel", "Label_Progress:UILabel", "Sprite_CanCompleted", "Btn_Do:UIButton",
		"Label_Award/Sprite_Award_1_Icon:UISprite", "Label_Award/Sprite_Award_1_Icon/Label_Num:UILabel",
		"Label_Award/Sprite_Award_2_Icon:UISprite", "Label_Award/Sprite_Award_2_Icon/Label_Num:UILabel",
	};

	private static GameObject Prefab(string theName, string[] theSpec) {
		// Prefabs sit under the node deactivated at 881, so their scripts are never woken; a copy
		// made by Instantiate starts with its flags and coroutines reset.
		GameObject thePrefab = Add(UI, "Prefabs/" + theName + ":UIGO_Param");
		// A one-element array holding null; Instantiate clones array fields, so each copy gets an
		// array of its own.
		thePrefab.GetComponent<UIGO_Param>().ParamArray = new string[1];
		foreach (string theChild in theSpec) {
			Add(thePrefab, theChild);
		}
		return thePrefab;
	}

	/// <summary>
	/// The menu scene: every tab hidden until one is opened, then one frame so each Start has run.
	/// </summary>
	public static MainGUIManager BuildMenu() {
		UI = new GameObject("UI");
		// The root stays inactive while building, so no script is notified before the activation
		// at 978.
		UI.SetActive(false);
		MainGUIManager theMain = UI.AddComponent<MainGUIManager>();
		Add(UI, "Prefabs").SetActive(false);

		theMain.UIGO_TabRoot = Add(UI, "Tabs");
		theMain.UIGO_LevelTab = Add(UI, "Tabs/Level:GUI_Level_Manager");
		// Get already works mid-build because UI was set at 878.
		Get<GUI_Level_Manager>("Tabs/Level").UILabel_SelectedLevel = Add(UI, "Tabs/Level/Label:UILabel").GetComponent<UILabel>();

		theMain.UIGO_SignTab = Add(UI, "Tabs/Sign:UIGO_SignIn_Manager");
		GameObject[] theDays = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			theDays[i] = Add(UI, "Tabs/Sign/Day" + (i + 1) + ":UISprite,UIGO_Param");
			// Each day carries its number as a string, "1" to "7".
			theDays[i].GetComponent<UIGO_Param>().ParamArray = new string[] { "" + (i + 1) };
			foreach (string theChild in new string[] { "Sprite_Image:UISprite", "Sprite_Check:UISprite", "Label_Num:UILabel", "Label_Day:UILabel" }) {
				Add(theDays[i], theChild);
			}
		}
		Get<UIGO_SignIn_Manager>("Tabs/Sign").UIGO_SignInUnitArray = theDays;

		theMain.UIGO_LotteryTab = Add(UI, "Tabs/Lottery:UIGO_Lottery_Manager");
		UIGO_Lottery_Manager theLottery = Get<UIGO_Lottery_Manager>("Tabs/Lottery");
		theLottery.UILabel_Tip = Add(UI, "Tabs/Lottery/Tip:UILabel").GetComponent<UILabel>();
		theLottery.UIBtn_Lottery = Add(UI, "Tabs/Lottery/Btn:UIButton").GetComponent<UIButton>();
		theLottery.UIGO_ClickTip = Add(UI, "Tabs/Lottery/ClickTip");
		theLottery.UIGO_RealReward = Add(UI, "Tabs/Lottery/Reward");
		Add(UI, "Tabs/Lottery/Reward/Sprite_Image:UISprite");
		Add(UI, "Tabs/Lottery/Reward/Label_Num:UILabel");
		theLottery.UIGO_RealReward.SetActive(false);

		theMain.UIGO_DailyEventTab = Add(UI, "Tabs/DailyEvent:UIGO_DailyEvent_Manager");
		Get<UIGO_DailyEvent_Manager>("Tabs/DailyEvent").UIGrid_DailyEventUnitList = Add(UI, "Tabs/DailyEvent/Grid:UIGrid").GetComponent<UIGrid>();
		Get<UIGO_DailyEvent_Manager>("Tabs/DailyEvent").UIPrefab_DailyEventUnit = Prefab("DailyEventUnit", UnitSpec);

		theMain.UIGO_QuestTab = Add(UI, "Tabs/Quest:UIGO_Quest_Manager");
		Get<UIGO_Quest_Manager>("Tabs/Quest").UIGrid_QuestUnitList = Add(UI, "Tabs/Quest/Grid:UIGrid").GetComponent<UIGrid>();
		Get<UIGO_Quest_Manager>("Tabs/Quest").UIPrefab_QuestUnit = Prefab("QuestUnit", UnitSpec);

		theMain.UIGO_SkillManagementTab = Add(UI, "Tabs/Skill:UIGO_SkillManagement_Manager");
		UIGO_SkillManagement_Manager theSkill = theMain.UIGO_SkillManagement_Manager = Get<UIGO_SkillManagement_Manager>("Tabs/Skill");
		theSkill.UIGrid_SkillRoot = Add(UI, "Tabs/Skill/Grid:UIGrid").GetComponent<UIGrid>();
		theSkill.Prefab_SkillBtn = Prefab("SkillBtn", new string[] { "Label_SkillInfo:UILabel", "Label_SkillLv:UILabel", "UpgradeTimeInfo/Label_Time:UILabel", "UpgradeTimeInfo/Sprite_Bar:UISprite" });
		theSkill.UILabel_SkillPointNum = Add(UI, "Tabs/Skill/Points:UILabel").GetComponent<UILabel>();
		theSkill.UILabel_SkillLabNum = Add(UI, "Tabs/Skill/Labs:UILabel").GetComponent<UILabel>();
		UIGO_SkillDetail_Window theDetail = theSkill.UIGO_SkillDetail_Window = Add(UI, "Tabs/Skill/Detail:UIGO_SkillDetail_Window").GetComponent<UIGO_SkillDetail_Window>();
		theDetail.UILabel_SkillInfoDetail = Add(UI, "Tabs/Skill/Detail/Info:UILabel").GetComponent<UILabel>();
		theDetail.UIBtn_SpeedUp = Add(UI, "Tabs/Skill/Detail/SpeedUp:UIButton").GetComponent<UIButton>();
		theDetail.UIBtn_FinishNow = Add(UI, "Tabs/Skill/Detail/FinishNow:UIButton").GetComponent<UIButton>();
		Add(UI, "Tabs/Skill/Detail/FinishNow/Sprite/Label:UILabel");
		theDetail.UIBtn_CancelUpgrade = Add(UI, "Tabs/Skill/Detail/Cancel:UIButton").GetComponent<UIButton>();
		theDetail.UIBtn_Close = Add(UI, "Tabs/Skill/Detail/Close:UIButton").GetComponent<UIButton>();
		theDetail.UIBtn_Upgrade = Add(UI, "Tabs/Skill/Detail/Upgrade:UIButton").GetComponent<UIButton>();
		theDetail.gameObject.SetActive(false);

		theMain.UIGunShopPanel = Add(UI, "Tabs/GunShop");
		// The ammo button lives under the GunShop tab, which the loop below hides, so a test must
		// show the tab before clicking it.
		Add(UI, "Tabs/GunShop/Panel-Buyed/Btn_EquipCrashBuy:Btn_BulletBuy,UISprite");
		// All seven tabs are hidden: Level, Sign, Lottery, DailyEvent, Quest, Skill and GunShop.
		foreach (Transform theTab in theMain.UIGO_TabRoot.transform) {
			theTab.gameObject.SetActive(false);
		}

		UIGO_TabButtons_Manager theButtons = theMain.UIGO_TabButtons_Manager = Add(UI, "Buttons:UIGO_TabButtons_Manager").GetComponent<UIGO_TabButtons_Manager>();
		theButtons.UIBtn_SignIn = Add(UI, "Buttons/SignIn:UIButton").GetComponent<UIButton>();
		theButtons.UIBtn_Lottery = Add(UI, "Buttons/Lottery:UIButton").GetComponent<UIButton>();
		theButtons.UIBtn_FreeGold = Add(UI, "Buttons/FreeGold:UIButton").GetComponent<UIButton>();
		theButtons.UIBtn_DailyEvent = Add(UI, "Buttons/DailyEvent:UIButton").GetComponent<UIButton>();
		theButtons.UIBtn_Quest = Add(UI, "Buttons/Quest:UIButton").GetComponent<UIButton>();
		theButtons.UIBtn_SkillManagement = Add(UI, "Buttons/Skill:UIButton").GetComponent<UIButton>();
		Add(UI, "Buttons/DailyEvent/Sprite_RedDot");
		Add(UI, "Buttons/DailyEvent/Sprite_RedDot_New");
		Add(UI, "Buttons/Quest/Sprite_RedDot");
		Add(UI, "Buttons/Btn_Play:UISprite");

		UIGO_Info_Manager theInfo = theMain.UIGO_Info_Manager = Add(UI, "Info:UIGO_Info_Manager").GetComponent<UIGO_Info_Manager>();
		theInfo.UILabel_Info = Add(UI, "Info/Label:UILabel").GetComponent<UILabel>();
		// Three award slots, each with its own Label_Num child.
		theInfo.UIGO_AwardArray = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			theInfo.UIGO_AwardArray[i] = Add(UI, "Info/Award" + (i + 1) + ":UISprite");
			Add(theInfo.UIGO_AwardArray[i], "Label_Num:UILabel");
		}
		theInfo.UIBtn_OK = Add(UI, "Info/OK:UIButton").GetComponent<UIButton>();
		theInfo.gameObject.SetActive(false);

		theMain.UIGO_NoMoneyTips = Add(UI, "NoMoney");
		Add(UI, "NoMoney/OK:Btn_NoMoney_OK").GetComponent<Btn_NoMoney_OK>().UILabel_Str = Add(UI, "NoMoney/OK/Label:UILabel").GetComponent<UILabel>();
		Add(UI, "NoMoney/Cancel:Btn_NoMoney_Cancel");
		theMain.UIGO_NoMoneyTips.SetActive(false);

		UIGO_NotEnough_Manager theNotEnough = theMain.UIGO_NotEnough_Manager = Add(UI, "NotEnough:UIGO_NotEnough_Manager").GetComponent<UIGO_NotEnough_Manager>();
		theNotEnough.UISprite_Item = Add(UI, "NotEnough/Item:UISprite").GetComponent<UISprite>();
		theNotEnough.UIGrid_Root = Add(UI, "NotEnough/Grid:UIGrid").GetComponent<UIGrid>();
		theNotEnough.Prefab_Unit = Prefab("NotEnoughUnit", new string[] { "Sprite_Icon:UISprite", "Label_Desc:UILabel" });
		theNotEnough.UIBtn_Close = Add(UI, "NotEnough/Close:UIButton").GetComponent<UIButton>();
		// The atlases sit under the inactive Prefabs node, so their scripts are never woken.
		theNotEnough.UIAtlas_Array = new UIAtlas[] { Add(UI, "Prefabs/Atlas0:UIAtlas").GetComponent<UIAtlas>(), Add(UI, "Prefabs/Atlas1:UIAtlas").GetComponent<UIAtlas>() };
		theNotEnough.gameObject.SetActive(false);

		UIGO_Tutorial_Manager theTutorial = theMain.UIGO_Tutorial_Manager = Add(UI, "Tutorial:UIGO_Tutorial_Manager").GetComponent<UIGO_Tutorial_Manager>();
		theTutorial.UIGO_TipHand_Prefab = Add(UI, "Prefabs/Hand:UISprite");
		theTutorial.UIGO_AvoidInputPanel = Add(UI, "Tutorial/AvoidInput");
		theTutorial.UIGO_AvoidInputPanel.SetActive(false);

		// Activation reaches parents before children and components in the order they were added:
		// each active script gets Awake and then OnEnable, while panels left inactive stay
		// unnotified until shown.
		UI.SetActive(true);
		PlayerLoop.Step();
		return theMain;
	}
}
