/*
 * Declares the serializable enums that other code uses as shared constants: actor kinds, mission
 * conditions, feedback kinds, item and action keywords, mission work types and mission negations.
 * None of them holds logic of its own.
 */
using UnityEngine;



[System.Serializable]
public enum actorType
{
	Player ,
	Computer  ,
	Enamy ,
	HendonePartabKon  ,
	KamioneChob  ,
	MotorSavarPostchi   ,
	KharSavar 
}
[System.Serializable]
public enum Condition 
{
	 None  ,
	 Stay_Line1  ,
	 Stay_Line2  ,
	 Stay_Line3  ,
	 Stay_Active_Gun  ,
	 Stay_Active_Fly ,
	 Stay_Active_Nitro  ,
	 Exist_Boss ,
	Start_ScoreMultiplier_B5 ,
	Stay_Active_Powerup,
	Stay_Line ,
	Unlock_3Stars
}

[System.Serializable]
public enum FeedBackType
{
	Score,
	Coin,
	SaveMe,
	Shield,
	Star
}

/// <summary>
/// Members take integer values in declaration order, starting at 0 with None. Unity stores enum
/// fields as these integers, so inserting or reordering members shifts the meaning of values
/// already saved in scenes and prefabs.
/// </summary>
[System.Serializable]
public enum KeyWords
{
	None ,
	Play ,
	Lose ,
	Jump ,
	MoveLeft ,
	MoveRight ,
	Destroy ,
	Coin ,
	Chest_coin ,
	Bag_coin ,
	Star ,
	Fly ,
	SaveMe ,
	Nitro ,
	Shield ,
	PowerUp,
	Wing ,
	Magnet ,
	Weapon ,
	Score_2X ,
	Score_4X ,
	Score_8X ,
	Petrol ,
	Gun,
 	WhiteDiamond ,
	PurpleDiamond ,
	BlackDiamond ,
	Souvenier ,
	Score,
	BadLuck ,
	Slow ,
	Oil,
	Car,
	Outfit ,
	City ,
	MagicLamp,
	Score_5x,
	Score_Multiplier
}

[System.Serializable]
public enum MissionWorkType
{
		None,
		Timer,
		Collect_,
		Unlock_,
		Time_,
		Complete_Mission ,
		Complete_DailyChallenge ,
		Experience_ ,
		Expeience_Multiplier_ ,
		Action_ ,
		Action_Buy_ ,
		Action_Destroy,
		Use_ ,
		Beat_Highscore ,
		Spend_Coin ,
		Spend_Star ,
		Upgrade_Items_ ,
		WeeklyChallenge_,
		TotalLeaderboard_
}
	
	
[System.Serializable]
public enum NegateMission
{
	None,	
	Daily_Absent,
	Collect_PowerUp,
	Collect_Coin,
	Collect_ScoreMultiplier,	
	LoseLife,
	Action_Jump
}
