// Bosses: the second stage's boss stops mileage until it leaves, the roll's rules, and what the bosses hit.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
	/// <summary>
	/// First throws when no node has the name, so a misspelt node fails the test during setup
	/// rather than later.
	/// </summary>
	static Map_Node Node(string name) { return Session.FindAll<Map_Node>().First(n => n.name == name); }
	static Chunk_Manager Road { get { return Chunk_Manager.P; } }
	static int Riders { get { return CarPlayer.P.playerHealth.health; } }

	/// <summary>
	/// Advances the session in half-second slices until the condition holds or max seconds have
	/// been simulated, then asserts it, so a timeout fails the test; with max 5 that is at most ten
	/// slices.
	/// </summary>
	static void Until(Session s, Func<bool> done, float max)
	{
		for (float t = 0; t < max && !done(); t += 0.5f) s.R.Run(0.5f);
		Assert.True(done());
	}

	/// <summary>A short first stage, and Qom (the fork's left side) sending the given node's boss as soon as it starts.</summary>
	static Session QomBoss(string kindOf)
	{
		var s = new Session();
		Node("Tehran").lengthWay = 10;
		var qom = Node("Qom").bossInfo;
		qom.bossPerfabs = Node(kindOf).bossInfo.bossPerfabs;
		qom.distance_01 = 0;
		// Strips from every node's road groups each chunk entry whose name starts with traffic.
		foreach (var n in Session.FindAll<Map_Node>()) foreach (var g in n.chunkDataRoad) g._data = g._data.Where(d => !d.name.StartsWith("traffic")).ToArray();
		return s.Play();
	}

	[Fact]
	public void SecondStageBossStopsMileageUntilItLeaves()
	{
		using var s = QomBoss("Karaj_Road");
		// IsDestroyBoss turning false marks the boss as present, and by then the stage must be
		// Qom.
		Until(s, () => !Road.IsDestroyBoss(), 40);
		Assert.Equal("Qom", Road.map.currentName);
		float mileage = Road.GetMileage();
		var at = CarPlayer.P.transform.position;
		Until(s, () => Session.Find<KamioneChob>() != null, 5);
		Until(s, () => Riders < 3, 15);
		s.R.Key(KeyCode.LeftArrow);
		// While the boss holds the road, mileage stays put even though the car has travelled over
		// 100 units since it was recorded.
		Assert.Equal(mileage, Road.GetMileage());
		Assert.True(Vector3.Distance(at, CarPlayer.P.transform.position) > 100);
		// Once the boss leaves, three more seconds must remove the truck and let mileage climb
		// past its frozen value by more than 10.
		Until(s, () => Road.IsDestroyBoss(), 30);
		s.R.Run(3);
		Assert.Null(Session.Find<KamioneChob>());
		Assert.True(Road.GetMileage() > mileage + 10);
	}

	[Fact]
	public void NoBossInTheFirstStageNorWithoutOddsOrPrefabs()
	{
		using var s = new Session();
		foreach (var n in Session.FindAll<Map_Node>()) n.lengthWay = 10;
		// One node loses its odds and another its prefabs, the two ways the test name says a boss
		// is withheld.
		Node("Karaj_Road").bossInfo.exist_01 = 0;
		Node("Karaj").bossInfo.bossPerfabs = new GameObject[0];
		s.Play(5);
		s.R.Key(KeyCode.RightArrow);
		foreach (var city in new[] { "Karaj_Road", "Karaj" })
		{
			// The condition asserts on every half-second slice, so a boss appearing or mileage
			// stopping at any point on the way to each city, or within its first 8 of mileage,
			// fails the test.
			Until(s, () => { Assert.True(Road.IsDestroyBoss() && Road.isAddMileage); return Road.map.currentName == city; }, 40);
			float start = Road.GetMileage();
			Until(s, () => { Assert.True(Road.IsDestroyBoss() && Road.isAddMileage); return Road.GetMileage() > start + 8; }, 10);
		}
	}

	[Fact]
	public void ThrownPotKnocksARiderOffAndTheCarLeavesALostRun()
	{
		using var s = QomBoss("Qom");
		Until(s, () => Riders < 3, 40);
		Assert.NotNull(Session.Find<Human_WM>());
		Until(s, () => CarPlayer.P.playerHealth.isLose, 30);
		// At the moment of the loss the boss is still present; it must then be gone within six
		// seconds, along with the thrower.
		Assert.False(Road.IsDestroyBoss());
		Until(s, () => Road.IsDestroyBoss(), 6);
		Assert.Null(Session.Find<Human_WM>());
	}

	[Fact]
	public void CowHitsAStillPlayerMissesADodgingOneAndMirrorsTheControls()
	{
		using var s = QomBoss("Karaj");
		Until(s, () => Session.Find<Cow_Enamy>() != null, 40);
		var cow = Session.Find<Cow_Enamy>();
		s.R.Key(KeyCode.LeftArrow);
		// After the left press the car's x position reads 1, and the cow then takes a rider.
		Assert.Equal(1, CarPlayer.P.GetCarXPosition());
		Until(s, () => Riders == 2, 10);
		Until(s, () => cow.isRightFallow, 2);
		Until(s, () => !cow.isRightFallow, 5);
		// Once the cow follows again, a right press leaves the car at x position 0 and the rider
		// count still at 2 a second later.
		s.R.Key(KeyCode.RightArrow);
		Until(s, () => cow.isRightFallow, 3);
		s.R.Run(1);
		Assert.Equal(2, Riders);
		Assert.Equal(0, CarPlayer.P.GetCarXPosition());
	}
}
