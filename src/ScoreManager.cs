/*
 * Tracks the run score for the single instance held in P. Each Update reads nitro, flight and
 * score-boost states from CarPlayer. Once the game and tutorial allow it, it adds 50 points per
 * second times the combined multiplier, then pushes multiplier and score to the UI. OnEndCity
 * turns the final score gained since the previous city into stars and saves them.
 */
using UnityEngine;


[System.Serializable]
public class ScoreManager :MonoBehaviour{


	[System.NonSerialized]
	public static  ScoreManager P;





	private float score;
	
	
	public bool nitro_Score_Weight;
	
	public bool fly_Score_Weight;
	
	public int start_ScoreMultiplier;
	public int inGame_ScoreMultiplier;
	
	
	public int collect_Coins;




	public int doubleCoin = 1;
	


	public int _h;
	private float ____lastFinalScore;

	
	public virtual void Awake () {




		P=this;



		// score starts at _h and GetScore subtracts it, so the reported score counts only earned
		// points.
		score+=_h;
	}
	
	public virtual void CheackStarGame () {








		int _2X = CustomPlayerPrefs.GetInt("Resource_MultiPlayer",0);
		doubleCoin = CustomPlayerPrefs.GetInt("Resource_doubleCoin",1);




		if(_2X >0)
		{
			
			// Each start with a stored charge spends one charge and sets the start multiplier to
			// 5.
			CustomPlayerPrefs.SetInt("Resource_MultiPlayer",CustomPlayerPrefs.GetInt("Resource_MultiPlayer",0) - 1);
			CustomPlayerPrefs.Save();

			Debug.Log("Test");

		}




		start_ScoreMultiplier=_2X > 0 ? 5: 1;



		
	}
	
	
	public virtual void Update () {




		CONNECTION_UI_TO_GAME_JS._ScoreMultiPlayerHUD((int)GetMultiplier());



		nitro_Score_Weight=CarPlayer.P.IsNitro();
		fly_Score_Weight=CarPlayer.P.IsFlying();
		
		
		if(GameManager.P.IsStartedGame() && TutorialManager.P.isEnded){
			score+=Time.deltaTime*50*GetMultiplier();
			MissionManager.P.UpdateScore(GetScore());
		}
		
		
		CONNECTION_UI_TO_GAME_JS._SetScore(GetScore());



		
		// This is set after the score step, so each frame's score uses the previous frame's boost.
		if(CarPlayer.P.IsScore_8X())inGame_ScoreMultiplier=8;
		else	
		if(CarPlayer.P.IsScore_4X())inGame_ScoreMultiplier=4;
		else
		if(CarPlayer.P.IsScore_2X())inGame_ScoreMultiplier=2;
		else inGame_ScoreMultiplier=1;
		
		
	}
	
	
	
	
	
	public virtual int GetStartMultiplier () {
		
		return start_ScoreMultiplier;
	}
	
	public virtual float GetMultiplier () {
		
		float value=1;
		
		value*=(nitro_Score_Weight ? 2: 1);
		value*=(fly_Score_Weight ? 2: 1);
		
		// Example: nitro, flight, a start charge and a 4X boost give 2*2*5*4 = 80, or 4000 points
		// per second.
		value*=start_ScoreMultiplier*inGame_ScoreMultiplier;
		
		
		return value;
	}
	
	
	public virtual int GetScore () {
		
		return (int)(score-_h);
	}
	
	public virtual int GetFinalScore () {

		// Each coin counts 8 points: 10 coins with score 300 give 380.
		return collect_Coins*8+GetScore();

	}


	public virtual void CollectACoin () {
		
		collect_Coins++;
		
	}
	
	public virtual void CollectABagCoins () {
		
		collect_Coins+=50;
		
	}
	
	public virtual void CollectAChestCoins () {
		
		collect_Coins+=200;
		
	}
	
	public virtual void OnEndCity (Map_Node city) {
		
		


		
		// Only points earned since the last OnEndCity count, because the final score is recorded
		// at the end of each call.
		float fs=GetFinalScore()-____lastFinalScore;

		int star=0;

		// Strictly above score_satr3 earns 3, above score_satr2 earns 2, and anything else earns
		// 1; with limits 1000 and 2000, a score of 1500 earns 2.
		if(fs> city.score_satr3)star=3;
		else
		if(fs> city.score_satr2)star=2;
		else
			star=1;

		// An equal star count also passes. addStart is then 0, and HiScore keeps the higher score.
		if( CustomPlayerPrefs.GetInt("CityStar_"+city.name,0)<=star)
		{
			
			int addStart=star-CustomPlayerPrefs.GetInt("CityStar_"+city.name,0);

			for (int i = 1; i <= addStart; ++i) {
					MissionManager.P.Collect(KeyWords.Star);
			}

			if(fs>CustomPlayerPrefs.GetInt("HiScore_"+city.name,0))
				CustomPlayerPrefs.SetInt("HiScore_"+city.name,(int)fs);


			CustomPlayerPrefs.SetInt("Stars",CustomPlayerPrefs.GetInt("Stars",0)+addStart);
			CustomPlayerPrefs.SetInt("CityStar_"+city.name,star);




			CustomPlayerPrefs.Save();
			
			
			
			
			
			
			
			FXManager.P.Play("OpenCity.Game");
			
			
			
			
			
			// Expects cityName_Text to contain '#' and sends the segment after the first one.
			CONNECTION_UI_TO_GAME_JS._OnEndCity(city.cityName_Text.Split(new char[] {"#"[0]})[1],star);
			CONNECTION_UI_TO_GAME_JS._Refresh_Stars();
			
			
			
			
			
			
			
			
		}
		
		
		
		
		
		
		____lastFinalScore=GetFinalScore();
	}


}
