/*
 * A boss actor that trails the target actor and sways sideways with the target's lateral velocity.
 * _Start sets the follow distance and starts ss, which finds the actor tagged targetName and its
 * Car_Motor, then after 0.4 s places the cow behind it. Update eases temp toward targetTemp, which
 * tints the mesh and turns on the hot particle above 0.7, and eases distanceToPlayer toward
 * forwadTargetPos. FixedUpdate then sets position and rotation relative to the target.
 * Cow_Enamy_AI drives the distance, the follow mode and the temperature.
 */
using UnityEngine;
using System.Collections;


[System.Serializable] 




public class Cow_Enamy :Actor
{
	
	public Transform com;
	
	public Transform spine1;
	public Transform playerTransform;
	public Car_Motor playerCarMotorForTest;
	float distanceToPlayer;
	
	public Animator anim;
	public bool isRightFallow;
	public float forwadTargetPos ;
	
	public ParticleSystem hotParticle;
	public Color coldColor;
	public Color hotColor;
	
	public Renderer  meshRenderer;
	public string  targetName;

	float rightVelosity ;

	float lastRghtVelosity;
	float rightVelosity_s1;
	float rightVelosity_s2;
	float rightPosVal;
	float rotY;
	float rotZ;

	float weightRightPos;
	float temp;
	float targetTemp;
	
	public Cow_Enamy(){
		forwadTargetPos = -10;
	}
	override public 
	void _Start() {
		this.forwadTargetPos =distanceToPlayer= 10;
	 	
		StartCoroutine( ss());
	}
	
	override public
	void OnDestroy ()
	{
		
	}

	virtual public bool  IsHitToPlayer ()
	{
		// The side offset is rightPosVal*15 units. It counts as a hit when that is under 1 unit,
		// which means |rightPosVal| is below about 0.067.
		return  Mathf.Abs( rightPosVal*15 )<1;
	}
	
	virtual public IEnumerator  ss (){
		playerTransform = 	FindActorByTag(targetName).transform;
		playerCarMotorForTest = (Car_Motor)playerTransform.transform.GetComponent(typeof(Car_Motor));
		yield return new WaitForSeconds(.4f);
		distanceToPlayer  = forwadTargetPos;

		transform.position= playerTransform.position - playerTransform.forward*distanceToPlayer ;
		transform.rotation = playerTransform.rotation;
		SetTemp(0);
	}
	virtual public void  ShakhZadan ()
	{
		StartCoroutine(_ShakhZadan());	
	}
	
	virtual public void SetTemp (float val)
	{
		targetTemp = val;
	}
	
	virtual public void  SetRightFallow (bool s){
		isRightFallow = s;
		
	}
	
	virtual public void SetForwadPos (float val){
		forwadTargetPos = val;
		
	}
	
	virtual public 
	void Update () {
		this.temp =Mathf.Lerp(temp,targetTemp,Time.deltaTime*1.5f);
		// Easing at rate 3 per second turns abrupt changes, such as forwadTargetPos dropping from
		// 8.7 to 2, into a quick lunge rather than a teleport.
		this.distanceToPlayer = Mathf.Lerp(distanceToPlayer,forwadTargetPos,Time.deltaTime*3);
		this._SetTemp(temp);
	}
	
	void _SetTemp (float temp){
		hotParticle.enableEmission = (temp > 0.7f) ;
		meshRenderer.material.color = Color.Lerp(coldColor,hotColor,temp);
	}
	
	virtual public
	void  FixedUpdate (){
		
		Vector3 p = transform.position;
		float yy = p.y;
		rightVelosity =playerCarMotorForTest.GetRightVelosity();
		
		// Places the cow distanceToPlayer units behind the target and rightPosVal*15 units along
		// Cross(up, forward) from its line.
		p = playerTransform.position - playerTransform.forward*distanceToPlayer - Vector3.Cross(Vector3.up,playerTransform.forward)*rightPosVal*15;
		
		// Two chained lerps low-pass filter the target's lateral velocity, so rightVelosity_s2
		// lags behind sudden steering and smooths it.
		rightVelosity_s1 = Mathf.Lerp(rightVelosity_s1 ,rightVelosity,Time.deltaTime*7);
		rightVelosity_s2 =  Mathf.Lerp(rightVelosity_s2,rightVelosity_s1,Time.deltaTime*7.6f);
		
		if(isRightFallow){
			
			// In follow mode the offset tracks the smoothed velocity with a weight that climbs
			// from 0 toward 1 (aimed at 1.1, clamped), so tracking tightens the longer the mode
			// lasts. The spine yaws 300 degrees and rolls -50 degrees per unit of smoothed
			// velocity.
			rightPosVal = Mathf.Lerp (rightPosVal,rightVelosity_s2,weightRightPos);
			
			
			rotY = Mathf.LerpAngle (rotY,rightVelosity_s2*300 ,(Time.deltaTime)*4);
			rotZ = Mathf.LerpAngle (rotZ,-rightVelosity_s2*50 ,(Time.deltaTime)*5);
			
			weightRightPos = Mathf.Lerp(weightRightPos,1.1f,Time.deltaTime*.2f);
			
			weightRightPos = Mathf.Clamp01 (weightRightPos);
			}	else{
				// Out of follow mode, raw velocity times 0.06 accumulates into the offset on each
				// physics step. The weight also resets to 0, so the next follow phase starts
				// loose.
				rightPosVal +=rightVelosity*.06f;
				rotY = 	Mathf.LerpAngle (rotY,0,(Time.deltaTime)*2);	
				rotZ = 	Mathf.LerpAngle (rotZ,0,(Time.deltaTime)*2);	
				
				weightRightPos = 0;
			}
		
		transform.position=new Vector3(p.x,p.y,p.z);
		transform.rotation = playerTransform.rotation;
		spine1.localEulerAngles = new Vector3 (0,(rotY),rotZ);
		lastRghtVelosity = rightVelosity;
		
	}
	
	virtual public 
	IEnumerator _ShakhZadan (){
		// Jump stays true across two end-of-frame waits before it is cleared, so the flag is not
		// reset in the same frame it was set.
		anim.SetBool("Jump",true);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		anim.SetBool("Jump",false);
	}

}
