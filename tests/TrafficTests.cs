/*
 * Tests place traffic with Session.Spawn at a road distance and side offset, then follow it over
 * run time. A car ahead moves forward in its lane, shows up in the actor list, and is removed once
 * far behind. Traffic reacts to what it meets: a car jumps an obstacle, and a bike in the player's
 * path costs a rider. Side and Ahead read an object's side offset and its distance to the player
 * through the chunk manager.
 */
using UnityEngine;
using Xunit;

public class TrafficTests
{
	static float Side(GameObject go) { return Chunk_Manager.P.GetSideOfsetPosition(go.transform.position, true); }
	static float Ahead(GameObject go) { return Chunk_Manager.P.GetItemDistanceToPlayer(go.transform.position); }

	[Fact]
	public void CarAheadKeepsItsLaneAndGoesWhenLeftBehind()
	{
		using var s = new Session().Play();
		var car = Session.Spawn("car", 25, -4);
		var ai = car.GetComponent<Car_AI>();
		float start = Chunk_Manager.P.PosToTime(car.transform.position, true);
		s.R.Run(1);
		Assert.Contains(ai, GameManager.P.actors);
		// In its first second the car covers 8 to 12 units of road time.
		Assert.InRange(Chunk_Manager.P.PosToTime(car.transform.position, true) - start, 8, 12);
		for (int i = 0; i < 4; i++) { Assert.InRange(Side(car), -4.3f, -3.7f); s.R.Run(1); }
		// After four more seconds the car is over 30 behind, and the full health of 3 shows the
		// player never hit it.
		Assert.True(Ahead(car) < -30, "left behind");
		Assert.Equal(3, CarPlayer.P.playerHealth.health);
		s.R.Run(1.1f);
		// Unity's == null is true for a destroyed object, so this checks the car was destroyed
		// within the extra 1.1 s.
		Assert.True(car == null, "gone when left behind");
		Assert.DoesNotContain(ai, GameManager.P.actors);
	}

	[Fact]
	public void TrafficJumpsOrDriftsOnWhatItHits()
	{
		using var s = new Session().Play();
		var car = Session.Spawn("car", 60, 4);
		Session.Spawn("obsj", 64, 4);
		var drifter = Session.Spawn("car", 90, 0);
		Session.Spawn("jmp", 94, 0);
		var bike = Session.Spawn("bike", 120, 0);
		Session.Spawn("jmp", 123, 0);
		// Between lanes, on the road lines at -2 and 2, traffic keeps its offset.
		var halfCar = Session.Spawn("car", 40, -2);
		var halfBike = Session.Spawn("bike", 30, 2);
		s.R.Run(0.5f);
		// The car reaches the obstacle placed 4 ahead of it in its lane and is jumping half a
		// second in.
		Assert.True(car.GetComponent<Car_AI>().animator.GetBool("jump"));
		s.R.Run(0.5f);
		Assert.False(car.GetComponent<Car_AI>().animator.GetBool("jump"));
		Assert.InRange(Side(car), 3.7f, 4.3f);
		// Abs allows the drifter to end near either side offset of 4.
		Assert.InRange(Mathf.Abs(Side(drifter)), 3.5f, 4.5f);
		Assert.InRange(Mathf.Abs(Side(bike)), 3, 5);
		Assert.InRange(Side(halfCar), -2.3f, -1.7f);
		Assert.InRange(Side(halfBike), 1.5f, 2.5f);
	}

	[Fact]
	public void PlayerHittingTrafficLosesARiderAndTheBikeGoes()
	{
		using var s = new Session().Play();
		var bike = Session.Spawn("bike", 25, 0);
		s.R.Run(2.5f);
		// The bike placed at offset 0 is gone within 2.5 s, and health drops from 3 to 2.
		Assert.True(bike == null);
		Assert.Equal(2, CarPlayer.P.playerHealth.health);
	}
}
