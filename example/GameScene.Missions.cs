// Missions and daily challenges: MissionManager's mission groups and DailyChallengesManager's three
// challenge sets with the day-to-set list.
using System.Linq;

public static partial class GameScene
{
	/// <summary>
	/// Every mission gets a single feedback of 100 coins. Condition, negation and extra default to
	/// None, None and 0, so most calls pass only a name, work type, key and value.
	/// </summary>
	static MissionClass Mission(string name, MissionWorkType work, KeyWords key, float value, Condition condition = Condition.None, NegateMission negate = NegateMission.None, float extra = 0)
	{
		return new MissionClass { name = name, workType = work, treeType = key, Value = value, condition = condition, negateMission = negate, extraValue = extra,
			feedBack = new[] { new MissionFeedBack { type = FeedBackType.Coin, Value = 100 } } };
	}

	/// <summary>
	/// Each challenge set bundles three missions and rewards one star for the whole set.
	/// </summary>
	static ChallengeSet Challenges(MissionClass c1, MissionClass c2, MissionClass c3)
	{
		return new ChallengeSet { challenge1 = c1, challenge2 = c2, challenge3 = c3, feedBack = new MissionFeedBack { type = FeedBackType.Star, Value = 1 } };
	}

	static partial void BuildMissions()
	{
		// This is a short local alias, because most missions are Collect_ ones.
		const MissionWorkType collect = MissionWorkType.Collect_;
		// There are three groups: Road with four missions, Trip with four, and Master with five.
		// The multiplier missions keep Value at 0 and carry the factor 2 in extraValue.
		missions.groupMissions = new[]
		{
			new GroupMission { groupName = "Road", missionList = new[] {
				Mission("items_30", collect, KeyWords.None, 30), Mission("powerups_2", collect, KeyWords.PowerUp, 2),
				Mission("magnet_1", collect, KeyWords.Magnet, 1), Mission("score_1000", collect, KeyWords.Score, 1000) } },
			new GroupMission { groupName = "Trip", missionList = new[] {
				Mission("city_1", MissionWorkType.Unlock_, KeyWords.City, 1), Mission("stars_3", collect, KeyWords.Star, 3),
				Mission("fly_5s", MissionWorkType.Time_, KeyWords.Fly, 5), Mission("multiplier_x2", MissionWorkType.Expeience_Multiplier_, KeyWords.None, 0, extra: 2) } },
			new GroupMission { groupName = "Master", missionList = new[] {
				Mission("missions_3", MissionWorkType.Complete_Mission, KeyWords.None, 3), Mission("daily_1", MissionWorkType.Complete_DailyChallenge, KeyWords.None, 1),
				Mission("coins_off_line1", collect, KeyWords.Coin, 100, Condition.Stay_Line1), Mission("score_no_hit", collect, KeyWords.Score, 5000, negate: NegateMission.LoseLife),
				Mission("coins_every_day", collect, KeyWords.Coin, 1000, negate: NegateMission.Daily_Absent) } },
		};
		// There are three sets, so every rndList entry must stay in 0..2. day*2%3 maps day 0 to 0,
		// day 1 to 2, day 2 to 1 and day 3 to 0 again. The cycle 0, 2, 1 repeats over all 366
		// days, and no value ever reaches 3.
		daily.challengeSetList = new[]
		{
			Challenges(Mission("d_coins_20", collect, KeyWords.Coin, 20), Mission("d_powerup_1", collect, KeyWords.PowerUp, 1), Mission("d_score_500", collect, KeyWords.Score, 500)),
			Challenges(Mission("d_items_50", collect, KeyWords.None, 50), Mission("d_fly_3s", MissionWorkType.Time_, KeyWords.Fly, 3), Mission("d_multiplier_x2", MissionWorkType.Expeience_Multiplier_, KeyWords.None, 0, extra: 2)),
			Challenges(Mission("d_magnet_1", collect, KeyWords.Magnet, 1), Mission("d_city_1", MissionWorkType.Unlock_, KeyWords.City, 1), Mission("d_coins_no_boss", collect, KeyWords.Coin, 50, Condition.Exist_Boss)),
		};
		// The set of each day number, for a year (the manager reads rndList[day]).
		daily.rndList = Enumerable.Range(0, 366).Select(day => day * 2 % 3).ToArray();
	}
}
