// The menu, played as a player would: messages to the scene's objects, frames, then labels and the save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so the constructor and Dispose wrap every test;
/// Dispose fails the test if the engine counted any error while it ran, even when all its
/// assertions passed.
/// </summary>
public class MenuTests : IDisposable {
	/// <summary>
	/// Path to the first level page's L1 group, used with Send to press a level button; the host
	/// resolves it against the page in view.
	/// </summary>
	const string Lv = "MenuControl/page3/LPages/LevelPage(Clone)/L1/";

	/// <summary>
	/// Number text formatted or parsed during the test then does not depend on the machine's
	/// locale.
	/// </summary>
	public MenuTests() { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }
	public void Dispose() { Assert.Equal(0, Engine.Errors); }

	static GameObject Obj(string path) { return GameObject.Find(path); }
	/// <summary>
	/// GameObject.Find returns only active objects, so "shown" here means active in the hierarchy.
	/// </summary>
	static bool Shown(string path) { return GameObject.Find(path) != null; }
	/// <summary>
	/// A key the save never held reads as 0.
	/// </summary>
	static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	static string Label(string path) { return TestHost.Label(path); }
	static void Send(string path, string method, object value = null) { TestHost.Send(path, method, value); }
	static void Wait(float s) { TestHost.Wait(s); }
	/// <summary>
	/// Throws on a hidden or missing object, because Find then returns null.
	/// </summary>
	static T Part<T>(string path) where T : class { return Obj(path).GetComponent<T>(); }
	// A part of level button b on the first level page built (the current one).
	static GameObject B(int b, string part) { return Obj("MenuControl/page3/LPages").transform.GetChild(1).FindChild("L1/B" + b + "/" + part).gameObject; }

	static void Start() { TestHost.Start(); }
	static void Relaunch() { TestHost.Relaunch(); }

	// A save past the battle tutorial and the menu tutorial, changed by the key/value pairs given, launched and
	// taken from the start screen into the menu.
	static void Menu(params object[] save) {
		// The save is edited between Start and Relaunch so the relaunched game reads the changed
		// values.
		Start();
		// Set before the pairs are applied, so a pair can turn a tutorial back on, as the menu
		// tutorial test does with "isTutorial2", 1.
		PlayerPrefs.SetInt("isTutorial", 0);
		PlayerPrefs.SetInt("isTutorial2", 0);
		// Pairs are key then value: a string value is stored with SetString and any other value is
		// cast to int, so it must be a boxed int; an odd count throws on the missing value.
		for (int i = 0; i < save.Length; i += 2)
			if (save[i + 1] is string) PlayerPrefs.SetString((string)save[i], (string)save[i + 1]);
			else PlayerPrefs.SetInt((string)save[i], (int)save[i + 1]);
		Relaunch();
		// The same nine seconds the battle-tutorial test waits before pressing start, then one
		// second for the menu to come up.
		Wait(9);
		Send("StartMenu", "StartGame");
		Wait(1);
	}

	[Fact]
	public void LaunchLoadsTheMenuPlaysTheIntroOpensTheGiftPackAndHomeReturnsToTheStartScreen() {
		// A fresh save: launch writes its first-run values before the assertions, with one crystal
		// count of 5 and the battle tutorial on.
		Start();
		Wait(0.5f);
		Assert.False(Shown("IniScene"));
		Assert.True(Shown("StartMenu/startUI"));
		Assert.Equal(1, Pref("isExist"));
		Assert.Equal(5, Pref("crystal"));
		Assert.Equal(1, Pref("isTutorial"));
		// At 4.5 s the backdrop is still sliding between -10 and -160; by 10.5 s it rests at -170
		// with the logo fully opaque.
		Wait(4);
		Assert.InRange(Obj("StartMenu/startUI/startBack").transform.localPosition.y, -160f, -10f);
		Wait(6);
		Assert.Equal(-170f, Obj("StartMenu/startUI/startBack").transform.localPosition.y);
		Assert.Equal(1f, Part<UISprite>("StartMenu/startUI/logo").alpha);

		Menu();
		Assert.False(Shown("StartMenu/startUI"));
		Assert.True(Part<UICamera>("StartMenu/menuCamera").enabled);
		// With the tutorials off, the gift pack opens on its second hero and the static choice
		// matches.
		Assert.True(Shown("LiBao/qin2"));
		Assert.False(Shown("LiBao/qin3"));
		Assert.Equal(2, PublicData.curLibaoQin);

		// Home from the battle scene leads back to the start screen within three seconds, and the
		// back-home flag is cleared by then.
		Send("MenuControl", "StartGame");
		Wait(2);
		Send("GameControl", "Home");
		Wait(3);
		Assert.True(Shown("StartMenu/startUI"));
		Assert.False(StartMenu.isBackHome);
		Send("StartMenu", "StartGame");
		Wait(1);
		Assert.False(Shown("StartMenu/startUI"));
	}

	[Fact]
	public void MusicButtonsSwapAndTheSettingIsKept() {
		Menu();
		// With music on by default, the off button is the one shown.
		Assert.True(Shown("StartMenu/musicOffB"));
		Send("StartMenu", "MusicOff");
		Assert.True(Shown("StartMenu/musicOnB"));
		Assert.False(Shown("StartMenu/musicOffB"));
		Assert.Equal(0, Pref("music"));
		// Only the stored 0 can bring the on button back after a relaunch, so this proves the
		// setting was saved.
		Relaunch();
		Wait(0.1f);
		Assert.True(Shown("StartMenu/musicOnB"));
		Send("StartMenu", "MusicOn");
		Assert.True(Shown("StartMenu/musicOffB"));
		Assert.False(Shown("StartMenu/musicOnB"));
		Assert.Equal(1, Pref("music"));
	}

	[Fact]
	public void HeroPageShowsTheSaveSwitchesSkillsAndStoresTheName() {
		// 875 exp is Lv2, since level 2 starts at 470 and level 3 at 1280: the bar is (875 − 470)
		// / (1280 − 470) = 0.5. Damage 55 is hero 2's base 50 plus 5 from a level-1 damage crystal
		// (type 3); health 400 comes from BLevel 3.
		Menu("exp", 875, "BLevel", 3, "curQin", 2, "curCryTyp", 3, "curCryLevel", 1, "C3L1", 5, "Name", "Ann");
		Assert.Equal("Ann", Label("MenuControl/page1/nameL"));
		Assert.Equal("Lv2", Label("MenuControl/page1/lvL"));
		Assert.Equal(0.5f, Part<UISlider>("MenuControl/page1/expBar").value, 3);
		Assert.Equal("400", Label("MenuControl/page1/healthL"));
		Assert.Equal("55", Label("MenuControl/page1/damageL"));
		Send("MenuControl/p1Control", "Skill3");
		Assert.True(Shown("MenuControl/page1/skillInfo3"));
		Assert.True(Shown("MenuControl/page1/selectedS3"));
		Assert.False(Shown("MenuControl/page1/skillInfo1"));
		Assert.Equal("Lv1", Label("MenuControl/page1/skillInfo3/lvL"));
		// The typed name is set on the input directly; submitting copies it to the label and the
		// save and clears isNameInput.
		Part<UIInput>("MenuControl/page1/nameInput").value = "Bo";
		Send("MenuControl/p1Control", "NameSubmited");
		Assert.Equal("Bo", Label("MenuControl/page1/nameL"));
		Assert.Equal("Bo", PlayerPrefs.GetString("Name"));
		Assert.Equal(0, Pref("isNameInput"));
	}

	[Fact]
	public void UpgradesSpendGoldRaiseLevelAndPriceOrHintWhenShort() {
		// Upgrade 4 at BLevel 1 costs 100: 250 − 100 = 150. The next price, 200, is above 150, so
		// the second press only shows the hint.
		Menu("gold", 250);
		Send("MenuControl/p1Control", "Skill4");
		Send("MenuControl/page1/skillInfo4", "Upgrade");
		Assert.Equal(2, Pref("BLevel"));
		Assert.Equal(150, Pref("gold"));
		Assert.Equal("Lv2", Label("MenuControl/page1/skillInfo4/lvL"));
		Assert.Equal("200", Label("MenuControl/page1/skillInfo4/priceL"));
		Assert.Equal("300", Label("MenuControl/page1/healthL"));
		Assert.Equal("150", Label("GoldManager/gLabel"));
		Send("MenuControl/page1/skillInfo4", "Upgrade");
		Assert.Equal("Not Enough Gold！", Label("HintL"));
		Assert.Equal(150, Pref("gold"));
		Assert.Equal(2, Pref("BLevel"));

		// Skill 3 in the encyclopedia also costs 100 at level 1: 150 − 100 = 50, and its next
		// price of 200 is out of reach.
		Send("MenuControl", "OpenMenu5");
		Send("MenuControl/page5", "OpenSkillList");
		Send("MenuControl/page5/skillList/jn3", "Upgrade");
		Assert.Equal(2, Pref("JNLevel3"));
		Assert.Equal(50, Pref("gold"));
		Assert.Equal("Lv 2", Label("MenuControl/page5/skillList/jn3/lvL"));
		Assert.Equal("200", Label("MenuControl/page5/skillList/jn3/upInfo/priceL"));
		Assert.Equal("技能伤害和特效增强！", Label("HintL"));
		Send("MenuControl/page5/skillList/jn3", "Upgrade");
		Assert.Equal("Not Enough Gold！", Label("HintL"));
		Assert.Equal(2, Pref("JNLevel3"));
	}

	[Fact]
	public void CrystalsAreBoughtComposedEquippedAndPutBack() {
		// One C1L1 costs 200 and raises the count from 5 to 6. Composing turns three C1L1 into one
		// C1L2 (6 → 3, 0 → 1), so the single C1L2 cannot be composed.
		Menu("gold", 2600);
		Send("MenuControl", "OpenMenu2");
		Send("MenuControl/cryManager", "BuyC1L1");
		Assert.Equal("6", Label("MenuControl/page2/c1l1L"));
		Assert.Equal(2400, Pref("gold"));
		Send("MenuControl/cryManager", "ShowInfoC1L2");
		Assert.True(Shown("MenuControl/page2/Info12"));
		Assert.False(Shown("MenuControl/page2/Info11"));
		Send("MenuControl/cryManager", "ComposeC1L1");
		Assert.Equal("3", Label("MenuControl/page2/c1l1L"));
		Assert.Equal("1", Label("MenuControl/page2/c1l2L"));
		Send("MenuControl/cryManager", "ComposeC1L2");
		Assert.Equal("Not enough gems!", Label("HintL"));
		Assert.Equal(1, Pref("C1L2"));
		Assert.Equal(0, Pref("C1L3"));

		// Cleared so the next assertion proves the failed equip wrote the hint itself.
		Part<UILabel>("HintL").text = "";
		Send("MenuControl/cryManager", "EquipC1L3");
		Assert.Equal("Not enough gems!", Label("HintL"));
		Assert.Equal(0, PublicData.EquipCrystalTyp);
		Assert.Equal(0, Pref("curCryTyp"));
		// Equipping takes one crystal from stock (5 → 4), returns to the hero page and adds a
		// tenth of health: 200 → 220.
		Send("MenuControl/cryManager", "EquipC2L1");
		Assert.True(Shown("MenuControl/page1"));
		Assert.False(Shown("MenuControl/page2"));
		Assert.Equal("220", Label("MenuControl/page1/healthL"));
		Assert.Equal("baoshi_2_1", Part<UISprite>("MenuControl/page1/equipCrystal").spriteName);
		Assert.Equal(4, Pref("C2L1"));
		Assert.Equal(2, Pref("curCryTyp"));
		// A second crystal is refused while one is equipped, and its stock is untouched.
		Send("MenuControl/cryManager", "EquipC3L1");
		Assert.Equal("Gem Already Equipped", Label("HintL"));
		Assert.Equal(5, Pref("C3L1"));
		Assert.Equal(2, Pref("curCryTyp"));
		// PutBack returns the crystal to stock and restores health to 200.
		Send("MenuControl/cryManager", "PutBack");
		Assert.Equal("200", Label("MenuControl/page1/healthL"));
		Assert.False(Shown("MenuControl/page1/equipCrystal"));
		Assert.Equal(5, Pref("C2L1"));
		Assert.Equal(0, Pref("curCryTyp"));

		Send("MenuControl", "OpenMenu2");
		// The C2 pack costs 2000 (2400 → 400) and adds 10 C2L1 (5 → 15), with a popup showing the
		// amount and the crystal's icon.
		Send("MenuControl/page2/buyC2", "Buy");
		Assert.Equal(400, Pref("gold"));
		Assert.Equal(15, Pref("C2L1"));
		Assert.Equal("15", Label("MenuControl/page2/c2l1L"));
		Assert.Equal("+10", Label("cryHint/numL"));
		Assert.Equal("baoshi_2_1", Part<UISprite>("cryHint/iconS").spriteName);
	}

	[Fact]
	public void HeroesUnlockByLevelAreBoughtWithCrystalsAndEquipped() {
		// Level 10: hero 2 can be bought but hero 3 stays locked, its label reading 20.
		Menu("exp", PublicData.LvExp(10));
		Send("MenuControl", "OpenMenu4");
		Send("MenuControl/page4", "ShowQinInfo3");
		Assert.True(Shown("MenuControl/page4/qinInfo3/LockInfo"));
		Assert.Equal("20", Label("MenuControl/page4/qinInfo3/unlockL"));
		Send("MenuControl/page4", "ShowQinInfo2");
		Assert.True(Shown("MenuControl/page4/qinInfo2/BuyInfo"));
		Assert.False(Shown("MenuControl/page4/qinInfo2/LockInfo"));
		Send("MenuControl/page4/qinInfo2", "Buy");
		// The starting 5 crystals are short; a Qin2 value of -1 means not owned.
		Assert.Equal("Not Enough Crystal！", Label("HintL"));
		Assert.Equal(-1, Pref("Qin2"));
		// Written straight to the save; the buy reads it and costs 20 (25 → 5).
		PlayerPrefs.SetInt("crystal", 25);
		Send("MenuControl/page4/qinInfo2", "Buy");
		Assert.Equal(1, Pref("Qin2"));
		Assert.Equal(5, Pref("crystal"));
		Assert.Equal("5", Label("GoldManager/cLabel"));
		Assert.True(Shown("MenuControl/page4/qinInfo2/BuyedInfo"));
		Send("MenuControl/page4", "EquipQin2");
		Assert.Equal(2, Pref("curQin"));
		Send("MenuControl", "OpenMenu1");
		Assert.Equal("50", Label("MenuControl/page1/damageL"));
	}

	[Fact]
	public void LevelSelectShowsClearedCurrentAndLockedLevelsScrollsAndSelects() {
		// Levels 1 and 2 are cleared with ratings 3 (UI_S) and 1 (UI_B); level 4 is current and
		// carries the bonus crystal; level 5 is locked.
		Menu("curLevel", 4, "levelRate1", 3, "levelRate2", 1, "curSNum", 7);
		Send("MenuControl", "OpenMenu3");
		Assert.Equal("已收获7个", Label("MenuControl/page3/sNumL"));
		Assert.True(B(1, "rateIcon").activeSelf);
		Assert.Equal("UI_S", B(1, "rateS").GetComponent<UISprite>().spriteName);
		Assert.Equal("UI_B", B(2, "rateS").GetComponent<UISprite>().spriteName);
		Assert.True(B(4, "bonus").activeSelf);
		Assert.Equal("baoshi_2_1", B(4, "bonusS").GetComponent<UISprite>().spriteName);
		Assert.False(B(4, "lvLock").activeSelf);
		Assert.False(B(3, "bonus").activeSelf);
		Assert.True(B(5, "lvLock").activeSelf);
		// After 0.3 s the selection settles on the current level, with bonus crystal type 2.
		Wait(0.3f);
		Assert.Equal(4, PublicData.curLevel);
		Assert.Equal(2, PublicData.bonusCryTyp);
		Assert.Equal("4", Label("MenuControl/levelL"));
		Send(Lv + "B2", "Select");
		Assert.Equal(2, PublicData.curLevel);
		Assert.Equal("2", Label("MenuControl/levelL"));
		// A locked level cannot be selected, so level 2 stays chosen.
		Send(Lv + "B5", "Select");
		Assert.Equal(2, PublicData.curLevel);

		Assert.False(Shown("MenuControl/page3/upB"));
		// Scrolling down builds one more page (childCount − 1 counts the level pages, as child 0
		// is not one) and shows the up button.
		Send("MenuControl/page3", "MoveDown");
		Wait(0.5f);
		Assert.Equal(500f, Obj("MenuControl/page3/LPages").transform.localPosition.y);
		Assert.True(Shown("MenuControl/page3/upB"));
		Assert.Equal(3, Obj("MenuControl/page3/LPages").transform.childCount - 1);
		TestHost.Run("send " + Lv + "B3 Select");   // the host picks the page in view, whose levels are locked
		Assert.Equal(2, PublicData.curLevel);
		Send("MenuControl/page3", "MoveUp");
		Wait(0.5f);
		Assert.Equal(0f, Obj("MenuControl/page3/LPages").transform.localPosition.y);
		Assert.False(Shown("MenuControl/page3/upB"));
		Send("MenuControl/page3", "MoveDown");
		Wait(0.5f);
		// BackToIni returns to the current level's page and drops the page built by scrolling.
		Send("MenuControl/page3", "BackToIni");
		Wait(0.5f);
		Assert.Equal(0f, Obj("MenuControl/page3/LPages").transform.localPosition.y);
		Assert.Equal(2, Obj("MenuControl/page3/LPages").transform.childCount - 1);

		// level 20 is the last of the first page: back from the next page to it
		PlayerPrefs.SetInt("curLevel", 20);
		// The page reads curLevel from the save when it opens. Level 20 sits on the first page, so
		// going back lands at 0.
		Send("MenuControl", "OpenMenu3");
		Send("MenuControl/page3", "MoveDown");
		Wait(0.5f);
		Send("MenuControl/page3", "BackToIni");
		Wait(0.5f);
		Assert.Equal(0f, Obj("MenuControl/page3/LPages").transform.localPosition.y);

		// level 21, on the second page: up to the first, where the up button goes, and back, where it is again
		PlayerPrefs.SetInt("curLevel", 21);
		// Level 21 opens on the second page, where the up button shows; going back restores it
		// after moving up hid it.
		Send("MenuControl", "OpenMenu3");
		Send("MenuControl/page3", "MoveUp");
		Wait(0.5f);
		Assert.False(Shown("MenuControl/page3/upB"));
		Send("MenuControl/page3", "BackToIni");
		Wait(0.5f);
		Assert.True(Shown("MenuControl/page3/upB"));
	}

	[Fact]
	public void EncyclopediaSwitchesListsAndTabColours() {
		Menu();
		Send("MenuControl", "OpenMenu5");
		// The monster list is the one shown when the page opens.
		Assert.True(Shown("MenuControl/page5/monsterList"));
		Send("MenuControl/page5", "OpenMonsterList");
		Assert.True(Shown("MenuControl/page5/monsterList"));
		// The chosen tab's label takes a colour other than white; the other label and the chosen
		// backing are white.
		Send("MenuControl/page5", "OpenSkillList");
		Assert.True(Shown("MenuControl/page5/skillList"));
		Assert.False(Shown("MenuControl/page5/monsterList"));
		Assert.NotEqual(Color.white, Part<UILabel>("MenuControl/page5/skillL").color);
		Assert.Equal(Color.white, Part<UILabel>("MenuControl/page5/monsterL").color);
		Assert.Equal(Color.white, Part<UISprite>("MenuControl/page5/skillBack").color);
		// ShowMonster and ShowSkill switch the lists the same way the Open calls do.
		Send("MenuControl/page5", "ShowMonster");
		Assert.True(Shown("MenuControl/page5/monsterList"));
		Assert.False(Shown("MenuControl/page5/skillList"));
		Assert.Equal(Color.white, Part<UILabel>("MenuControl/page5/skillL").color);
		Assert.Equal(Color.white, Part<UISprite>("MenuControl/page5/monsterBack").color);
		Send("MenuControl/page5", "ShowSkill");
		Assert.True(Shown("MenuControl/page5/skillList"));
	}

	[Fact]
	public void AchievementsRiseWithKillsAwardCrystalsAndFinishAfterTheThird() {
		// 600 kills pass the first target of 500 (level 1, reward 2). For type 2, 9000 kills reach
		// level 3 from the stored 2, reward 10.
		Menu("guai1", 600, "guai2", 9000, "achvL_g2", 2, "achvGetL_g2", 2);
		Send("MenuControl", "OpenMenu5");
		const string A = "MenuControl/page5/monsterList/achv";
		Assert.Equal(1, Pref("achvL_g1"));
		Assert.Equal("2", Label(A + "1/awardCountL2"));
		Assert.Equal(1f, Part<UISprite>("dot5").alpha);
		// 5 + 2 = 7 crystals; the list then shows progress to the next target and the dot is
		// hidden.
		Send(A + "1", "Award");
		Assert.Equal(7, Pref("crystal"));
		Assert.Equal(1, Pref("achvGetL_g1"));
		Assert.Equal("+2", Label("goldHint/numL"));
		Assert.Equal("7", Label("GoldManager/cLabel"));
		Assert.True(Shown(A + "1/progressInfo"));
		Assert.Equal(0f, Part<UISprite>("dot5").alpha);

		Assert.Equal(3, Pref("achvL_g2"));
		Assert.Equal("10", Label(A + "2/awardCountL2"));
		// 7 + 10 = 17; after the third level the achievement shows as finished with its kill
		// count.
		Send(A + "2", "Award");
		Assert.Equal(17, Pref("crystal"));
		Assert.True(Shown(A + "2/finishInfo"));
		Assert.Equal("9000", Label(A + "2/curL2"));

		Assert.True(Shown(A + "3/progressInfo"));
		Assert.Equal("0", Label(A + "3/curL1"));
		Assert.Equal("400", Label(A + "3/totalL"));
	}

	[Fact]
	public void WalletAddsOfferPointsAndFollowsTheAndroidSide() {
		// Gold shown is own plus offer-wall gold, 100 + 50 = 150; crystals are own plus unspent
		// offer points, 5 + 10 − 4 = 11.
		Menu("gold", 100, "extra_gold", 50, "dmtotal", 10, "dmconsumed", 4);
		Assert.Equal("150", Label("GoldManager/gLabel"));
		Assert.Equal("11", Label("GoldManager/cLabel"));
		// The Android side sends amounts as strings. After the updates: 100 + 70 = 170 gold and 5
		// + 20 − 6 = 19 crystals.
		Send("GoldManager", "DMTotalPoint", "20");
		Assert.Equal(20, Pref("dmtotal"));
		Send("GoldManager", "UpdateWapsPoints", "70");
		Assert.Equal(70, Pref("extra_gold"));
		Send("GoldManager", "DMConsumedPoint", "6");
		Assert.Equal(6, Pref("dmconsumed"));
		Assert.Equal("19", Label("GoldManager/cLabel"));
		Assert.Equal("170", Label("GoldManager/gLabel"));
	}

	[Fact]
	public void StoreGrantsOnlyPaidAnswers() {
		Menu();
		string[] labels = { "gPriceL1", "gPriceL2", "gPriceL3", "cPriceL1", "cPriceL2", "cPriceL3", "gcPriceL" };
		string[] skus = { "g1", "g2", "g3", "c1", "c2", "c3", "gc" };
		foreach (string l in labels) Assert.Equal("Connecting", Label("Store/" + l));
		// Before any inventory answer, consuming directly grants nothing.
		GoogleIAB.consumeProduct("elementalstring.g1");
		Assert.Equal(0, Pref("gold"));

		// Seven products priced $1 to $7 fill the seven price labels in order.
		GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase>(),
			skus.Select((s, i) => new GoogleSkuInfo { productId = "elementalstring." + s, price = "$" + (i + 1) }).ToList());
		for (int i = 0; i < 7; i++) Assert.Equal("$" + (i + 1), Label("Store/" + labels[i]));
		foreach (string s in skus) GoogleIABManager.consumePurchaseSucceededEvent(new GooglePurchase { productId = "elementalstring." + s });
		Wait(0.1f);
		Assert.Equal(5000 + 40000 + 1000000 + 5000000, Pref("gold"));
		// Counted right after the grants; two seconds later 2000 more crystals arrive (585 → 2585)
		// and the popup shows +2000.
		Assert.Equal(5 + 20 + 160 + 400, Pref("crystal"));
		Assert.Equal("+5000000", Label("goldHint/numL"));
		Wait(2);
		Assert.Equal(2585, Pref("crystal"));
		Assert.Equal("+2000", Label("goldHint/numL"));
		Assert.Equal("2585", Label("GoldManager/cLabel"));

		GoogleIABManager.purchaseFailedEvent("declined");
		Assert.Equal("declined", Label("HintL"));
	}

	[Fact]
	public void StartGameLeavesForTheTutorialBattleThenForTheBattle() {
		// A fresh save has the battle tutorial on, so start closes the door and loads
		// TutorialLevel.
		Start();
		Wait(9);
		Send("StartMenu", "StartGame");
		Assert.False(Part<UICamera>("StartMenu/menuCamera").enabled);
		Assert.True(Shown("door1_close(Clone)"));
		Wait(1.6f);
		Assert.Equal("TutorialLevel", PublicData.loadSceneName);
		Assert.False(Shown("StartMenu"));

		// With the tutorials off, the menu's start loads Game.
		Menu();
		Send("MenuControl", "StartGame");
		Assert.True(Shown("door1_close(Clone)"));
		Wait(1.6f);
		Assert.Equal("Game", PublicData.loadSceneName);
		Assert.False(Shown("StartMenu"));
		Assert.True(Shown("GameControl"));
	}

	[Fact]
	public void MenuTutorialsFollowThePlayersStepsAndEnd() {
		// Each step shows the next hint. Equipping before viewing the crystal's info leaves hint3,
		// so the crystal is put back and its info viewed first.
		Menu("isTutorial2", 1);
		Assert.True(Shown("MenuTutorial/hint0"));
		Send("MenuControl/p1Control", "Skill2");
		Assert.False(Shown("MenuTutorial/hint0"));
		Assert.True(Shown("MenuTutorial/hint1"));
		Send("MenuControl/page1/skillInfo2", "Upgrade");
		Assert.True(Shown("MenuTutorial/hint3"));
		Send("MenuControl", "OpenMenu2");
		Send("MenuControl/cryManager", "EquipC2L1");
		Assert.True(Shown("MenuTutorial/hint3"));
		Send("MenuControl/cryManager", "PutBack");
		Send("MenuControl/cryManager", "ShowInfoC2L1");
		Assert.True(Shown("MenuTutorial/hint4"));
		Send("MenuControl/cryManager", "EquipC2L1");
		Assert.True(Shown("MenuTutorial/hint6"));
		Send("MenuControl", "OpenMenu3");
		// While the tutorial runs, the level label stays empty until level 1 is chosen, which ends
		// the tutorial in both the save and the static flag.
		Wait(0.5f);
		Assert.Equal("", Part<UILabel>("MenuControl/levelL").text);
		Send(Lv + "B1", "Select");
		Assert.False(Shown("MenuTutorial/hint6"));
		Assert.Equal(0, Pref("isTutorial2"));
		Assert.False(PublicData.isTutorial2);

		// At level 6 the third tutorial hides the gift pack, and viewing hero 2 ends it.
		Menu("isTutorial3", 1, "curLevel", 6);
		Assert.True(Shown("MenuTutorial3/hint1"));
		Assert.False(Shown("LiBao"));
		Send("MenuControl", "OpenMenu4");
		Send("MenuControl/page4", "ShowQinInfo2");
		Assert.False(Shown("MenuTutorial3/hint1"));
		Assert.Equal(0, Pref("isTutorial3"));
		Assert.False(PublicData.isTutorial3);
	}

	[Fact]
	public void PlatformCallsReachTheActivityAndTheOfferWall() {
		Start();
		// Escape quits only on the start screen; in the menu it does not.
		Assert.Contains("[activity] _Quit", TestHost.Output(() => TestHost.Run("key escape")));
		Assert.Contains("[activity] _MoreGames", TestHost.Output(() => Send("StartMenu", "MoreGames")));
		Send("StartMenu", "About");
		Assert.True(Shown("StartMenu/aboutM"));
		Send("StartMenu", "CloseAbout");
		Assert.False(Shown("StartMenu/aboutM"));

		// The 100-gold skill 1 upgrade takes own 50, then 50 tap points (100 → 50). Hero 2's 20
		// crystals take own 5, then 15 DM points.
		Menu("gold", 50, "extra_gold", 100, "dmtotal", 30, "exp", PublicData.LvExp(10));
		Assert.DoesNotContain("_Quit", TestHost.Output(() => TestHost.Run("key escape")));
		Assert.Contains("[offer wall] SpendTapPoints 50", TestHost.Output(() => Send("MenuControl/page1/skillInfo1", "Upgrade")));
		Assert.Equal(0, Pref("gold"));
		Assert.Equal(50, Pref("extra_gold"));
		Send("MenuControl", "OpenMenu4");
		Send("MenuControl/page4", "ShowQinInfo2");
		Assert.Contains("[activity] SpendDMPoints 15", TestHost.Output(() => Send("MenuControl/page4/qinInfo2", "Buy")));
		Assert.Equal(15, Pref("dmconsumed"));
		Assert.Equal(0, Pref("crystal"));
		Assert.Contains("[activity] ShowStoreWarn", TestHost.Output(ShareAndroid.ShowStoreWarn));
	}
}
