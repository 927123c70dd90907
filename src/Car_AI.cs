/*
 * Drives one car each frame through the AI_Base hooks, either from player swipes and keys or as an
 * automatic lane follower, by passing gas and steering values to the Car_Motor on the same object.
 * _OnStart fetches the components, then startP picks a behaviour from aiType. Enamy and
 * KamioneChob cars also run a coroutine that places the car ahead of a tagged actor, chases it,
 * then speeds off and destroys itself. sidePosition holds the target lane, and two 0..1 weights
 * ramp forward and reverse gas. ProcessForDestroy runs about once a second to remove cars left far
 * behind the player.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Car_AI : AI_Base
{
	public actorType aiType;
	Car_Motor carMotor;
	CarPlayer carPlayer;

	bool isStartEngine;
	
	public string enamyTag;
	
	/// <summary>
	/// A 0..1 ramp that scales player gas; _OnUpdate eases it up while the engine is started and
	/// down otherwise.
	/// </summary>
	float startEngineWeight = 0;
	
	public Animator animator;
	public float defaultSpeed = 70;

	public bool gotoBack = false;
	/// <summary>
	/// A 0..1 ramp for reverse gas, subtracted from player gas while gotoBack is set.
	/// </summary>
	float gotoBackWeight = 0;

	/// <summary>
	/// These are two cascaded smoothing stages for steering; the player uses both, while other cars
	/// copy the first into the second.
	/// </summary>
	float _wheelSreerPlayer_Smooth;
	float _wheelSreerPlayer_Smooth2;
	/// <summary>
	/// This is the target lane, kept in -1..1 by the clamps in Process; multiplied by 4 it gives
	/// the side offset to steer toward.
	/// </summary>
	float sidePosition = 0;
	
	public override void _OnStart ()
	{
		// carMotor must be found here before startP runs, because most methods call into it.
		carMotor = GetComponent(typeof(Car_Motor)) as Car_Motor;
		carPlayer = GetComponent(typeof(CarPlayer)) as CarPlayer;

		startP();
	}
	
	public virtual void startP ()
	{
		if(aiType == actorType.Player)
			return;
		if(aiType == actorType.Enamy)
		{
			StartEngine();
			StartCoroutine(process_neysan_hendone());
		}
		else if(aiType == actorType.KamioneChob)
		{
			StartEngine();
			StartCoroutine(process_kamione_chob());
		}
		else
		{
			// Traffic keeps the side offset it spawns at, so it does not swerve on its first frame.
			sidePosition = Chunk_Manager.P.GetSideOfsetPosition(transform.position, true) / 4;
			StartEngine();
		}
	}

	public override void  _OnUpdate ()
	{
		Process();
		
		// ProcessForDestroy is scheduled only when none is pending, so the distance check runs
		// about once a second, not every frame.
		if(!IsInvoking("ProcessForDestroy"))
			Invoke("ProcessForDestroy", 1);
		
		// The lerp aims past 1 (or below 0) and is then clamped, so the weight really reaches its
		// end value. At 60 fps the first step from 0 is (1.1 - 0) * 0.8 / 60 ≈ 0.015.
		if(isStartEngine && !gotoBack)
			startEngineWeight = Mathf.Clamp01(Mathf.Lerp(startEngineWeight, 1.1f, Time.deltaTime * 0.8f));
		else 
			startEngineWeight = Mathf.Clamp01(Mathf.Lerp(startEngineWeight, -0.1f, Time.deltaTime * 1.5f));
		
		if(gotoBack)
			gotoBackWeight = Mathf.Clamp01(Mathf.Lerp(gotoBackWeight, 1.1f, Time.deltaTime * 6));
		else 
			gotoBackWeight = Mathf.Clamp01(Mathf.Lerp(gotoBackWeight, -0.1f, Time.deltaTime * 3));
		
		// The integer Random.Range excludes its maximum, so the next call comes 3 or 4 seconds
		// later.
		if(aiType == actorType.KamioneChob && !IsInvoking("_vocalKamionChob"))
			Invoke("_vocalKamionChob", Random.Range(3, 5));
	}

	public virtual void _vocalKamionChob ()
	{
		VocalManager.P.Play("BossKamion", "All");
	}
	
	public virtual void StartEngine ()
	{
		// Starting the engine also cancels reverse, so gas ramps up from the current
		// startEngineWeight.
		isStartEngine = true;
		carMotor.UnForceStopEngine();
		
		gotoBackWeight = 0;
		gotoBack = false;
	}

	public virtual void StartEngineForce ()
	{
		// This skips the ramp by setting the weight to 1 at once; unlike StartEngine, it neither
		// calls UnForceStopEngine nor clears gotoBack.
		isStartEngine = true;
		startEngineWeight = 1;
		gotoBackWeight = 0;
	}
	
	public virtual void Optimaze (bool b)
	{
		carMotor.optimize = b;
	}
	
	public virtual void UnFreez ()
	{
		carMotor.UnFreez();
	}
	
	public virtual void Freez ()
	{
		carMotor.Freez();
	}

	public virtual void GoToBack ()
	{
		UnFreez();
		// Reverse restarts its ramp from 0. While gotoBack is set, _OnUpdate also eases
		// startEngineWeight toward 0.
		gotoBack = true;
		gotoBackWeight = 0;
	}

	public virtual void GoToForward ()
	{
		gotoBack = false;
	}

	public virtual void ForceStopEngine ()
	{
		carMotor.ForceStopEngine();
		// The weight is zeroed at once here, whereas StopEngine lets _OnUpdate ease it down.
		startEngineWeight = 0;
		isStartEngine = false;
	}
	
	public virtual void StopEngine ()
	{
		isStartEngine = false;
	}
	
	public virtual void Process()
	{
		float sidePos = 0;
		bool f = false;
		bool h = false;
		
		if(aiType == actorType.Player)
		{
			// The steering error is the target lane offset minus the current side offset. For
			// example, with sidePosition 1 and an offset of 1.5, the error is 4 - 1.5 = 2.5.
			sidePos = sidePosition * 4 - Chunk_Manager.P.GetSideOfsetPosition(transform.position, false);

			_wheelSreerPlayer_Smooth = Mathf.Lerp(_wheelSreerPlayer_Smooth, sidePos, Time.deltaTime * 25);
			_wheelSreerPlayer_Smooth2 = Mathf.Lerp(_wheelSreerPlayer_Smooth2, _wheelSreerPlayer_Smooth, Time.deltaTime * 25);

			carMotor.SetWheelSteer(_wheelSreerPlayer_Smooth2 * GameManager.P.GetSpeed() * 0.02f);
			
			// For example, at game speed 50 with full forward weight, gas is 120; fully reversing
			// with a zero forward weight, it is -200.
			carMotor.SetGass(2.4f * GameManager.P.GetSpeed() * startEngineWeight - gotoBackWeight * 4 * GameManager.P.GetSpeed());
			
			
			if(isStartEngine)
			{
				bool b = false;
				bool c = false;
				bool e = false;
				f = false;
				h = false;

				// Each flag joins a swipe or double tap with a key-down, so it fires once per
				// press.
				b = SwipeScreen.IsSwipeLeft() || Input.GetKeyDown(KeyCode.LeftArrow);
				c = SwipeScreen.IsSwipeRight() || Input.GetKeyDown(KeyCode.RightArrow);
				e = SwipeScreen.IsSwipeUp() || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow);
				h = SwipeScreen.IsDoubleTapLeft() || Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl);
				f = SwipeScreen.IsDoubleTapRight() || Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift);

				if(h)
					Debug.Log("isShield");

				if(f)
					Debug.Log("isNitro");

				// The normal mapping applies only while oill_timerR is spent and no currentCowAI
				// exists; otherwise left and right input are swapped. Each move is allowed once
				// the tutorial has ended or the tutorial permits it.
				if(carPlayer.oill_timerR <= 0 && Cow_Enamy_AI.currentCowAI == null)
				{
					if(TutorialManager.IsEnded() || TutorialManager.CanRight())
						if(c)
							GoToRight();

					if(TutorialManager.IsEnded() || TutorialManager.CanLeft())
						if(b)
							GoToLeft();
				}
				else
				{
					if(TutorialManager.IsEnded() || TutorialManager.CanRight())
						if(c)
							GoToLeft();
					
					if(TutorialManager.IsEnded() || TutorialManager.CanLeft())
						if(b)
							GoToRight();
				}
				// The clamp stops repeated presses from going past the outer lanes: right at 1
				// gives 2, which is clamped back to 1.
				sidePosition = Mathf.Clamp(sidePosition, -1, 1);
				
				if(TutorialManager.IsEnded() || TutorialManager.CanJump())
					if(e && carMotor.isGrounded)
						StartCoroutine(this.Jump());
			}
			
			// h and f are set only inside the isStartEngine block, so shield and nitro cannot fire
			// before the engine starts.
			if(h)
				if(TutorialManager.IsEnded() || TutorialManager.CanShield())
			{
				TutorialManager.OnHideUI();
				CarPlayer.P.ShieldOn();
			}
				
			if(f)
				if(TutorialManager.IsEnded() || TutorialManager.CanNitro())
			{
				TutorialManager.OnHideUI();
				CarPlayer.P.NitroOn();
			}
		}
		else
		{
			// Non-player cars use constant gas, one smoothing stage and a fixed steering gain of
			// 1.5 that does not depend on game speed.
			carMotor.SetGass(1 * defaultSpeed);
			sidePosition = Mathf.Clamp(sidePosition, -1, 1);
				sidePos = sidePosition * 4 - Chunk_Manager.P.GetSideOfsetPosition(transform.position, true);
	
				_wheelSreerPlayer_Smooth = Mathf.Lerp(_wheelSreerPlayer_Smooth, sidePos, Time.deltaTime * 25);
				_wheelSreerPlayer_Smooth2 = _wheelSreerPlayer_Smooth;
				carMotor.SetWheelSteer(_wheelSreerPlayer_Smooth2 * 1.5f);
		}
	}
	
	public virtual void GoToLeft ()
	{
		sidePosition--;
	}
	
	public virtual void GoToRight ()
	{
		sidePosition++;
	}	
	
	public virtual void GoToXPos(float a)
	{
		sidePosition = a;
	}

	public virtual int GetXPos()
	{
		// sidePosition maps to a lane index. Values within ±0.5 give 0, for example 0.25 gives 0,
		// while 0.75 gives 1 and -0.75 gives -1.
		if(Mathf.Clamp(sidePosition, -0.5f, 0.5f) == sidePosition)
		{
			return 0;
		}
		else if(sidePosition > 0.5f)
		{
			return 1;
		}
		else
		{
			return -1;
		}
	}



	/// <summary>
	/// The car is teleported 150 track units ahead of the tagged actor and given one second of gas
	/// 520. It then chases a point ahead of that actor, keeps to side offset 0, and is destroyed
	/// once it has been running for more than 23 seconds.
	/// </summary>
	public virtual IEnumerator process_kamione_chob()
	{
		Transform myTransform = transform;
		
		float mySidePos = 0;
		
		float myForwadPos = 0;
		float enamyForwardPos = 0;
		
		float distance = 150;
		// This starts above the 0.2 s period, so the first loop iteration samples positions at
		// once.
		float timerForupdateSidePos = 10;
		float steer = 0;
		
		float speedAdder = 0;
		
		float timer1 = 0;

		Transform enamyTrans = Actor.FindActorByTag(enamyTag).transform;
		
		carMotor.ChangePosition(Chunk_Manager.P.TimeToPos(Chunk_Manager.P.PosToTime(enamyTrans.position, true) + distance, true) + Vector3.up);
		
		while(timer1 < 1)
		{
			timer1 += Time.deltaTime;
			carMotor.SetGass(520);
			
			yield return null;
		}
		float endTimer = 0;
		float timerForDestroy = 0;
		while(true)
		{
			endTimer += Time.deltaTime;
			timerForupdateSidePos += Time.deltaTime;
			
			// Positions are resampled only every 0.2 s; between samples the lerps work on the last
			// sampled values.
			if(timerForupdateSidePos > 0.2f)
			{
				mySidePos = Chunk_Manager.P.GetSideOfsetPosition(myTransform.position, true);
				
				myForwadPos = Chunk_Manager.P.PosToTime(myTransform.position, true);
				
				enamyForwardPos = Chunk_Manager.P.PosToTime(enamyTrans.position, true) + distance;
				
				timerForupdateSidePos = 0;
			}
			
			carMotor.SetGass(320 + speedAdder);
			
			if(endTimer < 20)
			{
				distance = Mathf.Lerp(distance, 65, Time.deltaTime * 0.2f);
				// speedAdder approaches 30 times the gap between the target point and this car
				// along the track. A gap of 2 gives a target of 60 on top of the base gas of 320.
				speedAdder = Mathf.Lerp(speedAdder, (enamyForwardPos - myForwadPos) * 30, Time.deltaTime * 2);
				
				steer = Mathf.Lerp(steer, -mySidePos, Time.deltaTime * 4);
			}
			else
			{
				// After 20 s the car accelerates away, and BossIsDestroy and Destroy follow once
				// timerForDestroy passes 3 s.
				speedAdder = Mathf.Lerp(speedAdder, 300, Time.deltaTime * 5);
				steer = Mathf.Lerp(steer, -mySidePos , Time.deltaTime * 1);
				
				timerForDestroy += Time.deltaTime;
			}
			
			if(timerForDestroy > 3f)
			{
				Chunk_Manager.P.BossIsDestroy();
				Destroy(gameObject);
			}
			
			carMotor.SetWheelSteer(steer * 0.6f);
			
			yield return null;
		}
	}

	/// <summary>
	/// This follows the same pattern as process_kamione_chob, but the car steers toward the enemy's
	/// side offset and resamples every 0.4 s. It closes to 30 units and ends after 30 s or once the
	/// enemy's flag1 is set.
	/// </summary>
	public virtual IEnumerator process_neysan_hendone()
	{
		float mySidePos = 0;
		float enamySidePos = 0;
		
		float myForwadPos = 0;
		float enamyForwardPos = 0;
		
		float distance = 150;
		float distanceNear = 30;
		float delayFlowSide = 0.4f;
		float timerForupdateSidePos = 10;
		float steer = 0;
		
		float speedAdder = 0;
		
		float timer1 = 0;
		
		Actor enamyActor = Actor.FindActorByTag(enamyTag);
		Transform enamyTrans = enamyActor.MyTransform();
		
		carMotor.ChangePosition(Chunk_Manager.P.TimeToPos(Chunk_Manager.P.PosToTime(enamyTrans.position, true) + distance, true) + Vector3.up);
		
		Transform myTransform = transform;
		float timerForDestroy = 0;
		while(timer1 < 1)
		{
			timer1 += Time.deltaTime;
			carMotor.SetGass(520);
			
			yield return null;
		}
		float endTimer = 0;
		bool end = false;
		
		while(true)
		{
			endTimer += Time.deltaTime;
			timerForupdateSidePos += Time.deltaTime;
			
			if(timerForupdateSidePos > delayFlowSide)
			{
				enamySidePos = Chunk_Manager.P.GetSideOfsetPosition(enamyTrans.position, true);
				mySidePos = Chunk_Manager.P.GetSideOfsetPosition(myTransform.position, true);
				
				myForwadPos = Chunk_Manager.P.PosToTime(myTransform.position, true);
				
				enamyForwardPos = Chunk_Manager.P.PosToTime(enamyTrans.position, true) + distance;
				
				timerForupdateSidePos = 0;
			}
			
			carMotor.SetGass(320 + speedAdder);
			// end latches, so a flag1 that clears later does not resume the chase.
			if(enamyActor.flag1)
				end = true;
			
			if(endTimer < 30 && !enamyActor.flag1 && !end)
			{
				distance = Mathf.Lerp(distance, distanceNear, Time.deltaTime * 0.5f);
				speedAdder = Mathf.Lerp(speedAdder, (enamyForwardPos - myForwadPos) * 30, Time.deltaTime * 2);
				
				steer = Mathf.Lerp(steer, enamySidePos - mySidePos, Time.deltaTime * 4);
			}
			else
			{
				speedAdder = Mathf.Lerp(speedAdder, 300, Time.deltaTime * 5);
				steer = Mathf.Lerp(steer, enamySidePos - mySidePos , Time.deltaTime * 1);
				
				timerForDestroy += Time.deltaTime;
			}
			
			if(timerForDestroy > 3f)
			{
				Chunk_Manager.P.BossIsDestroy();
				Destroy(gameObject);
			}
			
			carMotor.SetWheelSteer(steer * 0.6f);
			
			yield return null;
		}
	}



	public virtual IEnumerator Jump()
	{
		if(aiType == actorType.Player)
		{
			// The message goes to this object and its children, and needs no receiver. Non-player
			// cars pulse the animator's jump bool for 0.4 s instead.
			transform.BroadcastMessage("OnJumpedCar", SendMessageOptions.DontRequireReceiver);
		}
		else
			if(animator)
		{
			animator.SetBool("jump", true);
			yield return new WaitForSeconds(0.4f);
			animator.SetBool("jump", false);
		}
	}
	
	public virtual IEnumerator Shoot()
	{
		if(animator)
		{
			animator.SetInteger("shoot", 1);
			yield return new WaitForSeconds(0.4f);
			animator.SetInteger("shoot", 0);
		}
	}

	public virtual void Drift ()
	{
		if(aiType == actorType.Player)
			return;
		
		// Drift moves one lane either way with even odds; Process clamps the result.
		if(Random.Range(0, 1f) <= 0.5f)
		{
			GoToLeft();
		}
		else
		{
			GoToRight();
		}
	}

	public virtual void Nitro_On()
	{
		carMotor.Nitro_On();
	}

	public virtual void Nitro_On(float s)
	{
		carMotor.Nitro_On(s);
	}

	public virtual void Nitro_Off()
	{
		carMotor.Nitro_Off();
	}
	
	public virtual void Slow_On()
	{	
		carMotor.Slow_On();
	}
	
	public virtual void Slow_Off()
	{
		carMotor.Slow_Off();
	}
	
	public virtual void SetSpeedMul (float f)
	{
		carMotor.SetSpeedMul(f);
	}
	
	public virtual bool IsStartEngine ()
	{
		return isStartEngine;
	}

	public virtual void ProcessForDestroy ()
	{
		// Any type other than Player and Enamy is destroyed once it is more than 30 units behind
		// the player.
		if(aiType != actorType.Player && aiType != actorType.Enamy)
			if(Chunk_Manager.P.GetItemDistanceToPlayer(transform.position) < -30)
				Destroy(gameObject);
	}
}
