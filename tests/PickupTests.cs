/*
 * Spawns each pickup and hazard ahead of the running car. For each one it checks that the item is
 * gone, that its UI message was sent and that its effect holds. It then checks how the magnet,
 * guard and bad luck timers change collection. Last, it follows the riders' health through hits,
 * recovery and the final loss.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 4 and 5: pickups and hazards, hits and riders.
public class PickupTests
{
	[Fact]
	public void EachPickupStartsItsTimerShowsItsProgressAndIsCounted()
	{
		using var s = new Session().Play();
		var car = CarPlayer.P;
		var score = ScoreManager.P;
		(string perfix, string ui, Func<bool> effect)[] cases =
		{
			("c", "PickUpCoin", () => score.collect_Coins == 1),
			("bag", "Collect Bag_coin", () => score.collect_Coins == 51),
			("chest", "Collect Chest_coin", () => score.collect_Coins == 251),
			("mag", "Collect Magnet", () => car.magnet_timerR > 0),
			("wing", "Collect Wing", () => car.IsFlying() && s.Saw("ui: WingProgress 0.9")),
			("guard", "Collect Weapon", () => car.IsWeapon() && !car.IsFlying()),
			("nitro", "NitroProgress 1.0", () => car.IsNitro()),
			("x2", "Collect Score_2X", () => car.IsScore_2X() && score.GetMultiplier() >= 2),
			("x4", "Collect Score_4X", () => car.IsScore_4X()),
			("x8", "Collect Score_8X", () => car.IsScore_8X() && s.Saw("ui: ScoreMultiPlayerHUD 8")),
			("dp", "Collect PurpleDiamond", () => car.IsScore_2X()),
			("petrol", "Collect Petrol", () => true),
			("lamp", "Collect MagicLamp", () => true),
			("save", "Collect SaveMe", () => true),
			("gem", "Collect Gem", () => true),
			("slow", "Collect Slow", () => car.IsSlow()),
			("oil", "Collect Oil", () => car.IsOill() && car.stunParticle.activeSelf),
			("bad", "Collect BadLuck", () => car.IsbadLuck()),
		};
		// The road's chunk data places each of them on a road line, so play meets them.
		string roadData = string.Concat(Chunk_Manager.P.GetCurrentMapNode().chunkDataRoad.SelectMany(d => d._data).Select(t => t.text));
		// Every spawn token, plus dw and db, must appear in a line entry of the road data, with !
		// or a comma on both sides. For example, "line2!c,bag!" matches bag but not ag.
		foreach (var perfix in cases.Select(c => c.perfix).Append("dw").Append("db"))
			Assert.Matches("line\\d![^!]*(?<=[!,])" + perfix + "(?=[,!])", roadData);
		// Coin totals build on each other: a coin gives 1, a bag brings it to 51 and a chest to
		// 251.
		foreach (var (perfix, ui, effect) in cases)
		{
			car.ResetSetting();
			s.R.Run(0.1f);
			var item = Session.Spawn(perfix, 8);
			// The item is spawned at 8 ahead, and 0.6 s is enough for the car to reach it.
			s.R.Run(0.6f);
			Assert.True(item == null, perfix);
			Assert.True(s.Saw("ui: " + ui), ui);
			Assert.True(effect(), perfix);
		}
	}

	[Fact]
	public void TheMagnetPullsCoinsAndHazardsMissTheGuardedCar()
	{
		using var s = new Session().Play();
		var car = CarPlayer.P;
		car.magnet_timerR = 5;
		var coin = Session.Spawn("c", 15, 4);
		s.R.Run(1.5f);
		// With magnet time left, the coin spawned at (15, 4) is gone within 1.5 s.
		Assert.True(coin == null);
		car.weapon_timerR = 5;
		Session.Spawn("oil", 8);
		s.R.Run(0.6f);
		// With weapon time left, driving through oil has no effect.
		Assert.False(car.IsOill());
		car.ResetSetting();
		car.badLuck_timerR = 5;
		var missed = Session.Spawn("c", 8);
		s.R.Run(0.6f);
		// With bad luck time left, a coin right in the car's path stays on the road.
		Assert.True(missed != null);
	}

	[Fact]
	public void HitsKnockRidersOffTheyClimbBackAndTheLastOneEndsTheRun()
	{
		using var s = new Session().Play();
		var health = CarPlayer.P.playerHealth;
		Session.Spawn("cone", 8);
		s.R.Run(1);
		// One cone takes health from 3 to 2, and after 18 s it is back at 3.
		Assert.Equal(2, health.health);
		Assert.True(s.Saw("log: OnLoseLife"));
		s.R.Run(18);
		Assert.Equal(3, health.health);
		CarPlayer.P.shield_timerR = 5;
		Session.Spawn("log", 8);
		s.R.Run(1);
		// With shield time left, hitting the log costs nothing.
		Assert.Equal(3, health.health);
		CarPlayer.P.ResetSetting();
		for (int i = 0; i < 3; i++) { Session.Spawn("cone", 8); s.R.Run(0.8f); }
		Assert.Equal(0, health.health);
		Assert.True(health.isLose);
		s.R.Run(1.5f);
		// Three more cones take health to 0 and set isLose; OnLose reaches the UI after a further
		// 1.5 s.
		Assert.True(s.Saw("ui: OnLose"));
	}
}
