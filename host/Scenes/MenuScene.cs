// The "Ini" scene (a loading sprite; IniScene loads "Menu" beside it) and the "Menu" scene: the start screen
// (StartMenu), MenuControl with its five pages, the wallet, hints, gift pack, store and the two menu tutorials.
using UnityEngine;

public static class MenuScene {
	public static void Register() {
		Engine.RegisterScene("Ini", () => Build.Add<IniScene>(Build.Obj("IniScene")));
		Engine.RegisterScene("Menu", Menu);

		// LevelPage -> LevelList L1-L4 -> LevelButton B1-B5, copied by Page3Control for each page of 20 levels.
		GameObject page = Build.Prefab("LevelPage");
		LevelPage lp = page.AddComponent<LevelPage>();
		for (int l = 1; l <= 4; l++) {
			GameObject list = Build.Obj("L" + l, page);
			LevelList ll = list.AddComponent<LevelList>();
			ll.curList = l;
			for (int b = 1; b <= 5; b++) Build.Set(ll, "B" + b, Build.Child<LevelButton>(list, "B" + b).gameObject);
			Build.Set(lp, "L" + l, list);
		}
	}

	// An object with a widget of type T and a TweenAlpha to the given alpha, as the hints fade their labels and icons.
	static GameObject Faded<T>(string name, GameObject parent = null, float to = 1f) where T : Component, new() {
		GameObject go = Build.Obj(name, parent);
		go.AddComponent<T>();
		go.AddComponent<TweenAlpha>().to = to;
		return go;
	}

	static GameObject Hint(GameObject parent, string name, string text) {
		GameObject go = Build.Obj(name, parent);
		go.AddComponent<UILabel>().text = text;
		return Build.Hidden(go);
	}

	// Moves the children a controller was filled with onto the page that shows them.
	static void Move(GameObject from, GameObject page) { foreach (Transform t in from.transform) t.parent = page.transform; }

	static void Menu() {
		GameObject start = Build.Obj("StartMenu");
		GameObject mc = Build.Obj("MenuControl");
		GameObject page1 = Build.Obj("page1", mc), page2 = Build.Obj("page2", mc), page3 = Build.Obj("page3", mc);
		GameObject page4 = Build.Obj("page4", mc), page5 = Build.Obj("page5", mc);
		// the hero and crystal controllers get messages while their pages are hidden, so they stay active
		GameObject p1 = Build.Obj("p1Control", mc), cry = Build.Obj("cryManager", mc);

		GameObject gm = Build.Obj("GoldManager");
		Build.Add<GoldManager>(gm);
		GameObject hint = Faded<UILabel>("HintL", null, 0);
		UILabel hintL = hint.GetComponent<UILabel>();
		TweenAlpha hintLtw = hint.GetComponent<TweenAlpha>();
		GameObject goldHint = Build.Obj("goldHint");
		Build.Add<GoldHint>(goldHint, "numL", Faded<UILabel>("numL", goldHint, 0), "iconS", Faded<UISprite>("iconS", goldHint, 0));
		GameObject cryHint = Build.Obj("cryHint");
		Build.Add<CryHint>(cryHint, "numL", Faded<UILabel>("numL", cryHint, 0), "iconS", Faded<UISprite>("iconS", cryHint, 0));
		Build.Obj("dot5").AddComponent<UISprite>().alpha = 0;   // Achv lights it when a reward waits

		GameObject tut = Build.Obj("MenuTutorial");
		Build.Add<MenuTutorial>(tut, "hint0", Hint(tut, "hint0", "Tap the second skill"), "hint1", Hint(tut, "hint1", "Upgrade it"),
			"hint3", Hint(tut, "hint3", "Open the gems and tap the second gem"), "hint4", Hint(tut, "hint4", "Equip it"),
			"hint6", Hint(tut, "hint6", "Open the levels and pick one"));
		GameObject tut3 = Build.Obj("MenuTutorial3");
		Build.Add<MenuTutorial3>(tut3, "hint1", Hint(tut3, "hint1", "Open the heroes and tap the second hero"));

		// page 1: the hero, with the four skills and the equipped crystal
		GameObject[] skills = new GameObject[5];
		for (int s = 1; s <= 4; s++)
			skills[s] = Build.Add<SkillInfo>(Build.Obj("skillInfo" + s, page1), "typ", s, "basePrice", 100, "levelPrice", 100,
				"p1Control", p1, "goldManager", gm).gameObject;
		Build.Add<Page1Control>(p1, "skillInfo1", skills[1], "skillInfo2", skills[2], "skillInfo3", skills[3], "skillInfo4", skills[4]);
		Move(p1, page1);
		GameObject equip = Build.Hidden(Build.Obj("equipCrystal", page1));
		equip.AddComponent<UISprite>();

		// page 2: crystals; three packs of ten bought with gold
		Build.Add<CrystalManager>(cry, "p1Control", p1, "fx_hc", Resources.Load("fx_hc"), "equipCrystal", equip,
			"putBackB", Build.Hidden(Build.Obj("putBackB", page1)), "crystalBack", Build.Hidden(Build.Obj("crystalBack", page1)),
			"addB", Build.Obj("addB", page1), "hintL", hintL, "hintLtw", hintLtw, "menuTutorial", tut, "menuCtrl", mc,
			"L1ToL2Num", 3, "L2ToL3Num", 3, "L3ToL4Num", 3);
		Move(cry, page2);
		for (int t = 1; t <= 3; t++)
			Build.Add<BuyCrystal>(Build.Obj("buyC" + t, page2), "typ", t, "cryManager", cry, "hintL", hintL, "hintLtw", hintLtw, "goldManager", gm);

		// page 3: level select
		GameObject lpages = Build.Obj("LPages", page3);
		Build.Obj("Selected", lpages);
		Build.Add<Page3Control>(page3, "levelButtons", Resources.Load("LevelPage"), "LPages", lpages);

		// page 4: heroes 2-7 unlock at these hero levels and cost crystals
		int[] unlock = { 0, 0, 10, 20, 35, 55, 85, 120 };
		QinManager qm = page4.AddComponent<QinManager>();
		Build.Set(qm, "p1Control", p1);
		Build.Set(qm, "startManager", start);
		for (int q = 2; q <= 7; q++) {
			QinItem item = Build.Add<QinItem>(Build.Obj("qinInfo" + q, page4), "typ", q, "unlockLevel", unlock[q], "price", 10 * q);
			Build.Hidden(Build.Get<GameObject>(item, "showFx"));   // Ini shows it on the next hero to unlock
			Build.Set(qm, "qinInfo" + q, item.gameObject);
		}
		Build.Fill(qm);

		// page 5: the encyclopedia; skills (upgrades 1-13, the price inside the upgrade part that goes at the top
		// level) and monsters (achievements 1-8), monsters shown first, the tabs as ShowMonster leaves them
		GameObject skillList = Build.Hidden(Build.Obj("skillList", page5)), monsterList = Build.Obj("monsterList", page5);
		for (int j = 1; j <= 13; j++) {
			GameObject jn = Build.Obj("jn" + j, skillList), upInfo = Build.Obj("upInfo", jn);
			Build.Add<JNUpgrade>(jn, "id", j, "stepPrice", 100, "upInfo", upInfo, "priceL", Build.Child<UILabel>(upInfo, "priceL"));
		}
		for (int a = 1; a <= 8; a++) Build.Add<Achv>(Build.Obj("achv" + a, monsterList), "typ", a);
		Build.Add<Page5Control>(page5, "skillList", skillList, "monsterList", monsterList);
		page5.SendMessage("ShowMonster");

		UICamera uiCa = Build.Child<UICamera>(start, "menuCamera");
		uiCa.enabled = false;
		Build.Add<MenuControl>(mc, "page1", page1, "page2", page2, "page3", page3, "page4", page4, "page5", page5, "p1Control", p1,
			"uiCa", uiCa, "door1_close", Resources.Load("door1_close"));

		// the start screen: the logo and buttons fade in over the background, which has slid up; it fades out
		GameObject startUI = Faded<UIPanel>("startUI", start, 0);
		GameObject logo = Faded<UISprite>("logo", startUI), otherB = Faded<UISprite>("otherB", startUI);
		GameObject startB = Faded<UISprite>("startB", startUI);
		startB.AddComponent<TweenScale>();
		foreach (GameObject g in new[] { logo, otherB, startB }) g.GetComponent<UISprite>().alpha = g.GetComponent<TweenAlpha>().from = 0;
		GameObject startBack = Build.Obj("startBack", startUI);
		TweenPosition slid = startBack.AddComponent<TweenPosition>();
		slid.from = slid.to = new Vector3(0, -170, 0);
		startBack.AddComponent<TweenScale>();
		GameObject libao = Build.Obj("LiBao");
		Build.Add<LiBao>(libao);
		Build.Hidden(libao);
		StartMenu sm = Build.Add<StartMenu>(start, "p1Control", p1, "menuControl", mc, "cryManager", cry, "menuTutorial", tut,
			"menuTutorial3", tut3, "startUI", startUI, "logo", logo, "otherB", otherB, "startB", startB, "startBack", startBack,
			"libao", libao, "aboutM", Build.Hidden(Build.Obj("aboutM", start)), "libaoB", Build.Hidden(Build.Obj("libaoB", start)),
			"menuCamera", uiCa);
		Build.Get<Camera>(sm, "fxCamera").enabled = false;

		// the store: prices come from the billing plugin; bought gold and crystals show on goldHint
		Build.Add<GoogleIABEventListener>(Build.Obj("Store"), "hintL", hintL, "hintLtw", hintLtw, "goldManager", gm, "gHint", goldHint);
	}
}
