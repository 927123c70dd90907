/*
 * Tracks one mission's progress. Game events come in through Collect, Unlock, OnBuyItem, Update
 * and similar handlers; they raise myValue, and CheakMissionSucess compares it with Value. Success
 * sets missionIsSuccess, stores it through CustomPlayerPrefs, and reports to MissionManager or
 * DailyChallengesManager. The flag conditionSate gates most handlers: while it is true they return
 * early. The constructor sets it true, Start clears it only for Condition.None, and UpdateScore
 * recomputes it from condition. negateMission names events that reset myValue to zero.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionClass  {

	public string name;
	public MissionWorkType workType;
	public Condition condition;
	public bool inOneRun;
	public bool exact;
	
	public float Value;
	public float extraValue;
	public KeyWords treeType;
	public NegateMission negateMission;
	
	public string feedbackDialogue;
	
	public MissionFeedBack[] feedBack;
	
	int id;
	public float myValue;
	/// <summary>
	/// Score offset for score missions. OnNegativeMission adds the current progress to it, and
	/// Update subtracts it from the live score, so counting restarts from the score at the reset.
	/// </summary>
	float myValueTemp =  0;

	public bool missionIsSuccess;
	[HideInInspector]
	public bool isDailyChallenge;
	
	/// <summary>
	/// While true, Collect (after its negate check), Unlock, Update, CmpeleteAMission, OnLoseLife
	/// and OnDailyAbsent do nothing; OnBuyItem, OnEndGame and OnChangeRank ignore it.
	/// </summary>
	bool conditionSate =  true;
	
	virtual public void Start()
	{
		if(condition == Condition.None)
			conditionSate =false;
	}
	virtual public void SetId(int i)
	{
		id =i;
	}
    
	virtual public void Collect(KeyWords collectKey)
	{
		// The negate check runs before the conditionSate gate, so a negating pickup resets
		// progress even while counting is gated.
		if((negateMission == NegateMission.Collect_Coin && collectKey == KeyWords.Coin) || (negateMission == NegateMission.Collect_ScoreMultiplier && IsMultiplier(collectKey)) || (negateMission == NegateMission.Collect_PowerUp && IsPowerUp(collectKey)))
			OnNegativeMission();

		if(conditionSate)
			return;
		
		
		if(workType == MissionWorkType.Collect_)
		{
			// treeType None counts any of the collectible keys, PowerUp counts any of the power-up
			// keys, and any other treeType counts only that exact key.
			if(treeType == KeyWords.None)
			{
				if(IsCollectible(collectKey))
				{
					myValue ++;
					CheakMissionSucess();
				}
			}else if(treeType == KeyWords.PowerUp)
			{
				if(IsPowerUp(collectKey))
				{
					myValue ++;
					CheakMissionSucess();
				}
			}else if(collectKey == treeType)
            {
                // A coin adds ScoreManager.P.doubleCoin; any other key that matches treeType adds 1.
                if(treeType==KeyWords.Coin)
                    myValue +=ScoreManager.P.doubleCoin;
                else
                    myValue ++;
                CheakMissionSucess();
            }
		}
	}
	void CheakMissionSucess()
	{
		// Exact missions never succeed here; only OnEndGame completes them, and only when myValue
		// equals Value.
		if(myValue >= Value && !exact)
		{
			MissionIsSucsess();
			OnFeedBack();
		}
	}
	virtual public void Unlock(KeyWords e)
	{
		if(conditionSate)
			return;
		if(workType == MissionWorkType.Unlock_ && e == treeType)
		{
			myValue ++;
			CheakMissionSucess();
		}
	}
	virtual public void CompleteADailyChalage()
	{
		if(conditionSate)
			return;
		if(workType == MissionWorkType.Complete_DailyChallenge)
		{
			myValue ++;
			CheakMissionSucess();
		}
	}
	virtual public void SyncToUI()
	{
		if(CONNECTION_UI_TO_GAME_JS.P != null)
			CONNECTION_UI_TO_GAME_JS._MissionSetProgressbar(name,GetProgress01());
	}
	virtual public void CmpeleteAMission()
	{
		if(conditionSate)
			return;
	
		if(workType == MissionWorkType.Complete_Mission)
		{
			myValue ++;
			CheakMissionSucess();
		}
	}
	virtual public void Update()
	{
		if(conditionSate)
			return;
		
		if(workType == MissionWorkType.Collect_ && treeType == KeyWords.Score)
		{
			// Example: score 300 with offset 0 gives progress 300. A negate event moves the offset
			// to 300, so a later score of 500 gives progress 200.
			myValue  = ScoreManager.P.GetScore() - myValueTemp;
			CheakMissionSucess();
		}
		
		if(workType == MissionWorkType.Time_ && treeType == KeyWords.Fly && CarPlayer.P.IsFlying())
		{
			myValue +=  Time.deltaTime;
			CheakMissionSucess();
		}else if(workType == MissionWorkType.Expeience_Multiplier_ && ScoreManager.P.GetMultiplier() == extraValue)
		{
			OnFeedBack();
			MissionIsSucsess();
		}
	}
	virtual public void UpdateScore(int val)
	{
		// Always true, so the check below tests whether conditionSate was true before this call.
		var tempCondition =  true;
		if(workType == MissionWorkType.Collect_ && treeType == KeyWords.Score)
				CheakMissionSucess();
		
		// Stay_Line1, Stay_Line2 and Stay_Line3 match car x positions 1, 0 and -1.
		if((condition == Condition.Stay_Line1 && CarPlayer.P.GetCarXPosition () == 1 )||(condition== Condition.Stay_Line2 && CarPlayer.P.GetCarXPosition () == 0 )||(condition== Condition.Stay_Line3 && CarPlayer.P.GetCarXPosition () == -1 )||
			(condition == Condition.Exist_Boss && !Chunk_Manager.P.IsDestroyBoss() )||(condition== Condition.Start_ScoreMultiplier_B5 && ScoreManager.P.GetStartMultiplier() >= 5)||
			(condition== Condition.Stay_Active_Powerup && CarPlayer.P.IsPowerUp() )||(condition== Condition.Stay_Active_Fly && CarPlayer.P.IsFlying() )||
			(condition== Condition.Stay_Active_Gun && CarPlayer.P.IsWeapon() )||(condition== Condition.Stay_Active_Nitro && CarPlayer.P.IsNitro()))
		{
			conditionSate =true;
		}else
		{
			// Progress resets only on the change from met to unmet; further calls while still
			// unmet leave it alone.
			if(conditionSate == tempCondition)
				OnNegativeMission();
			
			conditionSate =false;
		}
		
	}
	virtual public void OnUpdateStar(int count)
	{
		if(conditionSate)
			return;
	}
	virtual public void OnDailyAbsent()
	{
		if(conditionSate)
			return;
		
		if(negateMission == NegateMission.Daily_Absent)
			OnNegativeMission();
	}
	virtual public void OnNewDay()
	{
		if(conditionSate)
			return;
	}
	virtual public void OnBuyItem(KeyWords item)
	{
		// Buy counting ignores conditionSate.
		if(workType == MissionWorkType.Action_Buy_ && treeType == item)
		{
			myValue ++;
			CheakMissionSucess();
		}
	}
	virtual public void OnLoseLife()
	{
		if(conditionSate)
			return;
		
		if(negateMission == NegateMission.LoseLife)
			OnNegativeMission();
	}
	virtual public void OnEndGame()
	{
		// Exact missions are settled at game end: myValue must equal Value, with no overshoot.
		if(exact && myValue == Value)
		{
			OnFeedBack();
			MissionIsSucsess();
		}
	}
	virtual public void OnChangeRank(int i)
	{

		// Succeeds when the rank lies between Value and extraValue inclusive. For example, Value 1
		// and extraValue 10 accept ranks 1 to 10.
		if(workType == MissionWorkType.TotalLeaderboard_ && Value <= i  &&  extraValue >= i)
		{
			OnFeedBack();
			MissionIsSucsess();
		}
	}


	static bool IsCollectible(KeyWords t)
	{
		return t == KeyWords.BlackDiamond || t == KeyWords.PurpleDiamond || t == KeyWords.WhiteDiamond || t == KeyWords.Chest_coin || t == KeyWords.Bag_coin ||t == KeyWords.Coin|| t == KeyWords.Magnet||
		t == KeyWords.Score_2X || t == KeyWords.Score_4X || t == KeyWords.Score_8X || t== KeyWords.Shield || t== KeyWords.Wing || t== KeyWords.SaveMe|| t== KeyWords.Weapon || t== KeyWords.Petrol || t== KeyWords.Souvenier;
	}
	static bool IsPowerUp(KeyWords t)
	{
		return t== KeyWords.Wing || t== KeyWords.Magnet || t== KeyWords.Weapon || t == KeyWords.Score_2X || t == KeyWords.Score_4X || t == KeyWords.Score_8X;
	}
	static bool IsMultiplier(KeyWords t)
	{
		return t== KeyWords.Score_2X || t== KeyWords.Score_4X|| t == KeyWords.Score_8X ;
	}
	
	virtual public void Save()
	{
		// Progress of an inOneRun mission is not stored, and Load leaves its in-memory value
		// untouched.
		if(!inOneRun)
		CustomPlayerPrefs.SetFloat((!isDailyChallenge?string.Empty:"D_")+"MYVAL_" +name,myValue );
	}
	virtual public void Load()
	{
		// Keys get a "D_" prefix for daily challenges; a stored 1 means success, and a missing key
		// reads as 0, which means not yet successful.
		missionIsSuccess = CustomPlayerPrefs.GetInt((!isDailyChallenge?string.Empty:"D_")+"MISSION_IS_SUCCESS_" +name,0)==0?false:true;
		if(!inOneRun)
			myValue =CustomPlayerPrefs.GetFloat((!isDailyChallenge?string.Empty:"D_")+"MYVAL_" +name,0);
	}
	virtual public void Reset()
	{
		myValue = 0;
		missionIsSuccess = false;
		// Reset writes both keys even for inOneRun missions.
		CustomPlayerPrefs.SetFloat((!isDailyChallenge?string.Empty:"D_")+"MYVAL_" +name,myValue );
		CustomPlayerPrefs.SetInt((!isDailyChallenge?string.Empty:"D_")+"MISSION_IS_SUCCESS_" +name,0 );
	}
	void OnNegativeMission()
	{
		// For score missions the progress is folded into myValueTemp first, so the next Update
		// measures from the current score.
		if(workType == MissionWorkType.Collect_ && treeType == KeyWords.Score)
			myValueTemp += myValue;
		myValue =  0 ;
	}
	void MissionIsSucsess()
	{
		missionIsSuccess = true;
		Debug.Log(name + " is success " + name);
		missionIsSuccess =  true;
		CustomPlayerPrefs.SetInt((!isDailyChallenge?string.Empty:"D_")+"MISSION_IS_SUCCESS_" +name,missionIsSuccess?1:0 );
		CustomPlayerPrefs.Save ();
		// A Complete_Mission mission does not report to MissionManager.OnCompeleteMission; daily
		// challenge missions report to DailyChallengesManager instead.
		if(!isDailyChallenge)
		{
			if(workType != MissionWorkType.Complete_Mission)
				MissionManager.P.OnCompeleteMission(this);
		}
		else
			DailyChallengesManager.P.OnCommpleteMissionOfDailyChallenge(this);
	}
	void OnFeedBack()
	{
		// Only logs each entry; feedBack is read without a null check, so it must be assigned.
		for(var i =0 ;i < feedBack.Length;i++ )
		{
			if(!isDailyChallenge)
				Debug.Log("Feed back " + feedBack[i].Value + " " + feedBack[i].type);
			else
				Debug.Log("Daily challenge feed back " + feedBack[i].Value + " " + feedBack[i].type);
		}

	}
	virtual public float  GetProgress01()
	{
		// Example: myValue 3 and Value 10 give 0.3. A successful mission gives 1, and zero
		// progress gives 0.
		return missionIsSuccess?1: myValue !=0?myValue / Value:0;
	}
	
	public MissionClass ()
	{
		// Starts gated; Start lifts the gate only for missions with no condition.
		conditionSate =true;
 	}
}
