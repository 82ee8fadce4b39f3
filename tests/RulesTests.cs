// The rules the game rests on: PublicData's curves, stats and counters, and GoldManager's wallet.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the host and then empties the save, so stored counters begin unset.
/// </summary>
public class RulesTests {
	public RulesTests() { TestHost.Start(); PlayerPrefs.DeleteAll(); }

	[Fact]
	public void LevelStartsExactlyAtItsExperienceThreshold() {
		Assert.Equal(0, PublicData.LvExp(1));
		Assert.Equal(470, PublicData.LvExp(2));
		Assert.Equal(1280, PublicData.LvExp(3));
		foreach (int l in new[] { 2, 3, 10, 50 }) {
			Assert.Equal(l, PublicData.GetLv(PublicData.LvExp(l)));
			Assert.Equal(l - 1, PublicData.GetLv(PublicData.LvExp(l) - 1));
		}
	}

	[Fact]
	public void DamageComesFromHeroTypeAndOnlyTheDamageCrystal() {
		int[] baseDamage = { 30, 50, 70, 70, 120, 180, 300 };
		PublicData.EquipCrystalTyp = 0;
		for (int q = 1; q <= 7; q++) { PublicData.curQinTyp = q; Assert.Equal(baseDamage[q - 1], PublicData.GetQinBasicDamage()); }
		PublicData.curQinTyp = 7;
		PublicData.EquipCrystalTyp = 3;
		int[] withCrystal = { 330, 360, 390, 420 };
		for (int l = 1; l <= 4; l++) { PublicData.EquipCrystalLevel = l; Assert.Equal(withCrystal[l - 1], PublicData.GetQinBasicDamage()); }
		PublicData.curQinTyp = 2; PublicData.EquipCrystalLevel = 3;
		Assert.Equal(65, PublicData.GetQinBasicDamage());
		PublicData.EquipCrystalTyp = 2;
		Assert.Equal(50, PublicData.GetQinBasicDamage());
	}

	[Fact]
	public void HealthComesFromUpgradeLevelAndOnlyTheHealthCrystal() {
		PublicData.BLevel = 3;
		PublicData.EquipCrystalTyp = 0;
		Assert.Equal(400, PublicData.GetQinBasicHealth());
		PublicData.EquipCrystalTyp = 2;
		int[] withCrystal = { 440, 480, 520, 560 };
		for (int l = 1; l <= 4; l++) { PublicData.EquipCrystalLevel = l; Assert.Equal(withCrystal[l - 1], PublicData.GetQinBasicHealth()); }
		PublicData.EquipCrystalTyp = 3;
		Assert.Equal(400, PublicData.GetQinBasicHealth());
	}

	[Fact]
	public void GoldRateFollowsTheGoldCrystal() {
		PublicData.EquipCrystalTyp = 1;
		PublicData.EquipCrystalLevel = 4;
		PublicData.InitialGoldRate();
		Assert.Equal(1.4f, PublicData.goldRate);
		PublicData.EquipCrystalLevel = 5;
		PublicData.InitialGoldRate();
		Assert.Equal(1.4f, PublicData.goldRate);
		PublicData.EquipCrystalLevel = 2;
		PublicData.InitialGoldRate();
		Assert.Equal(1.2f, PublicData.goldRate);
		PublicData.EquipCrystalTyp = 2;
		PublicData.InitialGoldRate();
		Assert.Equal(1f, PublicData.goldRate);
	}

	[Fact]
	public void KillCountersAndStoredTotals() {
		// Ten calls leave each of the eight counters at 1.
		for (int t = 0; t <= 9; t++) PublicData.AddCurGuaiCount(t);
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, 1 }, new[] { PublicData.guai1Count, PublicData.guai2Count, PublicData.guai3Count,
			PublicData.guai4Count, PublicData.guai5Count, PublicData.guai6Count, PublicData.boss1Count, PublicData.boss2Count });
		// Type 7 is stored as boss1: 5 + 1 from AddBossCount(1) = 6. Type 9 and boss 3 are never
		// written, so they read back the -1 default.
		PublicData.AddGuaiCount(3, 4);
		PublicData.AddGuaiCount(3, 2);
		PublicData.AddGuaiCount(7, 5);
		PublicData.AddGuaiCount(9, 5);
		PublicData.AddBossCount(1);
		PublicData.AddBossCount(2);
		PublicData.AddBossCount(3);
		Assert.Equal(6, PlayerPrefs.GetInt("guai3"));
		Assert.Equal(6, PlayerPrefs.GetInt("boss1"));
		Assert.Equal(1, PlayerPrefs.GetInt("boss2"));
		Assert.Equal(-1, PlayerPrefs.GetInt("guai9", -1));
		Assert.Equal(-1, PlayerPrefs.GetInt("boss3", -1));
	}

	[Fact]
	public void CrystalCountsIgnoreUnknownPairsAndNonPositiveAmounts() {
		// Only the known pair (2, 3) raises a counter; (2, 4) and (4, 1) leave the others at 0.
		PublicData.AddCrystalCount(2, 3);
		PublicData.AddCrystalCount(2, 4);
		PublicData.AddCrystalCount(4, 1);
		Assert.Equal(1, PublicData.C2L3Count);
		Assert.Equal(0, PublicData.C2L1Count + PublicData.C2L2Count + PublicData.C1L1Count + PublicData.C3L1Count);
		// 4 + 3 = 7; zero and negative amounts add nothing, and level 4 or type 4 is never stored.
		PublicData.AddCrystal(3, 2, 4);
		PublicData.AddCrystal(3, 2, 3);
		PublicData.AddCrystal(3, 2, 0);
		PublicData.AddCrystal(3, 2, -5);
		PublicData.AddCrystal(3, 4, 5);
		PublicData.AddCrystal(4, 1, 5);
		Assert.Equal(7, PlayerPrefs.GetInt("C3L2"));
		Assert.Equal(-1, PlayerPrefs.GetInt("C3L4", -1));
		Assert.Equal(-1, PlayerPrefs.GetInt("C4L1", -1));
	}

	[Fact]
	public void AchievementTargetsAndRewardsAreOffsetByOne() {
		// Targets are indexed by the next level and rewards by the level reached, so level 0 has
		// no reward and level 3 has no target; unknown type 9 gives 0.
		Assert.Equal(new[] { 500, 3000, 9000, 0 }, new[] { PublicData.GetNextAchvCount(1, 0), PublicData.GetNextAchvCount(1, 1),
			PublicData.GetNextAchvCount(1, 2), PublicData.GetNextAchvCount(1, 3) });
		Assert.Equal(new[] { 0, 2, 5, 10 }, new[] { PublicData.GetCurAchvBonus(1, 0), PublicData.GetCurAchvBonus(1, 1),
			PublicData.GetCurAchvBonus(1, 2), PublicData.GetCurAchvBonus(1, 3) });
		Assert.Equal(new[] { 3, 9, 30, 150 }, new[] { PublicData.GetNextAchvCount(8, 0), PublicData.GetNextAchvCount(8, 2),
			PublicData.GetCurAchvBonus(8, 1), PublicData.GetCurAchvBonus(8, 3) });
		Assert.Equal(0, PublicData.GetNextAchvCount(9, 0));
		Assert.Equal(0, PublicData.GetCurAchvBonus(9, 1));
	}

	[Fact]
	public void SpendGoldTakesOwnGoldFirstThenOfferWallGold() {
		// 100 + 50 = 150 is paid from own gold alone, with no offer-wall call.
		GoldManager.SetGold(100);
		GoldManager.AddGold(50);
		PlayerPrefs.SetInt("extra_gold", 30);
		Assert.Equal("", TestHost.Output(() => Assert.True(GoldManager.SpendGold(150))).Trim());
		Assert.Equal(0, PlayerPrefs.GetInt("gold"));
		// Own 20 plus 25 from offer-wall gold pays 45, leaving 5.
		GoldManager.SetGold(20);
		Assert.Contains("SpendTapPoints 25", TestHost.Output(() => Assert.True(GoldManager.SpendGold(45))));
		Assert.Equal(0, PlayerPrefs.GetInt("gold"));
		Assert.Equal(5, PlayerPrefs.GetInt("extra_gold"));
		// 4 + 5 = 9 is below 10, so nothing is spent.
		GoldManager.SetGold(4);
		Assert.Equal("", TestHost.Output(() => Assert.False(GoldManager.SpendGold(10))).Trim());
		Assert.Equal(4, PlayerPrefs.GetInt("gold"));
		Assert.Equal(5, PlayerPrefs.GetInt("extra_gold"));
	}

	[Fact]
	public void SpendCrystalTakesOwnCrystalFirstThenOfferPoints() {
		// 10 + 5 = 15 comes from own crystals alone.
		GoldManager.SetCrystal(10);
		GoldManager.AddCrystal(5);
		PlayerPrefs.SetInt("dmtotal", 20);
		PlayerPrefs.SetInt("dmconsumed", 2);
		Assert.Equal("", TestHost.Output(() => Assert.True(GoldManager.SpendCrystal(15))).Trim());
		Assert.Equal(0, PlayerPrefs.GetInt("crystal"));
		// Own 3 plus 7 of the 18 unspent points (20 − 2) pays 10; consumed goes 2 → 9.
		GoldManager.SetCrystal(3);
		Assert.Contains("[activity] SpendDMPoints 7", TestHost.Output(() => Assert.True(GoldManager.SpendCrystal(10))));
		Assert.Equal(0, PlayerPrefs.GetInt("crystal"));
		Assert.Equal(9, PlayerPrefs.GetInt("dmconsumed"));
		// Only 20 − 9 = 11 points remain, below 12, so nothing is spent.
		Assert.Equal("", TestHost.Output(() => Assert.False(GoldManager.SpendCrystal(12))).Trim());
		Assert.Equal(9, PlayerPrefs.GetInt("dmconsumed"));
	}
}
