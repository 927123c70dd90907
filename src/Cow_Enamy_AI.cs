/*
 * Runs the cow boss encounter. On start it stores itself in currentCowAI and launches both the
 * attack coroutine and a camera-shake loop, and _OnUpdate keeps a vocal clip scheduled.
 */
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

[System.Serializable] 
public class Cow_Enamy_AI :AI_Base {

	[System.NonSerialized]
	static public Cow_Enamy_AI currentCowAI;

	public Cow_Enamy cowEnmay;
	bool isShake;

	
	override 
	public void _OnStart() {
		currentCowAI = this;
		AiProcess1();
		StartCoroutine(ShakeProcess());
		
	}
	
	// Update is called once per frame
	override 
	public void _OnUpdate () {

		// The integer Range excludes 7, so the next vocal comes after 4, 5 or 6 seconds.
		if(!IsInvoking("vocal"))Invoke("vocal",Random.Range(4,7));

	}
	
	void AiProcess1 (){
		StartCoroutine(_AiProcess1());
	}


	public virtual IEnumerator ShakeProcess(){


		// Shakes every 0.4 s whether or not isShake is set, and a second time while isShake is
		// true.
		while(true){
			if(isShake)CameraCollection.P.Shake(2);
			CameraCollection.P.Shake(2);
			yield return new WaitForSeconds(.4f);
		}
	}

	virtual public 
	void vocal (){
		VocalManager.P.Play("DonbalKardaneQav","All");

	}

	IEnumerator _AiProcess1 (){
		CarCamera_Cntrl.P.indexViewData=2;
		yield return new WaitForSeconds(.5f);
		CarPlayer.P.DestroyAllActors();
		yield return new WaitForSeconds(.5f);
		int count = 0;
		bool isHit= false;
		// Five charges. Each one closes to 7 and follows sideways for 3 s, heats up, stops
		// following and backs off to 8 and then 8.7, lunges to 2 and calls ShakhZadan. The hit is
		// checked 0.1 s and again 0.4 s after the lunge, and isHit limits it to one hit per
		// charge.
		while(count<5){
			CarCamera_Cntrl.P.indexViewData=2;
			isHit= false;
			cowEnmay.SetForwadPos(7);
			cowEnmay.SetRightFallow(true);
			yield return new WaitForSeconds(3);
			cowEnmay.SetTemp(1);
			yield return new WaitForSeconds(1);
			cowEnmay.SetForwadPos(8);
			cowEnmay.SetRightFallow( false);
			isShake = true;
			yield return new WaitForSeconds(.3f);
			cowEnmay.SetForwadPos(8.7f);
			yield return new WaitForSeconds(.8f);
			cowEnmay.SetForwadPos(2);
			yield return new WaitForSeconds(.3f);
			cowEnmay.ShakhZadan();
			yield return new WaitForSeconds(.1f);
			CarCamera_Cntrl.P.indexViewData=2;
			
			if(cowEnmay.IsHitToPlayer() && isHit == false){
				isShake = false;
				isHit = true;
				HitToPlayer();
			}
			
			yield return new WaitForSeconds(.3f);
			if(cowEnmay.IsHitToPlayer() && isHit == false){
				isShake = false;
				isHit = true;
				HitToPlayer();
			}
			cowEnmay.SetTemp(0);
			count++;
			isShake = false;
		}	
		// After the last charge the cow falls back to 15, mileage resumes, the camera offset
		// resets, Chunk_Manager is told the boss is gone, and this object is destroyed.
		cowEnmay.SetForwadPos(8.7f);
		CarCamera_Cntrl.P.indexViewData=0;
		yield return new WaitForSeconds(1);
		cowEnmay.SetForwadPos(15);
		yield return new WaitForSeconds(2);
		Chunk_Manager.P.SetIsAddMilage(true);
		CarCamera_Cntrl.P.SetOffsetPos2(new Vector3(0,0,0));
		Chunk_Manager.P.BossIsDestroy();
		
		Destroy(this.gameObject);
	}


	virtual public 
	void HitToPlayer (){
		// OnHitCow reaches the target only if something on it handles it; otherwise it is silently
		// ignored.
		CameraCollection.P.Shake(43);
		cowEnmay.playerTransform.SendMessage("OnHitCow",SendMessageOptions.DontRequireReceiver);
	}
}
