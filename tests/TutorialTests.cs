// The tutorial: on fresh prefs the first run is the tutorial node's lessons (left, right, shield, nitro),
// which gate the controls, show their hints, pause for nitro and shield and send the car back on a mistake.
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>Plays on until the text has been printed n times (at most a minute of frames).</summary>
	static void Until(Session s, string text, int n = 1)
	{
		for (int i = 0; i < 600 && s.Count(text) < n; i++) s.R.Run(0.1f);
		Assert.Equal(n, s.Count(text));
	}

	[Fact]
	public void FirstRunIsTheTutorialAndItsEndIsSaved()
	{
		using var s = new Session(tutorialDone: false);
		s.Play(1);
		Until(s, "ui: ToturialLeft");
		s.R.Swipe("left");
		Until(s, "ui: ToturialRight");
		s.R.Swipe("right");
		Until(s, "ui: ToturialTabLeft");
		Assert.Equal(0, Time.timeScale);
		s.R.DoubleTap("left");
		Assert.Equal(1, Time.timeScale);
		Assert.True(CarPlayer.P.IsShield());
		Until(s, "ui: ToturialTabRight");
		Assert.Equal(0, Time.timeScale);
		s.R.DoubleTap("right");
		Assert.True(CarPlayer.P.IsNitro());
		Assert.Equal(0, Chunk_Manager.P.GetMileage());
		s.R.Run(8);
		Assert.False(s.Saw("OnHit"));
		Assert.Equal("OK", PlayerPrefs.GetString("IsEndedTutorial"));
		Assert.True(Chunk_Manager.P.GetMileage() > 0 && ScoreManager.P.GetScore() > 0);
	}

	[Fact]
	public void LessonsGateTheControlsAndAMistakeSendsTheCarBack()
	{
		using var s = new Session(tutorialDone: false);
		s.Play(1);
		s.R.Key(KeyCode.LeftArrow);
		Assert.Equal(0, CarPlayer.P.GetCarXPosition());
		Until(s, "ui: ToturialLeft");
		s.R.Key(KeyCode.RightArrow);
		Assert.Equal(0, CarPlayer.P.GetCarXPosition());
		// No swipe: the car hits the obstacle, backs up to the lesson's start without losing a rider, and the hint comes again.
		Until(s, "log: OnHit");
		Assert.Equal(3, CarPlayer.P.playerHealth.health);
		Until(s, "ui: ToturialLeft", 2);
		s.R.Swipe("left");
		Until(s, "ui: ToturialRight");
		s.R.Swipe("right");
		Until(s, "ui: ToturialTabLeft");
		// The wrong double tap resumes play without a shield: the timeout trigger sends the car back to the pause.
		s.R.DoubleTap("right");
		Assert.Equal(1, Time.timeScale);
		Assert.False(CarPlayer.P.IsNitro() || CarPlayer.P.IsShield());
		Until(s, "ui: ToturialTabLeft", 2);
		Assert.Equal(2, s.Count("log: OnHit"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(PlayerPrefs.HasKey("IsEndedTutorial"));
		Assert.Equal(0, Chunk_Manager.P.GetMileage());
		// While the tutorial runs, a node's fork prefab comes from the tutorial node's own list.
		var node = Chunk_Manager.P.map.currentNode;
		var fork = TutorialManager.GetCurrentNode().chunk2WayPerfabs[0];
		node.chunk2WayPerfabs = new[] { fork, fork, fork, fork };
		for (int i = 0; i < 20; i++) Assert.Same(fork, node.GetRndChunk2WayPerfab());
	}
}
