/*
 * Bobs an object's local position around its starting point with a sine wave per axis. seed varies
 * the speed by up to 2% and seedTime offsets the phase, so copies move out of step.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class TransAnim : MonoBehaviour
{
	public Vector3 pow;
	public Vector3 speed;
	Vector3 firstPos;
	float seed;
	float seedTime;
	public TransAnim()
{
}
	
	public virtual void Start (){
		firstPos = transform.localPosition;
		seed = (1 + UnityEngine.Random.Range(-0.02f, 0.02f));
		seedTime = UnityEngine.Random.Range(0f, 10f);
	}
	public virtual void Update (){
		transform.localPosition = new Vector3((firstPos.x + (Mathf.Sin((((Time.time*speed.x)*seed) + seedTime))*pow.x)), (firstPos.y + (Mathf.Sin((((Time.time*speed.y)*seed) + seedTime))*pow.y)), (firstPos.z + (Mathf.Sin((((Time.time*speed.z)*seed) + seedTime))*pow.z)));
	}
	public virtual void Main (){
	}
}
