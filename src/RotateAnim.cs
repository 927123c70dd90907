/*
 * Rotates this object, or tran when it is set, either by swinging each axis on a sine wave around
 * its starting angles or by spinning at a constant rate.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class RotateAnim : MonoBehaviour
{
	public Vector3 pow;
	public Vector3 speed;
	Vector3 firstRot;
	public float seed;
	float seedS;
	public bool isPingPong;
	public Transform tran;
	public RotateAnim()
{
isPingPong = true;
}
	
	/// <summary>
	/// Reads the base angles from this transform even when tran is set, then nudges the target by
	/// seed*30 frames of spin; in ping-pong mode Update overwrites that nudge.
	/// </summary>
	public virtual void Start (){
		firstRot = transform.localEulerAngles;
		seedS = (1 + UnityEngine.Random.Range(-0.02f, 0.02f));
		(((tran == null))? transform : tran).localEulerAngles = ((((tran == null))? transform : tran).localEulerAngles+(speed*Time.deltaTime)*(seed*30));
	}
	public virtual void Update (){
		// For example, pow.y 10 and speed.y 2 swing y by plus or minus 10 degrees about every 3.1
		// seconds; in spin mode, speed is in degrees per second.
		if((isPingPong))
		(((tran == null))? transform : tran).localEulerAngles = new Vector3((firstRot.x + (Mathf.Sin((Time.time*speed.x*seedS))*pow.x)), (firstRot.y + (Mathf.Sin((Time.time*speed.y*seedS))*pow.y)), (firstRot.z + (Mathf.Sin((Time.time*speed.z*seedS))*pow.z)));
		else
		(((tran == null))? transform : tran).localEulerAngles = ((((tran == null))? transform : tran).localEulerAngles + new Vector3((Time.deltaTime*speed.x), (Time.deltaTime*speed.y), (Time.deltaTime*speed.z)));
	}
	public virtual void SetSeed (float f){
		(((tran == null))? transform : tran).localEulerAngles = ((((tran == null))? transform : tran).localEulerAngles+(speed*Time.deltaTime)*(f*30));
	}
	public virtual void Main (){
	}
}
