// The battles ("Game", "TutorialLevel"), played through the menu's start button, touches on the balls
// and the messages the game's own objects send; then rules the battle rests on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays whole battles end to end through the test host. Each test builds a save in PlayerPrefs,
/// opens the menu and starts a level by messages to MenuControl. It then advances frames with
/// Frame, Until and TestHost.Wait while feeding touches and messages such as Hurt. The helpers
/// share state only through the engine's scene and the game's static fields (PublicData,
/// GameControl, GoldRec, TutorialManager), so each test first goes through TestHost.Start, and
/// Battle can be called again partway through a test to replay from a fresh start. Until counts 30
/// frames for each second. The last tests check the rules under the play: emission odds, damage
/// numbers, one hit per spell id and crystals given once per rating.
/// </summary>
public class BattleTests {
	/// <summary>
	/// Fixes the culture so number text such as GoldRec.curGold.ToString() matches labels on any
	/// machine, and so the stub's Application.systemLanguage gives English, since the invariant
	/// culture's two-letter name is not "zh".
	/// </summary>
	public BattleTests() { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

	// ---- helpers ----

	// A save past the battle tutorial with the given hero and health upgrade; the hero page reads it, a level button
	// picks the level, then the start button.
	static void Battle(int level, int qin = 1, int bLevel = 1, Action menu = null) {
		TestHost.Start();
		// The save value and the static flag are both cleared; a fresh start with neither cleared
		// sends the start button into the tutorial battle, as the tutorial test shows.
		PlayerPrefs.SetInt("isTutorial", 0);
		PublicData.isTutorial = false;
		PlayerPrefs.SetInt("curQin", qin);
		PlayerPrefs.SetInt("BLevel", bLevel);
		TestHost.Send("MenuControl", "OpenMenu1");
		PublicData.curLevel = level;
		// The callback runs after the hero page has opened and before start is pressed, so the
		// saves and PublicData fields it sets are in place when the battle begins.
		if (menu != null) menu();
		TestHost.Send("MenuControl", "StartGame");
		// 1.6 seconds is the wait used after every scene change in these tests: start, Continue,
		// Retry and the finale's buttons.
		TestHost.Wait(1.6f);
		Assert.NotNull(GameObject.Find("GameControl"));
	}

	static void Frame() { Engine.Run(Host.Frame); }
	/// <summary>
	/// The touch is set and then one frame runs, so each phase is seen by exactly one Update.
	/// </summary>
	static void Touch(float x, float y, TouchPhase phase) { Engine.Touch(new Vector2(x, y), phase); Frame(); }
	/// <summary>
	/// Takes two frames, Began then Ended, at the object's own position.
	/// </summary>
	static void Tap(GameObject b) { Vector3 p = b.transform.position; Touch(p.x, p.y, TouchPhase.Began); Touch(p.x, p.y, TouchPhase.Ended); }
	static bool Until(Func<bool> done, float seconds) {
		// Checks before each frame, for at most seconds × 30 frames, then once more; Until(f,
		// 1.5f) runs at most 45 frames. It returns false on timeout, so callers wrap it in
		// Assert.True.
		for (int i = 0; i < seconds * 30; i++) { if (done()) return true; Frame(); }
		return done();
	}
	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	/// <summary>
	/// Finds an instance by Unity's "(Clone)" suffix; null when there is none.
	/// </summary>
	static GameObject Clone(string name) { return GameObject.Find(name + "(Clone)"); }
	static GameObject Spawn(string path, float x, float y) {
		return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path), new Vector3(x, y, 0), Quaternion.identity);
	}
	/// <summary>
	/// x of the Vector2 is the damage; the frame lets the monster act on the hit.
	/// </summary>
	static void Hit(GameObject m, float damage) { m.SendMessage("Hurt", new Vector2(damage, 1)); Frame(); }
	// Hits every monster on the field hard, as shots do, once it has started.
	static void KillAll() {
		// Collected before the frame, so each listed monster has run a frame before it is hurt;
		// the null check skips any that were destroyed during that frame, and the last frame lets
		// the deaths take effect.
		GameObject[] ms = Tagged("monster");
		Frame();
		foreach (GameObject m in ms) if (m != null) m.SendMessage("Hurt", new Vector2(1e8f, 1));
		Frame();
	}
	/// <summary>
	/// GameObject.Find only returns active objects, so this also tests whether the object is
	/// active.
	/// </summary>
	static bool Active(string path) { return GameObject.Find(path) != null; }
	static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
	static bool Playing(string path) { return Get<AudioSource>(path).isPlaying; }
	// A button slid in by its TweenPosition.
	static bool Shown(string path) { TweenPosition tw = Get<TweenPosition>(path); return tw.transform.localPosition.y == tw.to.y; }
	/// <summary>
	/// Single throws unless exactly one object carries the "qin" tag.
	/// </summary>
	static GameObject Hero() { return Tagged("qin").Single(); }
	static int Kind(GameObject ball) { return ball.transform.GetComponentsInChildren<BallM>()[0].ballTyp; }
	/// <summary>
	/// Kind 0 gives "Q", 1 gives "E" and 2 gives "W", matching the names of the shots ("jinengQ")
	/// and of the spells.
	/// </summary>
	static string Letter(int kind) { return "QEW"[kind].ToString(); }

	// A ball and, in rows above it, balls that will be over it when Swipe reaches their row (the i-th after 1+2i
	// frames of drifting at 1.5 a second, still while a tutorial hint shows); lowest first.
	static List<GameObject> Column(int count, float near = float.NaN) {
		GameObject[] all = Tagged("elemental");
		// Candidates lie within 4 of the centre and, when near is given, within 0.3 of it.
		foreach (GameObject a in all.Where(o => Mathf.Abs(o.transform.position.x) < 4 && (float.IsNaN(near) || Mathf.Abs(o.transform.position.x - near) < 0.3f))) {
			List<GameObject> col = new List<GameObject> { a };
			// Distinct heights above the candidate, nearest first, so rows are visited in the
			// order the drag meets them.
			foreach (float row in all.Select(o => o.transform.position.y).Where(y => y > a.transform.position.y).Distinct().OrderBy(y => y)) {
				// The drift before the drag reaches the row: for the first row above (col.Count 1)
				// it is 1.5 × 3 / 30 = 0.15, for the second 1.5 × 5 / 30 = 0.25.
				float ahead = PublicData.isShowingTutorial ? 0 : 1.5f * (1 + 2 * col.Count) / 30;   // a tutorial hint stops them
				// A ball counts when its predicted x, its x plus dir × ahead, lands within 0.25 of
				// the candidate's x.
				GameObject o = all.FirstOrDefault(b => b.transform.position.y == row && Mathf.Abs(b.transform.position.x
					+ Build.Get<float>(b.GetComponent<BallTouch>(), "dir") * ahead - a.transform.position.x) < 0.25f);
				// A row with no match is skipped rather than ending the column.
				if (o != null) col.Add(o);
			}
			// The first candidate with enough balls wins, and only its count lowest balls are
			// kept.
			if (col.Count >= count) return col.Take(count).ToList();
		}
		// Null when no column is lined up yet, so callers poll with Until.
		return null;
	}

	// Drags the lowest ball of the column up through the others and on above -1.15, where it is shot.
	static void Swipe(List<GameObject> col) {
		float x = col[0].transform.position.x;
		Touch(x, col[0].transform.position.y, TouchPhase.Began);
		// Each ball takes two frames, the move and one more, which is the 1+2i spacing Column
		// predicts.
		foreach (GameObject b in col.Skip(1)) { Touch(x, b.transform.position.y, TouchPhase.Moved); Frame(); }
		// No Ended is sent; the finger stays down while the ball crosses into the shooting zone.
		Touch(x, -1f, TouchPhase.Moved);
	}

	// ---- playing a battle ----

	[Fact]
	public void LevelStartLoadsTheHeroShowsItsHintsAndFillsTheProgressBar() {
		// 100100 matches 100 + 100 × BLevel, as does the 200 checked at BLevel 1 below.
		Battle(1, qin: 2, bLevel: 1000);
		GameObject hero = GameObject.Find("Qin2(Clone)");
		Assert.Equal(new Vector3(0, -2.7f, 0), hero.transform.position);
		Assert.Equal("100100", TestHost.Label("curBloodL"));
		Assert.Equal("100100", TestHost.Label("totalBloodL"));
		Assert.Equal("1", TestHost.Label("GameControl/lvL"));
		Assert.False(AudioListener.pause);
		Assert.True(Playing("GameControl/bgm"));
		TestHost.Wait(3.7f);
		Assert.Equal("Level 1", TestHost.Label("GameControl/levelHintL"));
		Assert.Equal(new Vector3(0, 160, 0), GameObject.Find("GameControl/levelHintL").transform.localPosition);
		TestHost.Wait(3.5f);
		// By now the level hint has moved out to x 480.
		Assert.Equal(480, GameObject.Find("GameControl/levelHintL").transform.localPosition.x);
		// The bar tracks gTime over 90 seconds; at gTime 8 it reads about 0.089.
		Assert.InRange(Get<UISlider>("GameControl/gameProgress").value, GameControl.gTime / 90 - 0.01f, GameControl.gTime / 90 + 0.01f);
		Assert.InRange(GameControl.gTime, 7, 9);
		// From about 8 seconds, up to 62 more are allowed to pass 68, where the wave hint shows
		// and the second music takes over.
		Assert.True(Until(() => GameControl.gTime > 68, 62));
		Assert.Equal("一大波怪物来袭！", TestHost.Label("GameControl/bossHintL"));
		Assert.True(Playing("GameControl/bgm2"));
		Assert.False(Playing("GameControl/bgm"));

		// a boss level with a health crystal equipped
		Battle(10, menu: () => { PublicData.EquipCrystalTyp = 2; PublicData.EquipCrystalLevel = 3; });
		Assert.Equal("增加血量30%", TestHost.Label("GameControl/crystalM/cryfuncL"));
		Assert.True(Active("GameControl/door2") && !Active("GameControl/door1"));
		TestHost.Wait(4.2f);
		Assert.Equal("Boss关", TestHost.Label("GameControl/bossHintL"));
		Assert.Equal(1, Get<UILabel>("GameControl/bossHintL").alpha);
	}

	[Fact]
	public void TheHerosEmittersSendBallsAcrossThatVanishAfterTenUnits() {
		Battle(1, qin: 2, bLevel: 1000);
		TestHost.Wait(2);
		GameObject left = Tagged("elemental").First(b => b.transform.position.x < -2);
		GameObject right = Tagged("elemental").First(b => b.transform.position.x > 2);
		float lx = left.transform.position.x, rx = right.transform.position.x;
		TestHost.Wait(1);
		// 1.4 to 1.6 units in one second: the drift of 1.5 a second that Column also assumes.
		Assert.InRange(left.transform.position.x - lx, 1.4f, 1.6f);
		Assert.InRange(rx - right.transform.position.x, 1.4f, 1.6f);
		float last = 0;
		// last keeps the x of the final frame the ball existed; Until stops on the frame it is
		// gone.
		Assert.True(Until(() => { if (left != null) last = left.transform.position.x; return left == null; }, 8));
		Assert.InRange(last, 4.8f, 5.1f);
		var kinds = new HashSet<string>();
		// Returns false on purpose, so it runs the full 20 seconds and collects every ball name
		// seen.
		Until(() => { foreach (GameObject b in Tagged("elemental")) kinds.Add(b.name); return false; }, 20);
		Assert.Equal(new[] { "Ball_fire(Clone)", "Ball_ice(Clone)", "Ball_lightning(Clone)" }, kinds.OrderBy(k => k));
	}

	[Fact]
	public void ATouchedBallIsShotByReleaseHoldOrDragAndItsBulletHurtsTheMonster() {
		Battle(1, bLevel: 1000);
		Assert.True(Until(() => Tagged("monster").Length > 0, 3));
		GameObject m = Tagged("monster")[0];
		GameObject ball = null;
		// A ball within 0.2 of the monster's x, so the shot goes straight at it.
		Assert.True(Until(() => (ball = Tagged("elemental").FirstOrDefault(b => Mathf.Abs(b.transform.position.x - m.transform.position.x) < 0.2f)) != null, 20));
		int kind = Kind(ball);
		Tap(ball);
		Assert.NotNull(Clone("jineng" + Letter(kind)));
		// Unity's equality makes a destroyed object equal null.
		Assert.True(ball == null);
		GameObject label = null;
		float y = m.transform.position.y, jump = 0;
		// jump keeps the largest upward step between two frames, which the lightning check below
		// reads.
		Assert.True(Until(() => {
			jump = Math.Max(jump, m.transform.position.y - y);
			y = m.transform.position.y;
			return (label = Clone(kind == 0 ? "hurtLabelRed" : "hurtLabelNormal")) != null; }, 1.5f));
		// Kind 0 shows a red label of 37; the others show 30.
		Assert.Equal(kind == 0 ? "37" : "30", label.GetComponent<tk2dTextMesh>().text);
		Assert.True(m.transform.FindChild("BloodBar/bloodBar").localScale.x < 1);
		if (kind == 0) Assert.True(m.transform.FindChild("bingFx").gameObject.activeSelf);
		if (kind == 1) Assert.True(m.transform.FindChild("huoFx").gameObject.activeSelf);
		Assert.True(kind == 2 ? jump > 0.08f : jump < 0.01f);   // thrown back by lightning, beyond the walk of a frame

		// held for half a second, or dragged above -1.15
		Func<int> shots = () => Engine.SceneObjects().Count(g => g.name.StartsWith("jineng"));
		GameObject held = Tagged("elemental").First(b => Mathf.Abs(b.transform.position.x) < 4);
		Vector3 p = held.transform.position;
		int before = shots();
		Touch(p.x, p.y, TouchPhase.Began);
		// Still there at 0.4 seconds, gone by 0.6: the hold fires between them.
		TestHost.Wait(0.4f);
		Assert.True(held != null);
		TestHost.Wait(0.2f);
		Assert.True(held == null);
		Assert.Equal(before + 1, shots());
		// Lifts the finger so the next Began starts a new touch.
		Touch(p.x, p.y, TouchPhase.Ended);
		GameObject dragged = Tagged("elemental").First(b => Mathf.Abs(b.transform.position.x) < 4);
		p = dragged.transform.position;
		Touch(p.x, p.y, TouchPhase.Began);
		// At -1.3 the ball follows the finger but is not shot; -1.1 lies past -1.15 and fires it.
		Touch(p.x, -1.3f, TouchPhase.Moved);
		Assert.True(dragged != null);
		Assert.Equal(-1.3f, dragged.transform.position.y);
		before = shots();
		Touch(p.x, -1.1f, TouchPhase.Moved);
		Assert.True(dragged == null);
		Assert.Equal(before + 1, shots());

		// a bullet destroyer on the monsters' layer takes a bullet's hit without an error
		GameObject wall = new GameObject("wall");
		// Layer 8 is the monsters' layer, where the bullet's hit lands on the destroyer.
		wall.layer = 8;
		wall.AddComponent<Collider2D>();
		wall.AddComponent<BulletDestroyer>();
		int errors = Engine.Errors;
		GameObject bullet = Spawn("jinengQ", 0, -0.3f);
		Assert.True(Until(() => bullet == null, 1));
		Assert.Equal(errors, Engine.Errors);
	}

	static readonly Dictionary<int, string> Two = new Dictionary<int, string> {
		{ 6, "Fx_QQ1" }, { 22, "Fx_EE1" }, { 46, "Fx_WW1" }, { 14, "Fx_QE" }, { 26, "Fx_QW1" }, { 34, "Fx_WE" } };
	static readonly Dictionary<int, string> Three = new Dictionary<int, string> {
		{ 9, "Fx_QQQ" }, { 33, "Fx_EEE" }, { 69, "Fx_WWW" }, { 17, "Fx_zhIce" }, { 29, "Fx_QQW1" },
		{ 25, "Fx_zhFire" }, { 45, "Fx_EEW" }, { 49, "Fx_QWW" }, { 57, "Fx_WWE1" }, { 37, "Fx_QWE" } };
	/// <summary>
	/// Weights per kind, chosen so any two or three kinds sum to a different number whatever their
	/// order: kinds 0, 1, 2 give 3 + 11 + 23 = 37 (Fx_QWE), kinds 0, 0, 1 give 17 (Fx_zhIce), two
	/// kind 0 give 6 (Fx_QQ1).
	/// </summary>
	static readonly int[] Count = { 3, 11, 23 };

	[Fact]
	public void ADraggedBallTakesInTheBallsItMeetsAndCastsTheirSpell() {
		Battle(1, bLevel: 1000);
		List<GameObject> col = null;
		Assert.True(Until(() => (col = Column(2)) != null, 20));
		string spell = Two[col.Sum(b => Count[Kind(b)])];
		Swipe(col);
		// A merge of two plays balls1; a merge of three plays balls2.
		Assert.True(Playing("balls1"));
		Assert.NotNull(Clone(spell));
		// The balls taken in are gone 0.2 seconds later.
		TestHost.Wait(0.2f);
		Assert.True(col.All(b => b == null));

		Assert.True(Until(() => (col = Column(3)) != null, 60));
		spell = Three[col.Sum(b => Count[Kind(b)])];
		Swipe(col);
		Assert.True(Playing("balls2"));
		Assert.NotNull(Clone(spell));
		if (spell == "Fx_zhIce" || spell == "Fx_zhFire") {
			// The two summoning spells bring their summon 0.4 seconds after they are cast.
			TestHost.Wait(0.4f);
			Assert.NotNull(Clone(spell == "Fx_zhIce" ? "zhaohuan_ice" : "zhaohuan_fire"));
		}
	}

	[Fact]
	public void WavesComeByLevel() {
		Battle(1, bLevel: 1000);
		Assert.True(Until(() => Tagged("monster").Length > 0, 2));
		Assert.Equal("Guai2(Clone)", Tagged("monster")[0].name);
		Assert.InRange(Tagged("monster")[0].transform.position.x, -0.5f, 0.5f);

		// from level 5 the group waves, here the list for levels ending in 5: M4 after 9 s, M2 30 s later
		Battle(5, bLevel: 1000);
		// None of the M4 group at 8.5 seconds and one at 9.5, which places the wave at 9 seconds.
		TestHost.Wait(8.5f);
		Assert.DoesNotContain(Engine.SceneObjects(), g => g.name.StartsWith("M4T"));
		TestHost.Wait(1);
		Assert.Contains(Engine.SceneObjects(), g => g.name.StartsWith("M4T") && g.name.EndsWith("(Clone)"));
		Assert.True(Until(() => Engine.SceneObjects().Any(g => g.name.StartsWith("M2T")), 31));
		// The M2 group arrives between 39 and 40.5 seconds, 30 seconds after M4.
		Assert.InRange(GameControl.gTime, 39, 40.5f);

		// bosses at 25, 45 and 55 s on level 600
		Battle(600, bLevel: 100000);
		Assert.True(Until(() => GameControl.gTime > 25.1f, 30));
		Assert.NotNull(Clone("Guai6"));
		// Guai4 must not be there yet at 25 seconds; it only comes at 45.
		Assert.Null(Clone("Guai4"));
		Assert.True(Until(() => GameControl.gTime > 45.1f, 25));
		Assert.NotNull(Clone("Guai4"));
		Assert.True(Until(() => GameControl.gTime > 55.1f, 15));
		Assert.NotNull(Clone("Boss2"));
	}

	[Fact]
	public void MonstersWalkDownAttackTakeBuffsAndDieOnce() {
		Battle(1, bLevel: 10);
		GameObject g4 = Spawn("Guai4", 2.5f, 5.6f), g2 = Spawn("Guai2", -1.5f, 5.6f), g3 = Spawn("Guai3", 1.5f, 5.6f);
		TestHost.Wait(3);
		Assert.True(g2.transform.position.y < 4.5f);
		Assert.True(g2.transform.localScale.x > 1.1f);
		// Guai2 walks down until it reaches the hero, then stops between -1.75 and -1.65 and plays
		// its attack, lowering the hero's health.
		Assert.True(Until(() => g2.transform.position.y < -1.6f, 12));
		TestHost.Wait(1);
		Assert.InRange(g2.transform.position.y, -1.75f, -1.65f);
		Assert.Equal("guai2_attack", g2.GetComponent<Animator>().playing);
		Assert.NotEqual(TestHost.Label("curBloodL"), TestHost.Label("totalBloodL"));
		Assert.True(Until(() => Clone("Fx_guai3a") != null, 5));
		// Guai3 stops higher, between 1.2 and 1.4, and attacks from there.
		Assert.InRange(g3.transform.position.y, 1.2f, 1.4f);

		// Guai4's skill lends one support effect to the monsters on the field for a while
		string[] buffs = { "healFx", "armmorFx", "speedUpFx", "rageFx1", "shieldFx" };
		// Counts how many of the five buff effects are active on a monster.
		Func<GameObject, int> shown = g => buffs.Count(f => g.transform.FindChild(f).gameObject.activeSelf);
		Assert.True(Until(() => Clone("Guai_skills") != null, 12));
		// One more frame lets the buffs show after the skill appears.
		Frame();
		Assert.Equal(1, shown(g2));
		Assert.Equal(1, shown(g3));
		Assert.True(Until(() => Clone("Guai_skills") == null, 7));
		Assert.Equal(0, shown(g2) + shown(g3));
		Assert.True(g4 != null);
		// its skill over, Guai4 walks on to the hero and stops there to shoot
		Assert.True(Until(() => g4.transform.position.y < 1.5f, 20));
		TestHost.Wait(3);
		Assert.InRange(g4.transform.position.y, 1f, 1.5f);

		// Argument 0 shows bingFx, the same effect a kind 0 shot shows on a monster.
		g2.SendMessage("HurtEffect", 0);
		Assert.True(g2.transform.FindChild("bingFx").gameObject.activeSelf);
		int kills = PublicData.guai2Count;
		float exp = PublicData.totalExp;
		Vector3 at = g2.transform.position;
		g2.SendMessage("Hurt", new Vector2(1000, 1));
		// The second lethal hit must not count a second death: the single gold drop and one more
		// kill below prove it.
		g2.SendMessage("Hurt", new Vector2(1000, 1));
		GameObject gold = Engine.SceneObjects().Single(g => g.name == "gold(Clone)");
		Assert.Equal(new Vector3(at.x, at.y, 0), gold.transform.position);
		Frame();
		Assert.Equal(kills + 1, PublicData.guai2Count);
		// Each Guai2 kill is worth 10 experience.
		Assert.Equal(exp + 10, PublicData.totalExp);
		TestHost.Wait(0.4f);
		Assert.True(g2 == null);

		// a monster whose skill comes while it attacks the hero stays there after it
		Battle(1, bLevel: 100000);
		GameObject g = Spawn("Guai4", -2, 1.8f), boss = Spawn("Boss1", 1.5f, -0.5f);
		TestHost.Wait(5);
		float gy = g.transform.position.y, by = boss.transform.position.y;
		TestHost.Wait(15);
		Assert.InRange(g.transform.position.y, gy - 0.1f, gy + 0.1f);
		Assert.InRange(boss.transform.position.y, by - 0.1f, by + 0.1f);
	}

	[Fact]
	public void HeroHitsLowerItsHealthCallTheUltimateAndEndInRebornOrFail() {
		Battle(1);
		Hero().SendMessage("Hurt", 150);
		Frame();
		Assert.Equal("50", TestHost.Label("curBloodL"));
		Assert.Equal("200", TestHost.Label("totalBloodL"));
		// 50 of 200 gives the 0.25 fill; the 0.75 alpha equals the share lost, 150 of 200.
		Assert.Equal(0.25f, Get<UISprite>("QinBloodBar").fillAmount);
		Assert.Equal(0.75f, Get<UISprite>("hurtBack").alpha, 3);
		Assert.True(Active("GameControl/dzFx"));
		Assert.True(DaZhaoControl.isDaZhao);
		// A hit while the ultimate is pending leaves the health at 50.
		Hero().SendMessage("Hurt", 100);
		Assert.Equal("50", TestHost.Label("curBloodL"));
		Assert.True(Until(() => Clone("Fx_DaZhao") != null, 3));
		Assert.False(DaZhaoControl.isDaZhao);
		TestHost.Wait(1.5f);
		Assert.Equal(0, Get<UISprite>("hurtBack").alpha, 3);
		// 100 more on 50 shows 0, not -50; the reborn menu opens and time stops.
		Hero().SendMessage("Hurt", 100);
		Frame();
		Assert.Equal("0", TestHost.Label("curBloodL"));
		Assert.True(Active("GameControl/rebornM"));
		Assert.Equal(0, Time.timeScale);

		// a boss level fails at once, and offers the gift pack of the next locked hero
		Battle(10);
		TestHost.Wait(12);
		Hero().SendMessage("Hurt", 1000);
		Frame();
		Assert.True(Active("GameControl/failM"));
		// A boss level fails at once, without the reborn menu, and time keeps running.
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Tagged("monster"));
		Assert.True(Until(() => Active("GameControl/libao"), 6));
		// With hero 1 saved, the gift pack offered is for hero 2.
		Assert.Equal(2, PublicData.curLibaoQin);
	}

	[Fact]
	public void DropsFlyToGoldRecWhichCountsGoldAndCrystals() {
		Battle(1, bLevel: 1000);
		GameObject g4 = Spawn("Guai4", 1.5f, 3);
		Frame();
		Hit(g4, 1e6f);
		// Crystal drops are named like "C1L1(Clone)": "C", three characters and the 7-character
		// suffix make 11.
		int drops = Engine.SceneObjects().Count(g => g.name.StartsWith("C") && g.name.EndsWith("(Clone)") && g.name.Length == 11);
		Assert.InRange(drops, 2, 3);
		Assert.NotNull(Clone("golds_L"));
		Assert.True(Until(() => Clone("golds_L") == null && !Engine.SceneObjects().Any(g => g.GetComponent<Crystal>() != null), 5));
		Assert.InRange(GoldRec.curGold, 5, 15);
		Assert.Equal(GoldRec.curGold.ToString(), TestHost.Label("GoldRec/gLabel"));
		// Each absorbed drop adds to exactly one of the nine crystal counters.
		Assert.Equal(drops, PublicData.C1L1Count + PublicData.C2L1Count + PublicData.C3L1Count + PublicData.C1L2Count
			+ PublicData.C2L2Count + PublicData.C3L2Count + PublicData.C1L3Count + PublicData.C2L3Count + PublicData.C3L3Count);
	}

	[Fact]
	public void VictorySavesTheBattleRatesItAndOpensTheNextLevel() {
		// Experience starts 5 below level 10, so the battle's reward lifts it to Lv10 and unlocks
		// the next hero.
		Battle(1, menu: () => PlayerPrefs.SetInt("exp", PublicData.LvExp(10) - 5));
		// With gameTime at 6 and KillAll on every poll, victory is expected within 20 seconds, far
		// short of the 90 the progress bar measures.
		GameObject.Find("GameControl").GetComponent<GameControl>().gameTime = 6;
		Assert.True(Until(() => { KillAll(); return Active("GameControl/victoryM"); }, 20));
		Assert.Equal(2, PlayerPrefs.GetInt("curLevel"));
		Assert.True(PublicData.guai2Count > 0);
		Assert.Equal(PublicData.guai2Count, PlayerPrefs.GetInt("guai2"));
		Assert.Equal(GoldRec.curGold, PlayerPrefs.GetInt("gold"));
		Assert.Equal(GoldRec.goldCount.ToString(), TestHost.Label("GameControl/goldInfo/tgoldL"));
		Assert.True(Until(() => TestHost.Label("GameControl/expInfo/expLvL") == "Lv10", 4));
		Assert.True(Until(() => Active("GameControl/unlockHint"), 3));
		Assert.Equal("昆山玉(二弦琴)", TestHost.Label("GameControl/unlockHint/nameLCn"));
		Assert.True(Until(() => Active("GameControl/victoryM/cryInfo1/countL") && TestHost.Label("GameControl/victoryM/cryInfo1/countL") == "+5", 6));
		Assert.Equal(3, PlayerPrefs.GetInt("levelRate1"));
		Assert.True(Until(() => Shown("GameControl/victoryM/rateS"), 2));
		Assert.False(Shown("GameControl/victoryM/rateA") || Shown("GameControl/victoryM/rateB"));
		Assert.Equal(1, PlayerPrefs.GetInt("curSNum"));
		Assert.Equal(5 + 5 + 1, PlayerPrefs.GetInt("crystal"));
		Assert.True(Until(() => Shown("GameControl/victoryM/contiueB"), 3));
		TestHost.Send("GameControl", "Continue");
		TestHost.Wait(1.6f);
		Assert.NotNull(GameObject.Find("MenuControl"));

		// the last level ends the game with the finale
		Battle(1000, bLevel: 100000);
		GameObject.Find("GameControl").GetComponent<GameControl>().gameTime = 3;
		// trophyManager appears only after the last level, 1000.
		Assert.True(Until(() => { KillAll(); return Active("GameControl/victoryM/trophyManager"); }, 20));
		Assert.Equal(1, PlayerPrefs.GetInt("isLevelClear"));
		// Clearing the last level sets the current level back to 1.
		Assert.Equal(1, PublicData.curLevel);
		TestHost.Wait(8);
		TestHost.Send("GameControl", "Continue");
		Assert.Equal(PlayerPrefs.GetString("Name"), TestHost.Label("FinalM(Clone)/nameL"));
		// Continue before Ready keeps the battle scene; only Ready then Continue returns to the
		// menu.
		TestHost.Send("FinalM(Clone)", "Continue");
		TestHost.Wait(1.6f);
		Assert.NotNull(GameObject.Find("GameControl"));
		TestHost.Send("FinalM(Clone)", "Ready");
		TestHost.Send("FinalM(Clone)", "Continue");
		TestHost.Wait(1.6f);
		Assert.NotNull(GameObject.Find("MenuControl"));
	}

	[Fact]
	public void FailRebornPauseAndTheWaysBackLoadTheRightScene() {
		// Experience starts one below level 2 and ends at LvExp(2) + 4, so the failed battle gives
		// 5.
		Battle(1, menu: () => PlayerPrefs.SetInt("exp", PublicData.LvExp(2) - 1));
		int crystals = PlayerPrefs.GetInt("crystal");
		TestHost.Send("GameControl", "Pause");
		Assert.True(Active("GameControl/pauseM"));
		Assert.Equal(0, Time.timeScale);
		TestHost.Send("GameControl", "Resume");
		Assert.False(Active("GameControl/pauseM"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Until(() => Tagged("monster").Length > 0, 3));
		KillAll();
		Assert.True(Until(() => GoldRec.curGold > 0, 4));
		int gold = GoldRec.curGold;
		Hero().SendMessage("Hurt", 1000);
		Frame();
		Assert.Equal(0, Time.timeScale);
		TestHost.Send("GameControl", "Reborn");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("GameControl/rebornM"));
		Assert.Equal("200", TestHost.Label("curBloodL"));
		TestHost.Wait(1);
		Hero().SendMessage("Hurt", 1000);
		TestHost.Send("GameControl", "Fail");
		Assert.True(Active("GameControl/failM"));
		Assert.Empty(Tagged("monster"));
		// A fail keeps half the gold, rounded down by integer division: 15 gathered would save 7.
		Assert.Equal(gold + "(50%)", TestHost.Label("GameControl/goldInfo/tgoldL"));
		Assert.Equal(gold / 2, PlayerPrefs.GetInt("gold"));
		Assert.True(Until(() => Shown("GameControl/failM/retryB"), 6));
		Assert.Equal(PublicData.LvExp(2) + 4, PlayerPrefs.GetInt("exp"));
		Assert.Equal("+1", TestHost.Label("GameControl/cryInfo2/countL"));
		Assert.Equal(crystals + 1, PlayerPrefs.GetInt("crystal"));
		TestHost.Send("GameControl", "Retry");
		TestHost.Wait(1.6f);
		Assert.NotNull(GameObject.Find("MenuControl"));

		foreach (string way in new[] { "Home", "GoToMenu" }) {
			Battle(1);
			TestHost.Send("GameControl", way);
			TestHost.Wait(1.4f);
			// The battle scene is still there after 1.4 seconds and replaced by the menu by 1.6.
			Assert.NotNull(GameObject.Find("GameControl"));
			TestHost.Wait(0.2f);
			Assert.NotNull(GameObject.Find("MenuControl"));
			Assert.Null(GameObject.Find("GameControl"));
		}
		// A fresh save starts the tutorial battle, and Retry from it loads the tutorial again.
		TestHost.Start();
		TestHost.Send("MenuControl", "StartGame");
		TestHost.Wait(1.6f);
		TestHost.Send("GameControl", "Retry");
		TestHost.Wait(1.6f);
		Assert.NotNull(GameObject.Find("TutorialManager"));
	}

	[Fact]
	public void TheBattleTutorialTeachesTapAndSwipeThenEnds() {
		TestHost.Start();
		TestHost.Send("MenuControl", "StartGame");
		TestHost.Wait(1.6f);
		Assert.NotNull(GameObject.Find("TutorialManager"));
		Assert.True(Until(() => Active("TutorialManager/hand1"), 15));
		Assert.Equal("Tap the Elemental to Shoot", TestHost.Label("TutorialManager/hintL"));
		Assert.True(PublicData.isShowingTutorial);
		float t = GameControl.gTime;
		TestHost.Wait(1);
		// gTime does not move while a tutorial hint shows.
		Assert.Equal(t, GameControl.gTime);
		Vector3 hand = GameObject.Find("TutorialManager/hand1").transform.position;
		// Taps the ball nearest the hand the hint points with.
		Tap(Tagged("elemental").OrderBy(b => (b.transform.position - hand).magnitude).First());
		Frame();
		Assert.False(Active("TutorialManager/hand1"));
		Assert.False(PublicData.isShowingTutorial);

		Hero().SendMessage("Hurt", 100000);
		// The hero takes no damage in the tutorial, even from a huge hit.
		Assert.Equal(TestHost.Label("curBloodL"), TestHost.Label("totalBloodL"));

		for (int i = 0; i < 6; i++) { TestHost.Wait(0.5f); Tap(Tagged("elemental").First()); }
		Assert.True(Until(() => Active("TutorialManager/hand2"), 60));
		Assert.Equal("Swipe and Release Quickly to Cast Different Spells", TestHost.Label("TutorialManager/hintL"));
		Swipe(Column(2, GameObject.Find("TutorialManager/hand2").transform.position.x));
		Frame();
		Assert.False(Active("TutorialManager/hand2"));
		Assert.Equal(2, TutorialManager.skillCount);

		// After 89 seconds every poll clears the field so the tutorial can end.
		Assert.True(Until(() => { if (GameControl.gTime > 89) KillAll(); return Active("TutorialManager/endHand"); }, 120));
		Assert.StartsWith("You Are Rated", TestHost.Label("TutorialManager/hintL"));
		Assert.Equal(1, PlayerPrefs.GetInt("isTutorial"));
		TestHost.Send("TutorialManager", "EndHit");
		// EndHit clears the saved tutorial flag, so later starts go to a normal battle.
		Assert.Equal(0, PlayerPrefs.GetInt("isTutorial"));
		Assert.Equal("", TestHost.Label("TutorialManager/hintL"));
		Assert.True(Until(() => Shown("GameControl/victoryM/contiueB"), 2));
		TestHost.Send("GameControl", "Continue");
		// After the victory screen the menu tutorial begins; its first hint shows once StartMenu's
		// start is pressed.
		TestHost.Wait(14);
		TestHost.Send("StartMenu", "StartGame");
		TestHost.Wait(1);
		Assert.True(Active("MenuTutorial/hint0"));
	}

	// ---- rules the battle rests on ----

	[Fact]
	public void EachHeroEmitsTheElementsByItsOwnOdds() {
		Battle(1);
		// Index 0 is unused because heroes are numbered 1 to 7; each row is that hero's share of
		// kinds 0, 1 and 2, such as 110/350 ≈ 0.314 for hero 2.
		float[][] odds = { null, new[] { 1 / 3f, 1 / 3f, 1 / 3f }, new[] { 110 / 350f, 100 / 350f, 140 / 350f }, new[] { 150 / 350f, 100 / 350f, 100 / 350f },
			new[] { 110 / 360f, 140 / 360f, 110 / 360f }, new[] { 120 / 390f, 120 / 390f, 150 / 390f }, new[] { 150 / 410f, 130 / 410f, 130 / 410f },
			new[] { 150 / 450f, 150 / 450f, 150 / 450f } };
		for (int q = 1; q <= 7; q++) {
			// Placed at y -10, away from the field.
			GameObject hero = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Qin" + q), new Vector3(0, -10, 0), Quaternion.identity);
			BallEmitter e = hero.transform.GetComponentsInChildren<BallEmitter>()[0];
			Assert.Equal(q, e.qintyp);
			int[] n = new int[3];
			// The private GetBallTyp is called through reflection, so each draw needs no frame or
			// ball.
			var pick = typeof(BallEmitter).GetMethod("GetBallTyp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			for (int i = 0; i < 9000; i++) n[(int)pick.Invoke(e, null)]++;
			// With 9000 draws the spread of a share near 1/3 is about 0.005, so the 0.02 margin is
			// about four times that.
			for (int k = 0; k < 3; k++) Assert.InRange(n[k] / 9000f, odds[q][k] - 0.02f, odds[q][k] + 0.02f);
		}
	}

	[Fact]
	public void BulletDamageComesFromTheHeroAndTheElementLevel() {
		Battle(1, qin: 3);
		PublicData.QLevel = 3;
		PublicData.ELevel = 4;
		Spawn("Guai2", 3, 0);
		Spawn("jinengE", 3, -1.5f);
		Assert.True(Until(() => Clone("hurtLabelNormal") != null, 1));
		Assert.Equal("79", Clone("hurtLabelNormal").GetComponent<tk2dTextMesh>().text);
		Spawn("jinengQ", 3, -1.5f);
		Assert.True(Until(() => Clone("hurtLabelRed") != null, 1));
		// The kind 0 shot's damage: (70 + 6) × 1.25 = 95.
		Assert.Equal(((int)((70 + 6) * 1.25f)).ToString(), Clone("hurtLabelRed").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void ASpellHurtsAMonsterOncePerHitId() {
		Battle(1);
		GameObject m = Spawn("Guai2", 3, 2);
		Frame();
		// The Vector2 holds the damage and the hit id; the second send repeats id 777 and must not
		// hurt again.
		m.SendMessage("JinengHurt", new Vector2(20, 777));
		m.SendMessage("JinengHurt", new Vector2(20, 777));
		Frame();
		Assert.Single(Engine.SceneObjects(), g => g.name == "hurtLabelNormal(Clone)");
		// Guai2 here has 60 health: one hit of 20 leaves 40/60, and the new id 778 brings it to
		// 20/60.
		Assert.Equal(40 / 60f, m.transform.FindChild("BloodBar/bloodBar").localScale.x, 3);
		m.SendMessage("JinengHurt", new Vector2(20, 778));
		Frame();
		Assert.Equal(20 / 60f, m.transform.FindChild("BloodBar/bloodBar").localScale.x, 3);

		// the blast QQ's shot leaves where it hits deals its own damage under its own id; a pulsing field hits once a pulse
		PublicData.curLevel = 101;
		Spawn("Guai2", -3, 2);
		Spawn("Guai2", 0, 2);
		Frame();
		Spawn("Fx_QQ1", -3, 0.5f);
		Frame();
		Spawn("Fx_QW1", 0, 0.5f);
		// Within one second the QQ shot, its blast and the QW shot give these four numbers.
		Assert.Equal(new[] { "60", "60", "60", "66" }, HurtNumbers(1));
		Spawn("Guai2", 3, 2);
		Frame();
		Spawn("Fx_WE", 3, 1.2f);
		// The pulsing field hits 6 times for 22 within 2.7 seconds.
		Assert.Equal(Enumerable.Repeat("22", 6), HurtNumbers(2.7f));
	}

	// The numbers the new hurt labels show while the frames of the given seconds run.
	static List<string> HurtNumbers(float seconds) {
		Func<IEnumerable<GameObject>> labels = () => Engine.SceneObjects().Where(g => g.name.StartsWith("hurtLabel"));
		// Labels already on the field are left out.
		var old = new HashSet<GameObject>(labels());
		var seen = new Dictionary<GameObject, string>();
		// Keyed by object, so a label seen on many frames counts once; its text is read on the
		// last frame it is seen.
		Until(() => { foreach (GameObject g in labels().Where(g => !old.Contains(g))) seen[g] = g.GetComponent<tk2dTextMesh>().text; return false; }, seconds);
		return seen.Values.ToList();
	}

	[Fact]
	public void RateCrystalsAreGivenOncePerLevel() {
		// A rate of 2 is already saved for level 1.
		Battle(1, menu: () => PlayerPrefs.SetInt("levelRate1", 2));
		GameObject.Find("GameControl").GetComponent<GameControl>().gameTime = 4;
		Assert.True(Until(() => { KillAll(); return Active("GameControl/victoryM"); }, 20));
		Assert.True(Until(() => TestHost.Label("GameControl/victoryM/cryInfo1/countL") != "", 8));
		// The new S gives +1 here, where a first rating gave +5 in the victory test.
		Assert.Equal("+1", TestHost.Label("GameControl/victoryM/cryInfo1/countL"));
		Assert.Equal(3, PlayerPrefs.GetInt("levelRate1"));
		Assert.Equal(5 + 1, PlayerPrefs.GetInt("crystal"));
	}
}
