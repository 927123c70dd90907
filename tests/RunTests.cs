/*
 * Starts runs from the menu and checks the handoff to play. It also covers steering by arrows,
 * swipes, double taps and keys, the stored shield count, and the save-me revive and replay flow.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1, 2 and 6: starting a run from the menu, steering, revive and replay.
public class RunTests
{
	[Fact]
	public void StartGameHandsTheCarToTheChaseCameraAndTheRunScores()
	{
		using var s = new Session();
		s.R.Run(0.5f);
		var motor = CarPlayer.P.GetComponent<Car_Motor>();
		// Before Play the car motor is frozen. After Play the rider spine shows, the menu model
		// hides and the chase camera's point is the current one.
		Assert.True(motor.isFreez);
		s.Play();
		Assert.False(motor.isFreez);
		Assert.True(CarPlayer.P.rootSpine.gameObject.activeSelf);
		Assert.False(GameManager.P.mainModel.activeSelf);
		// Kit.Get fetches CameraCollection's currentCp by name for this comparison.
		Assert.Same(CarCamera_Cntrl.P.myCp, Kit.Get(CameraCollection.P, "currentCp"));
		float mileage = Chunk_Manager.P.GetMileage();
		int score = ScoreManager.P.GetScore();
		s.R.Run(3);
		Assert.True(Chunk_Manager.P.GetMileage() > mileage + 5);
		Assert.True(ScoreManager.P.GetScore() > score + 100);
		// Score 200 and nitro 0.1 must each have been sent at some point during the 3 s.
		Assert.True(s.Saw("ui: SetScore 200") && s.Saw("ui: NitroProgress 0.1"));
		Assert.False(GameManager.P.main3D.activeSelf);
	}

	[Fact]
	public void ArrowsSwipesAndTapsSteerJumpAndFire()
	{
		using var s = new Session().Play();
		var car = CarPlayer.P;
		var rider = car.char_2.GetComponent<Animator>();
		s.R.Key(KeyCode.LeftArrow);
		s.R.Key(KeyCode.LeftArrow);
		// Two left presses leave lane -1, and a right swipe then brings it back to 0.
		Assert.Equal(-1, car.GetCarXPosition());
		float sway = 0;
		// Records the peak of the rider's LR_W over 50 frames. After the 4 s below it must have
		// fallen under half that peak.
		for (int i = 0; i < 50; i++) { s.R.Run(0.02f); sway = Mathf.Max(sway, Mathf.Abs(rider.GetFloat("LR_W"))); }
		Assert.True(Chunk_Manager.P.GetSideOfsetPosition(car.transform.position, false) < -3.5f);
		Assert.True(sway > 0.01f);
		s.R.Swipe("right");
		Assert.Equal(0, car.GetCarXPosition());
		s.R.Swipe("up");
		Assert.Equal("jump", car.carAnimHelper.playing);
		s.R.Run(4);
		Assert.True(Mathf.Abs(rider.GetFloat("LR_W")) < sway / 2);
		s.R.DoubleTap("right");
		// A right double tap does not start nitro here. After 10 more seconds the left shift key
		// does.
		Assert.False(car.IsNitro());
		s.R.Run(10);
		s.R.Key(KeyCode.LeftShift);
		Assert.True(car.IsNitro());
		s.R.DoubleTap("left");
		Assert.True(car.IsShield());
		car.oill_timerR = 5;
		s.R.Key(KeyCode.LeftArrow);
		// With oil time set, steering is inverted: a left press moves the car to lane 1.
		Assert.Equal(1, car.GetCarXPosition());
	}

	[Fact]
	public void ShieldNeedsAStoredCount()
	{
		using var s = new Session(saved: ("Resource_Shield", "0")).Play();
		s.R.Key(KeyCode.LeftControl);
		Assert.False(CarPlayer.P.IsShield());
		// With no shields stored, the key only logs isShield.
		Assert.True(s.Saw("log: isShield"));
	}

	[Fact]
	public void SaveMeClearsNearbyActorsAndReplayStartsWithoutTheMenu()
	{
		using var s = new Session().Play();
		Session.Spawn("obs", 8);
		s.R.Run(2);
		// An obstacle 8 ahead ends the run within 2 s.
		Assert.True(s.Saw("ui: OnLose"));
		Assert.False(GameManager.P.isStartedGame);
		var near = Session.Spawn("cone", 30);
		var far = Session.Spawn("cone", 150);
		s.R.Send("GameManager", "OnSaveMe");
		s.R.Run(0.1f);
		// Of the cones at 30 and 150, save-me removes only the near one. The car blinks, and
		// health is back at 3.
		Assert.True(near == null && far != null && CarPlayer.P.IsBlinking());
		Assert.Equal(3, CarPlayer.P.playerHealth.health);
		float mileage = Chunk_Manager.P.GetMileage();
		s.R.Run(2);
		Assert.True(Chunk_Manager.P.GetMileage() > mileage + 3);
		s.R.Send("GameManager", "RePlayGame");
		s.R.Run(3);
		Assert.True(s.Saw("ui: OnReplayGame"));
		Assert.Same(CarCamera_Cntrl.P.myCp, Kit.Get(CameraCollection.P, "currentCp"));
		// Replay skips the menu. The chase camera's point is current at once, mileage grows, the
		// ReplayGame key is gone and music track 1 plays.
		Assert.True(GameManager.P.isStartedGame && Chunk_Manager.P.GetMileage() > 3);
		Assert.False(GameManager.P.mainModel.activeSelf);
		Assert.False(PlayerPrefs.HasKey("ReplayGame"));
		Assert.Equal(1, MusicManager.P.currentMusic);
	}
}
