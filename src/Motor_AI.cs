/*
 * Steers each non-player motorbike toward its target lane by passing gas and smoothed steering to
 * the Motor_Motor on the same object; Player bikes return early from Process. startP runs as a
 * coroutine. A Player bike waits 0.1 s, then moves to the player spawn; an Enamy bike waits 0.2 s,
 * then is placed 10 track units behind enamyTest; other bikes keep the side offset they spawn at.
 * ProcessForDestroy runs about once a second to remove bikes that leave the range around the
 * player.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Motor_AI : AI_Base
{
	public actorType aiType;
	Motor_Motor motor;
	
	bool isStartEngine;
	
	public string enamyTag;
	public Transform enamyTest;
	
	public float speed;
	
	/// <summary>
	/// This is the target lane in -1..1; multiplied by 4 it gives the side offset to steer toward.
	/// </summary>
	float sidePosition = 0;

	float _wheelSreerPlayer_Smooth;
	float _wheelSreerPlayer_Smooth2;
	
	public Animator animator;
	
	public override void _OnStart ()
	{
		motor = GetComponent(typeof(Motor_Motor)) as Motor_Motor;
		StartCoroutine(startP());
	}
	
	public virtual IEnumerator startP()
	{
		if(aiType == actorType.Player)
		{
			yield return new WaitForSeconds(0.1f);
			motor.ChangePosition(Chunk_Manager.P.GetPlayerSpawn().position + Vector3.up);
			
			StartEngine();
		}
		else if(aiType == actorType.Enamy)
		{
			yield return new WaitForSeconds(0.2f);
			motor.ChangePosition(Chunk_Manager.P.TimeToPos(Chunk_Manager.P.PosToTime(enamyTest.position, true)-10, true) + Vector3.up);
			
			StartEngine();
		}
		else
		{ 
			sidePosition = Chunk_Manager.P.GetSideOfsetPosition(transform.position, true) / 4;
			StartEngine();
		}
	}
	
	
	public override void  _OnUpdate ()
	{
		Process();
		if(!IsInvoking("ProcessForDestroy"))
			Invoke("ProcessForDestroy", 1);
	}
	
	public virtual void StartEngine ()
	{
		isStartEngine = true;	
	}
	
	public virtual void Process()
	{
		float sidePos;
		
		if(aiType == actorType.Player)
		{
			return;
		}

		// Gas scales with speed, so a speed of 1 gives 70.
		motor.SetGass(70 * speed);
		sidePosition = Mathf.Clamp(sidePosition, -1, 1);
		sidePos = sidePosition * 4 - Chunk_Manager.P.GetSideOfsetPosition(transform.position, true);
		
		// Two cascaded lerps at rate 18 smooth the steering less sharply than the car's rate of
		// 25.
		_wheelSreerPlayer_Smooth = Mathf.Lerp(_wheelSreerPlayer_Smooth, sidePos, Time.deltaTime * 18);
		_wheelSreerPlayer_Smooth2 = Mathf.Lerp(_wheelSreerPlayer_Smooth2, _wheelSreerPlayer_Smooth, Time.deltaTime * 18);
		motor.SetWheelSteer(_wheelSreerPlayer_Smooth2 * 1.5f);

	}
	
	public virtual IEnumerator Jump()
	{
		if(animator)
		{
			animator.SetBool("jump", true);
			yield return new WaitForSeconds(0.4f);
			animator.SetBool("jump", false);
		}
	}
	
	public virtual void Turbo ()
	{
		motor.Turbo();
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
		
		if(Random.Range(0, 1f) <= 0.5f)
		{
			GoToLeft();
		}
		else
		{
			GoToRight();
		}
	}
	
	public virtual void GoToLeft()
	{
		sidePosition--;
	}
	
	public virtual void GoToRight ()
	{
		sidePosition++;
	}
	
	public virtual void  SetSpeedMul (float f)
	{
		motor.SetSpeedMul(f);
		// Changing the speed multiplier also resets steering to 0.
		motor.SetWheelSteer(0);
	}
	
	public virtual void ProcessForDestroy ()
	{
		if(aiType != actorType.Player && aiType != actorType.Enamy)
		{
			float distance = Chunk_Manager.P.GetItemDistanceToPlayer(transform.position);
			
			// Other types are removed more than 30 units behind the player or more than 260 ahead.
			if(distance < -30 || distance > 260)
				Destroy(gameObject);
		}
	}
}
