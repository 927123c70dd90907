/*
 * An actor that rides alongside a target actor found by tag, placed in Chunk_Manager's track-time
 * coordinates. Each frame it reads the target's track time and places itself at that time plus
 * offsetPos.z and _offsetZ, at lateral offset offsetPos.x and height offsetPos.y. AIProcess
 * wanders those offsets through two-stage smoothing. The resulting lateral speed drives the
 * rider's lean and the donkey's spine. Process2 brings it in from far ahead, keeps it for 20–30
 * seconds or until the target's flag1 is set, backs it off, then notifies Chunk_Manager and
 * destroys it. Shoot spawns a random item every 4–6 seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class DonkeyRider : Actor
{
	public string targetTag;

	float lrVal;

	public Vector3 offsetPos;
	Vector3 lastOffsetPos;
	Vector3 offsetVelosity;
	float targetTimePos;

	public GameObject[] items;
	
	public Transform shootSpine;
	Actor targetActor;


	public Transform donkeySpine_0;
	Transform target_transform;
	Transform myTrans;
	public Animator riderAnimator;

	public override void _Start()
	{
		targetActor = Actor.FindActorByTag(targetTag);
		target_transform = targetActor.MyTransform();
		myTrans = MyTransform();
		targetTimePos = Chunk_Manager.P.PosToTime(target_transform.position, true);	
		// Spawns 90 track units ahead of the target; Process2 then sets _offsetZ to 100 and closes
		// the gap.
		myTrans.position = Chunk_Manager.P.TimeToSidePos(targetTimePos + 90, 0, true) + Vector3.up * offsetPos.y;




		StartCoroutine_Auto(Process2());
	}

	public virtual void Update()
	{

		// Skipping while paused also avoids dividing by a zero deltaTime further down.
		if(Time.timeScale < 0.01f)
			return;
	

		// Keeps only one pending Shoot at a time; after it fires, a new 4–6 second delay is
		// scheduled.
		if(!IsInvoking("Shoot"))
		{
			Invoke("Shoot", UnityEngine.Random.Range(4f, 6f));
		}


		riderAnimator.SetFloat("LR", -lrVal * 1.5f);
		// A lean of 0.5 gives 15 degrees, clamped to ±30.
		donkeySpine_0.localEulerAngles = new Vector3(0, 0, Mathf.Clamp(lrVal * 30, -30, 30));

		targetTimePos = Chunk_Manager.P.PosToTime(target_transform.position, true);	
		myTrans.position = Chunk_Manager.P.TimeToSidePos(targetTimePos + offsetPos.z + _offsetZ, offsetPos.x, true) + Vector3.up * offsetPos.y;
		myTrans.rotation = Quaternion.LookRotation(Chunk_Manager.P.TimeToDir(targetTimePos +  offsetPos.z + _offsetZ, true), Vector3.up);




		// The per-second change in offsetPos from the previous frame's AIProcess, because
		// AIProcess runs after this.
		offsetVelosity = (offsetPos - lastOffsetPos) * (1f / Time.deltaTime);
		lastOffsetPos = offsetPos;


		// Moving toward positive x gives a negative lean that eases in at a rate of 5 per second.
		lrVal = Mathf.Lerp(lrVal, -offsetVelosity.x * 0.2f, Time.deltaTime * 5);


		AIProcess();

	}


	float xTimerVal;
	float xTimerChanege = 2;
	float endVal1;
	float zPos_current_s1 = 12;
	float zPos_current_s2 = 12;
	float zPos_target_s1 = 12;
	float xPos_current_s1;
	float xPos_current_s2;
	float xPos_target_s1;
	float zTimerVal;
	float zTimerChanege = 2;

	public virtual void AIProcess()
	{

		// The timer starts at 2, so the first lane pick comes after about two seconds with x at 0.
		if((xTimerChanege) < 0)
		{
			xTimerChanege = UnityEngine.Random.Range(2f, 4f);
			endVal1 = UnityEngine.Random.Range(0.1f, 1);
			
			// endVal1 lies between 0.1 and 1, which gives about 30% for lane 4, 44% for centre and
			// 26% for lane -4.
			if(endVal1 > 0.7333f)
			{
				xPos_target_s1 = 4;
			}
			else if(endVal1 > 0.3333f)
			{
				xPos_target_s1 = 0;
			}
			else
			{
				xPos_target_s1 = -4;
			}
			
		}
		
		// The first stage chases the picked lane quickly and the second trails it slowly, which
		// smooths the lane changes.
		xPos_current_s1 = Mathf.Lerp(xPos_current_s1, xPos_target_s1, Time.deltaTime * 2);
		xPos_current_s2 = Mathf.Lerp(xPos_current_s2, xPos_current_s1, Time.deltaTime * 0.6f);
		offsetPos.x = xPos_current_s2;
		
		
		if((zTimerChanege) < 0)
		{
			zTimerChanege = UnityEngine.Random.Range(2f, 4f);
			// The integer overload returns 0 to 9, so the target distance is 20 to 29.
			zPos_target_s1 = 20 + UnityEngine.Random.Range(0, 10);
		}
		
		zTimerChanege -= Time.deltaTime;
		xTimerChanege -= Time.deltaTime;
		zPos_current_s1 = Mathf.Lerp(zPos_current_s1, zPos_target_s1, Time.deltaTime * 2);
		zPos_current_s2 = Mathf.Lerp( zPos_current_s2, zPos_current_s1, Time.deltaTime * 2);
		offsetPos.z = zPos_current_s2;
		
	}


	float _offsetZ;
	public IEnumerator Process2()
	{
		// Starts 100 units further ahead and closes at 30 per second, about 3.3 seconds.
		_offsetZ = 100;

		while(_offsetZ > 0)
		{
			_offsetZ -= Time.deltaTime * 30;
			yield return null;
		}


		float t = UnityEngine.Random.Range(20f, 30f);
	

		// Leaves early once the target's flag1 is set.
		while(t > 0 && !targetActor.flag1)
		{
			t -= Time.deltaTime;
			yield return null;
		}

		while(_offsetZ < 100)
		{
			_offsetZ += Time.deltaTime * 30;
			yield return null;
		}
		// Chunk_Manager is notified before the object is destroyed.
		Chunk_Manager.P.BossIsDestroy();
		Destroy(gameObject);
	}

	public virtual void Shoot()
	{
		GameObject c = (GameObject)GameObject.Instantiate(items[UnityEngine.Random.Range(0, items.Length)], shootSpine.position, shootSpine.rotation);
		// Each spawned item is destroyed after five seconds.
		Destroy(c, 5);
	}
}
