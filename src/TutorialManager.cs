/*
 * Runs a scripted driving tutorial through a static singleton P and a static step index into the
 * serialized tutorials array. Trigger methods called from outside move the tutorial along.
 * OnEndTrigger advances the step and repositions the car, and OnActionTrigger shows that step's
 * hint and may pause time. OnHit and OnBackTrigger replay a step, and OnTimeoutTrigger punishes a
 * missed nitro or shield. The Can* queries read the current step's permissions, but only after an
 * action trigger has armed eCntrl. Completion is stored in CustomPlayerPrefs so later sessions
 * skip the tutorial.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public partial class TutorialManager : MonoBehaviour
{

    static  public  TutorialManager P;	

	[System.Serializable]
	enum Tutorial_TimeOutCheck
	{
		None,
		Shield,
		Nitro
	}
	
	[System.Serializable]
	enum Tutorial_UI
	{
		none,
		swipeLeft,
		swipeRight,
		swipeUp,
		swipeDown,
		leftTap,
		rightTap,
		nitro,
		shield
	}
	
		
	[System.Serializable]
	private class TutorialClass
	{
		/// <summary>
		/// -100 is a sentinel meaning "leave the car where it is". The constructor sets it here,
		/// and OnEndTrigger and _A2 test for it.
		/// </summary>
		public float 				start_x_Postion;
		public float				defaultPostionByAgainTrigger;
		
		public bool					canMoveToLeft;
		public bool					canMoveToRight;
		public bool					canJump;
		public bool					canNitro;
		public bool					canShield;
			
		public bool					stopGame;

		public Tutorial_UI			action_UI;	
		public Tutorial_TimeOutCheck timeOut_Check;
		
		public TutorialClass()
		{
			start_x_Postion = -100;
		}
		
	}

	public 	Map_Node 	tutorialNode;
	[SerializeField] TutorialClass[] tutorials;
	[SerializeField] TutorialClass tutorialD;
	public 	int 		partId;
	/// <summary>
	/// Shared by all the static methods. When it is -1, the Can* methods read tutorialD instead of
	/// tutorials.
	/// </summary>
	static  public	int	step ;
	

	public 	bool		isEnded;
	static bool			isStartTrigger;

	/// <summary>
	/// Armed by OnEndTrigger and OnBackTrigger and cleared by OnActionTrigger, so each step's hint
	/// is shown once per arming.
	/// </summary>
	static	bool		actionTriggerF;
	/// <summary>
	/// False until the first OnActionTrigger, so every Can* query returns false before any hint has
	/// been shown.
	/// </summary>
	static 	bool		eCntrl;
	static	public	bool		eHit;	
	

	public void Awake ()
	{
		P = this;		
		step  = 0;
		eHit = true;
		isStartTrigger = false;		
		// True only when the stored flag is exactly "OK", the value OnEndTutorial writes.
		isEnded  =(CustomPlayerPrefs.GetString("IsEndedTutorial","no") != "OK")?false : true ;
	}

	
	public void  Start ()
	{
		step  = 0;
		eCntrl = false;
	}	
	
	
	/// <summary>
	/// Undoes the pause set by OnActionTrigger, but only for nitro and shield steps while time is
	/// stopped.
	/// </summary>
	static public void  OnHideUI ()
	{
		if (!P.isEnded && Time.timeScale == 0)
		{
			if(
					P.tutorials[step].action_UI == Tutorial_UI.nitro
				||	P.tutorials[step].action_UI == Tutorial_UI.shield
			)
			{			
				Time.timeScale = 1;
				CONNECTION_UI_TO_GAME_JS._ToturialHideUI();
			}
		}
	}
	static public void  OnHit ()
	{
		// Lets only one hit through until OnBackTrigger or OnEndTrigger sets eHit again.
		if (!eHit )
		{
			return;
		}
		eHit = false;				
		
		Debug.Log("OnHit");
		
		// The coroutine is started by name, so renaming _A2 would make this call fail silently.
		P.StartCoroutine("_A2",P.tutorials[step] );
	}

	
	static public void  OnBackTrigger ()
	{
		Debug.Log("OnBackTrigger");
		eHit = true ;
		OnLoadTutorial(P.tutorials[step] );
		actionTriggerF = true ;
	}	
	static public void  OnActionTrigger ()
	{

		if ( actionTriggerF )
		{
				if(P.tutorials[step].action_UI == Tutorial_UI.swipeLeft)
					{
					    CONNECTION_UI_TO_GAME_JS._ToturialLeft();
					}
				else
				if(P.tutorials[step].action_UI == Tutorial_UI.swipeRight)
					{
					    CONNECTION_UI_TO_GAME_JS._ToturialRight();					
					}	
				else
				if(P.tutorials[step].action_UI == Tutorial_UI.swipeUp)
					{
					    CONNECTION_UI_TO_GAME_JS._ToturialJump();					
					}	
				else
				if(P.tutorials[step].action_UI == Tutorial_UI.leftTap)
					{
					    CONNECTION_UI_TO_GAME_JS._ToturialTabLeft();					
					}	
				else
				if(P.tutorials[step].action_UI == Tutorial_UI.rightTap)
					{
					    CONNECTION_UI_TO_GAME_JS._ToturialTabRight();					
					}		
				else
				if(P.tutorials[step].action_UI == Tutorial_UI.nitro)
					{
					    CONNECTION_UI_TO_GAME_JS._ToturialDoubleTabRight();					
					}						
				else
				if(P.tutorials[step].action_UI == Tutorial_UI.shield)
					{
					    CONNECTION_UI_TO_GAME_JS._ToturialDoubleTabLeft();					
					}						
			
				// Pausing here freezes the game until OnHideUI sets timeScale back to 1.
				if ( P.tutorials[step].stopGame )
				{
					Time.timeScale = 0;
				}
				actionTriggerF = false;
				eCntrl = true ;
		}
	}


	/// <summary>
	/// When the step expects nitro or shield and the player is not using it, the player's health
	/// component performs the tutorial step-back action.
	/// </summary>
	static public void  OnTimeoutTrigger ()
	{
		if(
			P.tutorials[step].timeOut_Check == Tutorial_TimeOutCheck.Nitro 
			&& CarPlayer.P.IsNitro() == false 
		)
		{
			CarPlayer.P.playerHealth.TutotialBackAct_NO_SHAKE();
		}
		else
		if(
			P.tutorials[step].timeOut_Check == Tutorial_TimeOutCheck.Shield 
			&& CarPlayer.P.IsShield() == false 
		)
		{
			CarPlayer.P.playerHealth.TutotialBackAct_NO_SHAKE();
		}
		
	}
	
	
	static public void  OnEndTrigger ()
	{		
		actionTriggerF = true ;
		// The first call only marks the start and keeps step 0. Each later call advances it, so
		// with 3 tutorials the calls give steps 0, 1, 2, and the fourth call ends the tutorial.
		if ( ! isStartTrigger  )
		{
			isStartTrigger = true ;
		}
		else
		{
			step ++;
		}
		
		if ( step >= P.tutorials.Length )
		{
			OnEndTutorial();
		}
		else
		{
			eHit = true ;
			OnLoadTutorial(P.tutorials[step] );	

			if( P.tutorials[step].start_x_Postion != -100 )
			{
				CarPlayer.P.SetCarXPosition(P.tutorials[step].start_x_Postion);
			}
		}
	}

	static public void  OnEndTutorial ()
	{		
		P.isEnded = true ;
		// Writes "OK" only when the stored value is the default "no". The write does not depend on
		// P.isEnded.
		if (CustomPlayerPrefs.GetString("IsEndedTutorial","no") == "no")
		{
			CustomPlayerPrefs.SetString("IsEndedTutorial","OK");
			CustomPlayerPrefs.Save();	
		}
	}
		
	static void OnLoadTutorial ( TutorialClass c)
	{
	}

    static void A1(TutorialClass c)=> P.StartCoroutine("_A2",c );
	
	IEnumerator _A2 ( TutorialClass c)
	{
		if ( c.defaultPostionByAgainTrigger != -100 )
		{
			// Waits 0.4 s before moving the car back to the step's replay position, unless that
			// position holds the -100 sentinel.
			yield return new WaitForSeconds(0.4f);

			CarPlayer.P.SetCarXPosition(c.defaultPostionByAgainTrigger);
		}
	}
	


	static public bool  CanJump ()
	{
		return (( step != -1 )? P.tutorials[step].canJump : P.tutorialD.canJump ) && eCntrl;
	}

	static public bool  CanLeft ()
	{
		return (( step != -1 )? P.tutorials[step].canMoveToLeft : P.tutorialD.canMoveToLeft ) && eCntrl;
	}

	static public bool  CanRight ()
	{
		return (( step != -1 )? P.tutorials[step].canMoveToRight : P.tutorialD.canMoveToRight ) && eCntrl;
	}
	
	static public bool  CanNitro ()
	{
		return (( step != -1 )? P.tutorials[step].canNitro : P.tutorialD.canNitro ) && eCntrl;
	}

	static public bool  CanShield ()
	{
		return (( step != -1 )? P.tutorials[step].canShield : P.tutorialD.canShield ) && eCntrl;
	}


	static public bool  IsEnded ()
	{
		return IsExitsP() && P.isEnded;
	}

	
	static public Map_Node GetCurrentNode ()
	{	
		return  P != null  ? P.tutorialNode : null;
	}

	static public int  GetPartId ()
	{		
		// Post-increment: if partId is 5, this returns 5 and leaves 6. It returns 0 when no
		// instance exists.
		return  IsExitsP() ? ( P.partId ++ ) : 0;
	}
	
	static public bool  IsExitsP ()
	{
		return P!= null ;
	}
	
}
