// The battle scenes "Game" and "TutorialLevel" (a battle with TutorialManager), and every prefab the battle scripts
// load or hold: the heroes with their ball emitters, the balls, bullets, spells, summons, monsters and their bullets,
// drops, hurt labels, the finale and the monsters' support skill. Prefabs of scripts not in src and pure art are left
// to Resources.Load's blank placeholders.
//
// Depth along the touch and loot rays (they start at z=-10 and run along +z): balls at z=-0.5 (front -0.7), then the
// ground (layer 14, front z=0), then GoldRec's trigger (layer 15, z 0.3 to 3), which the drops fly to at z=0.5.
using System;
using UnityEngine;

public static class BattleScene {
	public static void Register() {
		Engine.RegisterScene("Game", () => Battle(false));
		Engine.RegisterScene("TutorialLevel", () => Battle(true));
		Heroes();
		Spells();
		Monsters();
		Drops();
	}

	// ---- helpers ----

	static void Set(Component c, params object[] fields) {
		for (int i = 0; i < fields.Length; i += 2) Build.Set(c, (string)fields[i], fields[i + 1]);
	}

	// An object carrying the given components, each filled.
	static GameObject Obj(string name, GameObject parent, params Type[] comps) {
		GameObject go = Build.Obj(name, parent);
		foreach (Type t in comps) Build.Fill(go.AddComponent(t));
		return go;
	}

	static GameObject At(GameObject go, float x, float y, float z = 0) { go.transform.localPosition = new Vector3(x, y, z); return go; }

	static Collider2D Box2D(GameObject go, float w, float h, bool on = true) {
		Collider2D c = go.AddComponent<Collider2D>();
		c.size = new Vector2(w, h);
		c.isTrigger = true;
		c.enabled = on;
		return c;
	}

	static Collider Box3D(GameObject go, float x, float y, float z, bool trigger = false) {
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	static GameObject Prefab(string path) { return (GameObject)Resources.Load(path); }

	// ---- the scenes ----

	static void Battle(bool tutorial) {
		// Camera.allCameras: [0] maps touches, [2] casts the loot ray
		Build.Obj("Main Camera").AddComponent<Camera>();
		GameObject uiCam = Build.Obj("UICamera");
		uiCam.AddComponent<Camera>();
		UICamera uiCa = uiCam.AddComponent<UICamera>();
		Build.Obj("FxCamera").AddComponent<Camera>();

		// what the hero, the balls and the ultimate find by name
		Build.Obj("curBloodL").AddComponent<UILabel>();
		Build.Obj("totalBloodL").AddComponent<UILabel>();
		Build.Obj("QinBloodBar").AddComponent<UISprite>();
		Build.Obj("hurtBack").AddComponent<UISprite>();
		GameObject store = Build.Obj("StoreControl");
		store.AddComponent<DaZhaoControl>();
		Build.Obj("balls1").AddComponent<AudioSource>();
		Build.Obj("balls2").AddComponent<AudioSource>();

		GameObject gc = Build.Obj("GameControl");
		GameControl ctl = gc.AddComponent<GameControl>();
		ctl.gameTime = 90;
		GameObject victoryM = Build.Hidden(Build.Obj("victoryM", gc)), failM = Build.Hidden(Build.Obj("failM", gc));
		GameObject crystalM = Build.Hidden(Build.Obj("crystalM", gc));
		GameObject expInfo = Build.Hidden(Build.Obj("expInfo", gc)), goldInfo = Build.Hidden(Build.Obj("goldInfo", gc));
		// the trophies shown stand side by side on the slots t1-t9 in pos, which centres them
		GameObject tm = Build.Obj("trophyManager", victoryM), pos = Build.Obj("pos", tm);
		TrophyManager trophies = tm.AddComponent<TrophyManager>();
		foreach (string c in new[] { "c1l1", "c1l2", "c1l3", "c2l1", "c2l2", "c2l3", "c3l1", "c3l2", "c3l3" })
			Build.Set(trophies, c, Build.Hidden(Obj(c, pos, typeof(TrophyItem))));
		for (int i = 1; i <= 9; i++) Build.Set(trophies, "t" + i, At(Build.Obj("t" + i, pos), 250 * (i - 1), 0).transform);
		Build.Set(trophies, "pos", pos.transform);
		Build.Fill(trophies);
		GameObject dazhaoB = At(Build.Obj("dazhaoB", gc), 0, 0, -100);   // behind the rays' start
		Box3D(dazhaoB, 1, 1, 1);
		Set(ctl, "victoryM", victoryM, "failM", failM, "expInfo", expInfo, "goldInfo", goldInfo,
			"pauseM", Build.Hidden(Build.Obj("pauseM", gc)), "rebornM", Build.Hidden(Build.Obj("rebornM", gc)),
			"crystalM", crystalM, "crystalS", Obj("crystalS", crystalM, typeof(UISprite)).GetComponent<UISprite>(),
			"cryfuncL", Obj("cryfuncL", crystalM, typeof(UILabel)).GetComponent<UILabel>(), "dzFx", Build.Hidden(Build.Obj("dzFx", gc)),
			"unlockHint", Build.Hidden(Obj("unlockHint", gc, typeof(UnlockHint))), "libao", Build.Hidden(Obj("libao", gc, typeof(LiBao))),
			"bossHintL", Obj("bossHintL", gc, typeof(UILabel), typeof(TweenScale)),
			"levelHintL", At(Obj("levelHintL", gc, typeof(UILabel)), -480, 160),
			"rateS", Rate("rateS", victoryM),
			"rateA", Rate("rateA", victoryM),
			"rateB", Rate("rateB", victoryM),
			"cryInfo1", Obj("cryInfo1", victoryM, typeof(AudioSource), typeof(CryBonus)),
			"cryInfo2", Obj("cryInfo2", gc, typeof(AudioSource), typeof(CryBonus)),
			"trophyManager", tm, "dazhaoB", dazhaoB, "uiCa", uiCa, "storeCtrl", store, "door1_close", Prefab("door1_close"),
			"tgoldL", Obj("tgoldL", goldInfo, typeof(UILabel)).GetComponent<UILabel>(),
			"tcryL", Obj("tcryL", goldInfo, typeof(UILabel)).GetComponent<UILabel>(),
			"expLvL", Obj("expLvL", expInfo, typeof(UILabel)).GetComponent<UILabel>(),
			"expBar", Obj("expBar", expInfo, typeof(UISlider)).GetComponent<UISlider>(),
			"contiueB", SlideIn("contiueB", victoryM), "retryB", SlideIn("retryB", failM));
		Build.Fill(ctl);

		// the field: the ground the loot ray meets, the gold receiver, a border that stops shots that missed
		GameObject ground = At(Build.Obj("ground"), 0, 0, 0.5f);
		ground.layer = 14;
		Box3D(ground, 40, 40, 1);
		GameObject rec = At(Build.Obj("GoldRec"), 0, 0, 1.65f);
		rec.layer = 15;
		Build.Add<GoldRec>(rec);
		Box3D(rec, 6, 100, 2.7f, true);
		GameObject border = At(Build.Obj("border"), 0, 6.8f);
		border.layer = 16;
		Box2D(border, 20, 1);

		// the monster factories at the top of the field
		GameObject gen = Factory("GuaiGenarator");
		Build.Add<GuaiGenarator>(gen, "guai1", Prefab("guai1"), "guai2", Prefab("Guai2"), "guai3", Prefab("Guai3"));
		GameObject group = Factory("GuaiGroupGenarator");
		GuaiGroupGenarator gg = group.AddComponent<GuaiGroupGenarator>();
		for (int m = 1; m <= 9; m++)
			for (int t = 1; t <= 3; t++) Build.Set(gg, "M" + m + "T" + t, Prefab("M" + m + "T" + t));
		Build.Add<BossGenarator>(Factory("BossGenarator"), "g4", Prefab("Guai4"), "g5", Prefab("Guai5"), "g6", Prefab("Guai6"),
			"b1", Prefab("Boss1"), "b2", Prefab("Boss2"));

		if (tutorial) {
			GameObject tut = Build.Obj("TutorialManager");
			GameObject hintL = Obj("hintL", tut, typeof(UILabel), typeof(TweenScale));
			TutorialManager t = Build.Add<TutorialManager>(tut, "hintL", hintL.GetComponent<UILabel>(), "hintLTw", hintL.GetComponent<TweenScale>(),
				"handT1", At(Build.Obj("handT1", tut), 0, -200).transform);
			foreach (string h in new[] { "hintBack", "hand1", "hand2", "endHand" }) Build.Hidden(Build.Get<GameObject>(t, h));
		}
	}

	// A button that slides up into view when its tween plays.
	static TweenPosition SlideIn(string name, GameObject parent) {
		TweenPosition tw = At(Obj(name, parent, typeof(TweenPosition)), 0, -400).GetComponent<TweenPosition>();
		tw.from = new Vector3(0, -400, 0);
		tw.to = new Vector3(0, -250, 0);
		return tw;
	}

	// A rate stamp: slides in with its TweenPosition, as the buttons do, and grows with its TweenScale.
	static GameObject Rate(string name, GameObject parent) {
		GameObject go = SlideIn(name, parent).gameObject;
		go.AddComponent<TweenScale>();
		return go;
	}

	static GameObject Factory(string name) {
		GameObject go = At(Build.Obj(name), 0, 5.6f);
		go.tag = "monsterFactory";
		return go;
	}

	// ---- heroes and balls ----

	// QinN at (0,-2.7): a wide collider the monsters stop at, and three rows of balls (y -1.9, -2.5, -3.1) drifting
	// in from alternate sides, so a ball dragged up can meet one or two more on its way.
	static void Heroes() {
		Ball("Ball_ice", 0);
		Ball("Ball_fire", 1);
		Ball("Ball_lightning", 2);
		for (int n = 1; n <= 7; n++) {
			GameObject q = Build.Prefab("Qin" + n);
			q.tag = "qin";
			q.layer = 11;
			Box2D(q, 10, 1);
			q.AddComponent<Qin>();
			for (int r = 0; r < 3; r++)
				Build.Add<BallEmitter>(At(Build.Obj("emitter" + (r + 1), q), r == 1 ? 5 : -5, 0.8f - 0.6f * r, -0.5f),
					"qintyp", n, "baseSpeed", 1.5f, "baseEmitCD", 1.2f,
					"Ball_ice", Prefab("Ball_ice"), "Ball_fire", Prefab("Ball_fire"), "Ball_lightning", Prefab("Ball_lightning"));
		}
	}

	// BallTouch root (tag "elemental", layer 9, the box the touch ray meets); Ball_m (BallM, layer 2, the box
	// that meets other balls); its art "qiu".
	static void Ball(string path, int typ) {
		GameObject b = Build.Prefab(path);
		b.tag = "elemental";
		b.layer = 9;
		Box3D(b, 0.3f, 0.3f, 0.4f);
		b.AddComponent<BallTouch>();
		GameObject m = Build.Obj("Ball_m", b);
		m.layer = 2;
		Box2D(m, 0.5f, 0.5f);
		m.AddComponent<BallM>().ballTyp = typ;
		Build.Obj("qiu", m).AddComponent<SpriteRenderer>();
	}

	// ---- shots and spells ----

	static GameObject Shot<T>(string path, float w, float h, params object[] fields) where T : Component {
		GameObject go = Build.Prefab(path);
		go.AddComponent<SpriteRenderer>();
		Box2D(go, w, h);
		Build.Add<T>(go, fields);
		return go;
	}

	static void Spells() {
		Shot<Bullet>("jinengQ", 0.5f, 0.5f, "typ", 0, "baseSpeed", 12f);
		Shot<Bullet>("jinengE", 0.5f, 0.5f, "typ", 1, "baseSpeed", 12f);
		Shot<Bullet>("jinengW", 0.5f, 0.5f, "typ", 2, "baseSpeed", 12f);
		// two of a kind: a shot, then the blast where it hits
		Shot<Jineng3a>("Fx_QQ1", 0.6f, 0.6f, "baseSpeed", 12f, "damage", 60);
		Shot<Jineng3b>("Fx_QQ2", 2, 2);
		Shot<Jineng4a>("Fx_EE1", 0.6f, 0.6f, "baseSpeed", 12f, "damage", 60);
		Shot<Jineng4b>("Fx_EE2", 2, 2);
		Shot<Jineng5a>("Fx_WW1", 0.6f, 0.6f, "baseSpeed", 12f, "damage", 60);
		Shot<Jineng5b>("Fx_WW2", 2, 2);
		Shot<Jineng7a>("Fx_QW1", 0.6f, 0.6f, "baseSpeed", 12f, "damage", 60);
		Shot<Jineng7b>("Fx_QW2", 2, 2);
		Shot<Jineng6>("Fx_QE", 1, 1, "baseSpeed", 10f);
		Shot<Jineng8>("Fx_WE", 2, 2);
		// three of a kind and the mixed ones
		Shot<Jineng9>("Fx_QQQ", 10, 0.8f, "speed", 4f);
		Shot<Jineng10>("Fx_EEE", 6, 6);
		Shot<Jineng11>("Fx_WWW", 1.2f, 1.2f, "baseSpeed", 6f);
		Build.Add<Jineng13a>(Build.Prefab("Fx_QQW1"));   // it only rains Fx_QQW2
		Shot<Jineng13b>("Fx_QQW2", 0.6f, 0.6f, "baseSpeed", 12f);
		Shot<Jineng15>("Fx_EEW", 1.5f, 1.5f, "baseSpeed", 8f);
		Shot<Jineng16>("Fx_QWW", 1.5f, 3);
		Shot<Jineng17>("Fx_WWE1", 1.5f, 1.5f, "typ", 1).GetComponent<Collider2D>().enabled = false;
		Shot<Jineng17>("Fx_WWE2", 1.5f, 1.5f, "typ", 2).GetComponent<Collider2D>().enabled = false;
		Shot<Jineng17>("Fx_WWE3", 1.5f, 1.5f, "typ", 0).GetComponent<Collider2D>().enabled = false;
		Shot<Jineng18>("Fx_QWE", 2, 1, "baseSpeed", 12f);
		Shot<DaZhaoHurt>("Fx_DaZhao", 10, 1);
		// the summons: a field that knocks back, then an ally on layer 11 the monsters stop at and attack
		Shot<ZhaohuanIce>("Fx_zhIce", 1.5f, 1.5f);
		Shot<ZhaohuanFire>("Fx_zhFire", 1.5f, 1.5f);
		Summon<IceGuai>("zhaohuan_ice");
		Summon<FireGuai>("zhaohuan_fire");
		Shot<IceA>("Fx_IceA", 1, 1);
		Shot<FireA>("Fx_FireA", 1, 1);
	}

	static void Summon<T>(string path) where T : Component {
		GameObject go = Build.Prefab(path);
		go.layer = 11;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Animator>();
		Box2D(go, 1, 1);
		Build.Add<T>(go, "BloodBar", Bar(go), "attackInterval", 1f);
	}

	// ---- monsters ----

	static GameObject Bar(GameObject owner) {
		GameObject bar = At(Build.Obj("BloodBar", owner), 0, 0.7f);
		GuaiBloodBar gb = Build.Add<GuaiBloodBar>(bar, "iniScale", 1f);
		Build.Get<GameObject>(gb, "bloodBar").AddComponent<SpriteRenderer>();
		return bar;
	}

	// Tag "monster", layer 8, a half-unit box (it grows with the monster as it walks down), the blood bar, groundT
	// at its feet, effect children (hidden, with SpriteRenderers) and, for those that shoot from afar, an
	// attackTrigger reaching 3 units below.
	static void Monster<T>(string path, bool ranged, params object[] fields) where T : Component {
		GameObject m = Build.Prefab(path);
		m.tag = "monster";
		m.layer = 8;
		m.AddComponent<SpriteRenderer>();
		m.AddComponent<Animator>();
		Box2D(m, 0.5f, 0.5f);
		object[] all = new object[fields.Length + 4];
		fields.CopyTo(all, 0);
		all[fields.Length] = "BloodBar";
		all[fields.Length + 1] = Bar(m);
		all[fields.Length + 2] = "groundT";
		all[fields.Length + 3] = At(Build.Obj("groundT", m), 0, -0.5f).transform;
		Build.Add<T>(m, all);
		foreach (Transform t in m.transform)
			if (t.name.Contains("Fx")) Build.Hidden(t.gameObject).AddComponent<SpriteRenderer>();
		if (ranged) {
			GameObject at = At(Build.Obj("attackTrigger", m), 0, -2);
			Box2D(at, 1, 3);
			at.AddComponent<AttackTrigger>();
		}
	}

	static void MonsterShot(string path, int typ, int damage) {
		Shot<GuaiBullet>(path, 0.5f, 0.5f, "typ", typ, "baseSpeed", 4f, "baseDamage", damage, "levelDamage", damage / 5);
	}

	// Guai4 and Boss1 walk slowly enough to reach the hero only after their first skill, whose end sets them walking.
	static void Monsters() {
		Monster<Guai2>("Guai2", false, "baseExp", 10, "levelExp", 2, "baseSpeed", 0.5f, "baseHealth", 60, "levelHealth", 10,
			"attackInterval", 1.5f, "baseDamage", 8, "levelDamage", 2);
		Monster<Guai3>("Guai3", true, "baseExp", 12, "levelExp", 2, "baseSpeed", 0.5f, "baseHealth", 50, "levelHealth", 10,
			"attackInterval", 3f);
		Monster<Guai4>("Guai4", true, "baseExp", 150, "levelExp", 20, "baseSpeed", 0.2f, "baseHealth", 500, "levelHealth", 50,
			"attackInterval", 3f);
		Monster<Guai5>("Guai5", false, "baseExp", 150, "levelExp", 20, "baseSpeed", 0.4f, "baseHealth", 600, "levelHealth", 60,
			"attackInterval", 2f, "baseDamage", 20, "levelDamage", 4);
		Monster<Guai6>("Guai6", false, "baseExp", 150, "levelExp", 20, "baseSpeed", 0.4f, "baseHealth", 700, "levelHealth", 70,
			"attackInterval", 2f, "baseDamage", 18, "levelDamage", 4);
		Monster<Boss1>("Boss1", false, "baseExp", 400, "levelExp", 40, "baseSpeed", 0.15f, "baseHealth", 1500, "levelHealth", 150,
			"attackInterval", 2f, "baseDamage", 30, "levelDamage", 5);
		MonsterShot("Fx_guai3a", 0, 8);
		MonsterShot("Fx_guai4a", 1, 15);
		MonsterShot("Fx_boss1a", 2, 30);
		Build.Add<GuaiSkills>(Build.Prefab("Guai_skills"));
	}

	// ---- drops, labels, doors, the finale ----

	static void Drops() {
		Drop<Gold>("gold", "xV", 0f, "zV", 0f, "backT", 1f);
		Drop<Gold>("golds_L", "xV", 0f, "zV", 0f, "backT", 1f);
		for (int t = 1; t <= 3; t++)
			for (int l = 1; l <= 3; l++) Drop<Crystal>("C" + t + "L" + l, "typ", t, "level", l);
		foreach (string path in new[] { "hurtLabelRed", "hurtLabelNormal" }) {
			GameObject h = Build.Prefab(path);
			h.AddComponent<tk2dTextMesh>();
			h.AddComponent<HurtLabel>();
		}
		Build.Add<Door1Close>(Build.Prefab("door1_close"));
		Build.Add<Finale>(Build.Prefab("FinalM"));
	}

	static void Drop<T>(string path, params object[] fields) where T : Component {
		GameObject go = Build.Prefab(path);
		go.AddComponent<Rigidbody>();
		Box3D(go, 0.3f, 0.3f, 0.3f);
		Build.Add<T>(go, fields);
	}
}
