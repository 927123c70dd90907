/*
 * Tracks the car's three passengers as lives and decides what each collision costs. Collision
 * handlers sort hits by tag and by the car's current power-up. A shield absorbs the hit through
 * NitroAct, and a weapon sends Shoot to the obstacle; otherwise Hit knocks out one passenger, from
 * char_3 down to char_1, lowering health. Losing the last passenger, or a plain force hit, stops
 * the car through Car_AI and CarPlayer, sets isLose and reports to GameManager, after which OnHit,
 * OnForceHit and Hit return early. While the tutorial runs, hits replay a freeze-and-reverse
 * sequence instead, and a polled timer revives dead passengers once the boss is destroyed.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PlayerHealth : MonoBehaviour {

	public Human_InCar char_1;
	public Human_InCar char_2;
	public Human_InCar char_3;

	private Car_AI car_Ai;
	private CarPlayer carPlayer;

	/// <summary>
	/// Count of passengers still aboard; SetHealth and Hit keep it matched to the isDie flags of
	/// char_1 to char_3.
	/// </summary>
	public int health;

	[HideInInspector]
	public bool isLose;

	public GameObject destroyParticle;
		
	/// <summary>
	/// Default of one life per passenger; a value saved in the scene replaces it.
	/// </summary>
	public PlayerHealth() {
		health = 3;
	}
	
	public virtual void Start () {
		
		// Every hit handler and the lose path use these two cached components, so they must sit on
		// the same GameObject.
		car_Ai = (Car_AI) GetComponent(typeof(Car_AI));
		carPlayer = (CarPlayer) GetComponent(typeof(CarPlayer));
	}

	/// <summary>
	/// Keeps one pending AAA call scheduled, so the revive check runs about every 0.3 seconds
	/// rather than every frame.
	/// </summary>
	public virtual void Update () {
		
		if (!IsInvoking("AAA"))
			Invoke("AAA", 0.3f);
	}
	
	/// <summary>
	/// Revives at most one passenger per call, checking char_1 first, and only while nobody is
	/// running and the boss is destroyed.
	/// </summary>
	public virtual void AAA () {
		
		if (!IsRuningAPlayer() && Chunk_Manager.P.IsDestroyBoss()) {
			if (char_1.isDie)
				char_1.GoToCar();
			else if (char_2.isDie)
				char_2.GoToCar();
			else if (char_3.isDie)
				char_3.GoToCar();
		}	
	}
	
	public virtual bool IsRuningAPlayer () {
		
		var flag = char_1.isRunning;
		if (!flag)
			flag = char_2.isRunning;
		if (!flag)
			flag = char_3.isRunning;
		return flag;
	}
	
	public virtual void OnEnterToCar (Human_InCar h ) {
		
		health += 1;
	}

	/// <summary>
	/// With no shield or weapon, a force hit after the tutorial stops the car at once, whatever
	/// passengers remain, without going through Hit.
	/// </summary>
	public virtual void OnForceHit ( Collision c  )  {
		
		if (isLose || carPlayer.IsBlinking())
			return;

		if(!carPlayer.IsFlying() && health>0) {

			if (carPlayer.IsShield()) {

				FXManager.P.Play("DinamicHit");
				StartCoroutine( NitroAct()  );

			}else if (carPlayer.IsWeapon()) {

				FXManager.P.Play("DinamicHit");
				c.transform.SendMessage("Shoot", SendMessageOptions.DontRequireReceiver);
			}else {

				FXManager.P.Play("StaticHit");

				if (TutorialManager.IsEnded()) {
					
					ForceStopEngine();
					MissionManager.P.OnLoseLife();
				}else {
					
					TutotialBackAct();
				}
			}	
		}	
	}
	
	/// <summary>
	/// The 0.1 second wait lets the shake and particle start before the shield is dropped and the
	/// actors are cleared.
	/// </summary>
	public virtual IEnumerator  NitroAct (  )  {

		CameraCollection.P.Shake( 20 );
		CameraCollection.P.ShowParticle ();
		yield return new WaitForSeconds( 0.1f );
		carPlayer.Shield_Off();
		carPlayer.DestroyActors();
	}
	
	public virtual void OnHit ( Collision c  )  {
		
		if (isLose || carPlayer.IsBlinking())
			return;
		
		if (!carPlayer.IsFlying() && health>0) {

			if (c.transform.CompareTag("Hit_D")) {

				if (carPlayer.IsShield()) {

					FXManager.P.Play("DinamicHit");
					StartCoroutine( NitroAct()  );
						
				}else if (carPlayer.IsWeapon()) {

					FXManager.P.Play("DinamicHit");
					c.transform.SendMessage("Shoot", SendMessageOptions.DontRequireReceiver);
				}else {

					FXManager.P.Play("DinamicHit");
					Hit();
					CreateParticle( c.transform, 8 );
					Destroy(c.gameObject);
				}	
					
			}else if (c.transform.CompareTag("Hendone")) {

				if (carPlayer.IsShield()) {
						
					FXManager.P.Play("DinamicHit");
					StartCoroutine( NitroAct()  );
				}else {

					Hit();
					FXManager.P.Play("DinamicHit");
					Destroy(c.gameObject);
				}
					
			}else if (c.transform.CompareTag("Wood")) {

				if (carPlayer.IsShield()) {

					FXManager.P.Play("DinamicHit");
					StartCoroutine( NitroAct()  );
				}else {

					Hit();

					FXManager.P.Play("DinamicHit");
					CreateParticle( c.transform, 8 );
					Destroy(c.gameObject);
				}		
				
			}	
		}
	}

	public virtual void CreateParticle ( Transform trans , float fOffset )  {
		
		if (destroyParticle != null)
			Instantiate (destroyParticle, trans.position + trans.forward * fOffset, trans.rotation );
	}
	
	public virtual void OnHitCow (  )  {
		StartCoroutine( _OnHitCow()  );
	}
	
	/// <summary>
	/// Flying and health are checked only at the start; Hit still rechecks isLose after the 0.64
	/// second delay.
	/// </summary>
	public virtual IEnumerator _OnHitCow (  ) {
		
		if (!carPlayer.IsFlying() && health > 0 ) {
			yield return new WaitForSeconds( 0.24f );
			SendMessage("OnJumpedCar", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds( 0.4f );
			Hit();
		}	
	}

	public virtual void Hit (  )  {
		
		if (isLose)
			return;
		
		if (TutorialManager.IsEnded()) {
			
			if (!carPlayer.IsFlying() && health >= 0) {

				CameraCollection.P.Shake( 20 );
				
				// Passengers are lost from char_3 to char_1, skipping any that are dead or
				// running. For example, with char_3 dead and char_2 running, the hit falls on
				// char_1, health becomes 0 and the engine stops.
				if (!char_3.isDie && !char_3.isRunning) {
					
					char_3.Hit();
					health = 2;
				}else if (!char_2.isDie && !char_2.isRunning) {
					
					char_2.Hit();
					health = 1;
				}else if (!char_1.isDie && !char_1.isRunning) {

					char_1.Hit();
					health = 0;
					StopEngine();
				}
			
			}
			// Runs after the passenger check whichever branch was taken, including when the car is
			// flying.
			MissionManager.P.OnLoseLife();
		}else {
			
			TutotialBackAct();
		}
		
	}
	
	public virtual void TutotialBackAct (  )  {
		StartCoroutine( _TutotialBackAct() );
	}
	
	/// <summary>
	/// Acts only when a tutorial instance exists and its hit step is enabled: it freezes the car,
	/// turns everyone to look back, reports the hit, then reverses 0.2 seconds later.
	/// </summary>
	public virtual IEnumerator _TutotialBackAct (  )  {
		
		if (TutorialManager.IsExitsP() && TutorialManager.eHit) {
			
			CameraCollection.P.Shake( 40 );
			car_Ai.Freez();
			yield return new WaitForSeconds( 0.2f );
			BroadcastMessage("LookAtBack", SendMessageOptions.DontRequireReceiver);
			TutorialManager.OnHit();
			yield return new WaitForSeconds( 0.2f );
			car_Ai.GoToBack();
		}	
	}
	
	public virtual void TutotialBackAct_NO_SHAKE (  )  {
		StartCoroutine( _TutotialBackAct_NO_SHAKE() );
	}
	
	/// <summary>
	/// Same sequence as _TutotialBackAct, without the camera shake.
	/// </summary>
	public virtual IEnumerator _TutotialBackAct_NO_SHAKE (  )  {
		
		if (TutorialManager.IsExitsP() && TutorialManager.eHit) {
			
			car_Ai.Freez();
			yield return new WaitForSeconds( 0.2f );
			BroadcastMessage("LookAtBack", SendMessageOptions.DontRequireReceiver);
			TutorialManager.OnHit();
			yield return new WaitForSeconds( 0.2f );
			car_Ai.GoToBack();
		}	
	}

	public virtual void ForceStopEngine (  ) {
		
		car_Ai.flag1 = true;
		car_Ai.Freez();
		car_Ai.ForceStopEngine();
		isLose = true;
		GameManager.P.OnLose();
	}
	
	public virtual void StopEngine (  ) {
		
		car_Ai.Freez();
		car_Ai.StopEngine();
		car_Ai.flag1 = true;
		carPlayer.StopEngineWithAnim();
		isLose = true;
		GameManager.P.OnLose();
	}
	
	public virtual void AllJumpToCar (  ) {
		
		car_Ai.flag1 = false;
		
		char_1.JumpToCar();
		char_2.JumpToCar();
		char_3.JumpToCar();
		// Drops the pending revive so it cannot fire during the jump; Update schedules it again on
		// the next frame.
		CancelInvoke("AAA");
		
		SetHealth( 3 );
	}
	
	/// <summary>
	/// Clears isDie from the back: health 1 revives only char_3, 2 adds char_2, 3 adds char_1. No
	/// value sets isDie back to true.
	/// </summary>
	public virtual void SetHealth ( int i )  {
		health = i;
		
		if (health >= 1)
			char_3.isDie = false;
		
		if (health >= 2)
			char_2.isDie = false;
		
		if (health >= 3)
			char_1.isDie = false;
	}

	public virtual IEnumerator partShodaneHameye3Ta (  )  {
		
		char_1.Hit();
		yield return new WaitForSeconds( 0.2f );
		char_2.Hit();
		yield return new WaitForSeconds( 0.2f );
		char_3.Hit();
	}

	public virtual void Main () {}
}
