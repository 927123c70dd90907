// Missions and daily challenges in the Game scene: progress in a run, kept across runs, progress bars to
// the UI, conditions and negations, cities and stars, the day's challenges, a new day and a missed day.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
	/// <summary>
	/// The current day's three challenges, in order.
	/// </summary>
	static MissionClass[] Daily() { var c = DailyChallengesManager.P.currentChallengSet; return new[] { c.challenge1, c.challenge2, c.challenge3 }; }
	/// <summary>
	/// Looks a mission up by name across every group and the daily set. Single throws if the name
	/// is missing or appears twice.
	/// </summary>
	static MissionClass M(string name) { return MissionManager.P.groupMissions.SelectMany(g => g.missionList).Concat(Daily()).Single(m => m.name == name); }
	/// <summary>
	/// The local time shifted by the given number of days, as the default ToString text.
	/// </summary>
	static string Day(double days) { return DateTime.Now.AddDays(days).ToString(); }

	[Fact]
	public void ProgressIsSavedLoadedAndShownOnTheAwardPanel()
	{
		using var s = new Session();
		s.Play(6);
		Assert.Equal(new[] { "d_coins_20", "d_powerup_1", "d_score_500" }, Daily().Select(m => m.name));
		float coins = M("coins_every_day").myValue, dailyCoins = M("d_coins_20").myValue;
		// The coins collected count the same toward the everyday mission and the daily coins
		// challenge.
		Assert.True(coins > 0 && dailyCoins == coins && !M("d_coins_20").missionIsSuccess);
		s.R.Quit();
		// Quit is what writes the daily value, under D_MYVAL_ followed by the mission name.
		Assert.Equal(dailyCoins, PlayerPrefs.GetFloat("D_MYVAL_d_coins_20"));
		s.R.Start("Game");
		s.Play(1);
		Assert.Equal(coins, M("coins_every_day").myValue);
		Assert.Equal(dailyCoins, M("d_coins_20").myValue);
		s.R.Send("CONNECTION_UI_TO_GAME_JS", "OpenAwardPanel");
		// A progress bar message is the name, a %, and the value divided by 1000; 250 coins would
		// read 0.25.
		Assert.True(s.Saw("ui: Mission_Set_Progressbar coins_every_day%" + (coins / 1000)));
		// Opening the award panel sends 13 progress bar messages.
		Assert.Equal(13, s.Count("ui: Mission_Set_Progressbar"));
	}

	[Fact]
	public void ConditionsBlockAndRestartProgressAndNegationsResetIt()
	{
		using var s = new Session();
		s.Play(6);
		MissionClass line = M("coins_off_line1"), all = M("coins_every_day"), noHit = M("score_no_hit");
		Assert.True(line.myValue > 0);
		s.R.Key(KeyCode.RightArrow);
		float held = line.myValue, total = all.myValue;
		CarPlayer.P.OnPickup("coin");
		Assert.Equal(held, line.myValue);
		Assert.Equal(total + 1, all.myValue);
		s.R.Key(KeyCode.LeftArrow);
		Assert.Equal(0, line.myValue);
		Assert.True(noHit.myValue > 0);
		CarPlayer.P.playerHealth.Hit();
		s.R.Run(0.1f);
		// A hit costs a life, and the no-hit score mission is expected to drop below 10.
		Assert.True(s.Saw("log: OnLoseLife") && noHit.myValue < 10);
	}

	[Fact]
	public void ReachingACityUnlocksItAndCountsItsStars()
	{
		using var s = new Session(saved: ("Resource_MultiPlayer", "1"));
		s.Play(1);
		// Polls once a second, up to 60 times, until city_1 succeeds. Reaching the city also
		// completes stars_3, which is saved as 1.
		for (int i = 0; i < 60 && !M("city_1").missionIsSuccess; i++) s.R.Run(1);
		Assert.True(s.Saw("ui: OnEndCity"));
		Assert.True(M("city_1").missionIsSuccess && M("stars_3").missionIsSuccess);
		Assert.Equal(1, PlayerPrefs.GetInt("MISSION_IS_SUCCESS_stars_3"));
	}

	[Fact]
	public void NewDayBringsItsSetAndAMissedDayResetsTheStreak()
	{
		// The first day is 3.1 days ago and the last play 0.1 days ago, so today is day 3, one
		// after the saved 2: a new day, with no absence.
		using (var s = new Session(saved: new[] { ("isCompeleteDailyChallenges", "1"), ("CurrentDayNum", "2"), ("DailyChallenges_FirstDay", Day(-3.1)), ("DailyChallenges_LastDay", Day(-0.1)) }))
		{
			s.Play();
			Session.Spawn("mag", 10);
			// A magnet and 20 coins at positions 14 to 71, in steps of 3, give enough play for all
			// three challenges within 17 s.
			for (int i = 0; i < 20; i++) Session.Spawn("c", 14 + 3 * i);
			s.R.Run(17);
			Assert.True(s.Saw("log: OnNewDay") && !s.Saw("OnDailyAbsent"));
			Assert.Equal(3, PlayerPrefs.GetInt("CurrentDayNum"));
			Assert.All(Daily(), m => Assert.True(m.missionIsSuccess && m.isDailyChallenge));
			Assert.True(M("daily_1").missionIsSuccess);
			// Day 6 picks the same set again: it starts over and can be won again.
			s.R.Quit();
			// Moving the first day back to 6.1 days ago makes today day 6.
			s.R.Pref("DailyChallenges_FirstDay", Day(-6.1));
			s.R.Start("Game");
			s.R.Run(0.1f);
			Assert.Equal(6, PlayerPrefs.GetInt("CurrentDayNum"));
			Assert.Equal(new[] { "d_coins_20", "d_powerup_1", "d_score_500" }, Daily().Select(m => m.name));
			Assert.All(Daily(), m => Assert.False(m.missionIsSuccess));
			s.Play(10);
			Assert.True(M("d_score_500").missionIsSuccess);
		}
		// The last play was two days ago, so a day was missed. OnDailyAbsent runs, the everyday
		// coins value drops from 50.5 to 0, and items_30 keeps its 10.5.
		using (var s = new Session(saved: new[] { ("CurrentDayNum", "0"), ("DailyChallenges_FirstDay", Day(-2)), ("DailyChallenges_LastDay", Day(-2)), ("MYVAL_coins_every_day", "50.5"), ("MYVAL_items_30", "10.5") }))
		{
			s.R.Run(0.1f);
			Assert.True(s.Saw("log: OnDailyAbsent") && !s.Saw("OnNewDay"));
			Assert.Equal(0, M("coins_every_day").myValue);
			Assert.Equal(10.5f, M("items_30").myValue);
		}
	}
}
