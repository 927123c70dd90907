/*
 * Runs the daily challenge system, in which a set of three missions is chosen each day from
 * challengeSetList through rndList and the stored day number. _Start calls SetId and then Load.
 * Load records the first-day timestamp, detects a day change, resets the missions and calls
 * OnNewDay, reports an absence longer than 24 hours, then flags, starts and loads the current
 * three missions. Gameplay events such as update, collect, score and unlock reach only missions
 * not yet succeeded. Save writes the last-day timestamp that GetDayNum and GetDeltaHour read on
 * the next Load. SetId runs on whatever set currentChallengSet holds before Load reassigns it.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class DailyChallengesManager : MonoBehaviour
{
	[NonSerialized]
	public static DailyChallengesManager P = null;

	public ChallengeSet currentChallengSet;
	public ChallengeSet[] challengeSetList;

	/// <summary>
	/// Maps a day number to a set index, taken modulo challengeSetList.Length; with 5 sets, a value
	/// of 7 selects set 2.
	/// </summary>
	public int[] rndList;

	/// <summary>
	/// Guards OnCompleteDailyChalageFull so it fires at most once per day; OnNewDay clears it and
	/// Save persists it as 1 or 0.
	/// </summary>
	bool isCompeleteDailyChallenges = false;

	public virtual void Awake()
	{
		P = this;
	}

	public virtual void _Start()
	{
		SetId();
		Load();
	}


	public virtual void OnCommpleteMissionOfDailyChallenge(MissionClass  mc)
	{
		// The full-completion callback needs all three missions succeeded and the flag still
		// clear.
		if(!isCompeleteDailyChallenges &&
			currentChallengSet.challenge1.missionIsSuccess &&
			currentChallengSet.challenge2.missionIsSuccess &&
			currentChallengSet.challenge3.missionIsSuccess)
		{
			OnCompleteDailyChalageFull();
		}
		// Writes back the key's stored value, or 1 when the key is absent.
		CustomPlayerPrefs.SetInt("CommpleteMissionOfDailyChallenge", CustomPlayerPrefs.GetInt("CommpleteMissionOfDailyChallenge", 1));
		CustomPlayerPrefs.Save();
	}

	public virtual void OnCompleteDailyChalageFull()
	{
		isCompeleteDailyChallenges = true;
		MissionManager.P.OnCompleteDailyChalage();
	}

	public virtual void OnNewDay()
	{
		Debug.Log("OnNewDay");
		MissionManager.P.OnNewDay();
		currentChallengSet.challenge1.OnNewDay();
		currentChallengSet.challenge2.OnNewDay();
		currentChallengSet.challenge3.OnNewDay();

		isCompeleteDailyChallenges = false;

		// Reads CurrentDayNum, which Load writes just before calling OnNewDay, so the new set
		// follows the new day.
		currentChallengSet = challengeSetList[ rndList[CustomPlayerPrefs.GetInt("CurrentDayNum", 0)] % challengeSetList.Length];
	}

	public virtual void OnDailyAbsent()
	{
		Debug.Log("OnDailyAbsent");
		MissionManager.P.OnDailyAbsent();
		currentChallengSet.challenge1.OnDailyAbsent();
		currentChallengSet.challenge2.OnDailyAbsent();
		currentChallengSet.challenge3.OnDailyAbsent();
	}


	public virtual void Load()
	{
		// Makes an initial choice from the stored day, or day 0 when none is stored, so the reset
		// and absence calls below have a set to act on.
		currentChallengSet = challengeSetList[ rndList[CustomPlayerPrefs.GetInt("CurrentDayNum", 0)] % challengeSetList.Length];
		isCompeleteDailyChallenges = (CustomPlayerPrefs.GetInt("isCompeleteDailyChallenges", 0) != 0);

		// The first-day timestamp is written only once, and GetDayNum measures every day count
		// from it.
		if(!CustomPlayerPrefs.HasKey("DailyChallenges_FirstDay"))
		{
			CustomPlayerPrefs.SetString("DailyChallenges_FirstDay", DateTime.Now.ToString());
			CustomPlayerPrefs.Save();
		}

		// On a first run with no stored day, this always counts as a new day.
		if(!CustomPlayerPrefs.HasKey("CurrentDayNum") || GetDayNum() != CustomPlayerPrefs.GetInt("CurrentDayNum", -1))
		{
			SetAsDailyChallenge();
			// The resets act on the set chosen above, before OnNewDay may switch to another set.
			currentChallengSet.challenge1.Reset();	
			currentChallengSet.challenge2.Reset();	
			currentChallengSet.challenge3.Reset();	
			CustomPlayerPrefs.SetInt("CurrentDayNum", GetDayNum());
			OnNewDay();
		}


		// GetDeltaHour truncates to whole hours, so 25 hours away triggers the absence call and
		// exactly 24.9 hours does not.
		if(GetDeltaHour() > 24)
		{
			OnDailyAbsent();
		}


		// Runs again because OnNewDay may have swapped in a set whose missions are not yet flagged
		// as daily.
		SetAsDailyChallenge();
		currentChallengSet.challenge1.Start();
		currentChallengSet.challenge2.Start();
		currentChallengSet.challenge3.Start();
		currentChallengSet.challenge1.Load();	
		currentChallengSet.challenge2.Load();	
		currentChallengSet.challenge3.Load();	
	}


	public virtual void Save()
	{
		// Succeeded missions are skipped, so their saved state is not written again.
		if(!currentChallengSet.challenge1.missionIsSuccess) currentChallengSet.challenge1.Save();	
		if(!currentChallengSet.challenge2.missionIsSuccess) currentChallengSet.challenge2.Save();	
		if(!currentChallengSet.challenge3.missionIsSuccess) currentChallengSet.challenge3.Save();	

		// Because GetDayNum uses this timestamp, the day count only advances after a Save.
		CustomPlayerPrefs.SetString("DailyChallenges_LastDay", DateTime.Now.ToString());
		CustomPlayerPrefs.SetInt("isCompeleteDailyChallenges", ((isCompeleteDailyChallenges)?1:0));
		CustomPlayerPrefs.Save();
	}


	public virtual int GetDayNum()
	{
		// Gives whole days between the last save and the first day, parsed with the current
		// culture; a save 47 hours after the first day gives 1, and missing keys default to now,
		// which gives 0.
		return (DateTime.Parse(CustomPlayerPrefs.GetString("DailyChallenges_LastDay", DateTime.Now.ToString())) - DateTime.Parse(CustomPlayerPrefs.GetString("DailyChallenges_FirstDay", DateTime.Now.ToString()))).Days;
	}

	public virtual int GetDeltaHour()
	{
		// Truncates toward zero, so 23.9 hours gives 23.
		return (int)(DateTime.Now - DateTime.Parse(CustomPlayerPrefs.GetString("DailyChallenges_LastDay", DateTime.Now.ToString()))).TotalHours;  
	}



	
	public virtual int GetDayRndNumber()
	{
		// Indexes by the computed day with no modulo, unlike Load, which uses the stored
		// CurrentDayNum.
		return rndList[GetDayNum()];
	}

	void SetAsDailyChallenge()
	{
		currentChallengSet.challenge1.isDailyChallenge = true;	
		currentChallengSet.challenge2.isDailyChallenge = true;	
		currentChallengSet.challenge3.isDailyChallenge = true;	
	}


	public virtual void SetId()
	{
		if(!currentChallengSet.challenge1.missionIsSuccess) currentChallengSet.challenge1.SetId(1);	
		if(!currentChallengSet.challenge2.missionIsSuccess) currentChallengSet.challenge2.SetId(2);	
		if(!currentChallengSet.challenge3.missionIsSuccess) currentChallengSet.challenge3.SetId(3);	
	}

	public virtual void CallUpdate()
	{
		if(!currentChallengSet.challenge1.missionIsSuccess) currentChallengSet.challenge1.Update();	
		if(!currentChallengSet.challenge2.missionIsSuccess) currentChallengSet.challenge2.Update();	
		if(!currentChallengSet.challenge3.missionIsSuccess) currentChallengSet.challenge3.Update();	
	}

	public virtual void Collect(KeyWords collectKey)
	{
		if(!currentChallengSet.challenge1.missionIsSuccess) currentChallengSet.challenge1.Collect(collectKey);	
		if(!currentChallengSet.challenge2.missionIsSuccess) currentChallengSet.challenge2.Collect(collectKey);	
		if(!currentChallengSet.challenge3.missionIsSuccess) currentChallengSet.challenge3.Collect(collectKey);	
	}	

	public virtual void UpdateScore(int val)
	{
		if(!currentChallengSet.challenge1.missionIsSuccess) currentChallengSet.challenge1.UpdateScore(val);	
		if(!currentChallengSet.challenge2.missionIsSuccess) currentChallengSet.challenge2.UpdateScore(val);	
		if(!currentChallengSet.challenge3.missionIsSuccess) currentChallengSet.challenge3.UpdateScore(val);	
	}	

	public virtual void Unlock(KeyWords e)
	{
		if(!currentChallengSet.challenge1.missionIsSuccess) currentChallengSet.challenge1.Unlock(e);	
		if(!currentChallengSet.challenge2.missionIsSuccess) currentChallengSet.challenge2.Unlock(e);	
		if(!currentChallengSet.challenge3.missionIsSuccess) currentChallengSet.challenge3.Unlock(e);	
	}	

	/// <summary>
	/// Unlike the other forwarders, this one reaches all three missions whether or not they have
	/// succeeded.
	/// </summary>
	public virtual void OnLoseLife()
	{
		Debug.Log("OnLoseLife");
		currentChallengSet.challenge1.OnLoseLife();
		currentChallengSet.challenge2.OnLoseLife();
		currentChallengSet.challenge3.OnLoseLife();
	}
}

[Serializable]
public class ChallengeSet
{
	public MissionClass challenge1;
	public MissionClass challenge2;
	public MissionClass challenge3;

	public MissionFeedBack feedBack;

	
}
