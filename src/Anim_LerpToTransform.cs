/*
 * Pulls this object onto a target transform with an eased start once Set is called, and lets it go
 * on UnSet.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class Anim_LerpToTransform : MonoBehaviour
{
	public Transform target;
	public float speed;
	float weight;
	float weight2;
	bool isSet;
	float lSpeed;
	public Anim_LerpToTransform()
{
}
	
	public virtual void Start (){
	}
	public virtual void Update (){
	}
	public virtual void LateUpdate (){
		if((Time.timeScale < 0.01f))return;
		// weight heads for 2, past the point where Lerp clamps at 1, so weight2 reaches 1 in
		// finite time and the object then locks onto the target instead of only approaching it.
		weight = Mathf.Lerp(weight, 2, Time.deltaTime*lSpeed);
		weight2 = Mathf.Lerp(weight2, weight, Time.deltaTime*lSpeed);
		if((isSet && target)){
			transform.position = Vector3.Lerp(transform.position, target.position, weight2);
			transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, weight2);
		}
	}
	public virtual void Set (){
		Set(speed);
	}
	public virtual void Set (float _speed){
		isSet = true;
		lSpeed = _speed;
		weight = (weight2 = 0);
	}
	public virtual void UnSet (){
		isSet = false;
	}
	public virtual void Main (){
	}
}
