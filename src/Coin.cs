/*
 * Spins a pickup about the vertical axis: the angle is seed times 14 degrees plus yRot, and yRot
 * grows by 120 degrees per second. SetSeed sets that fixed angle offset.
 */
using System;
using UnityEngine;

[Serializable]
public class Coin : Pickup {
	
	float seed;
	
	float yRot;

	public override void Start()
	{ 
	}
	
	public virtual void Update()
	{
		transform.rotation = Quaternion.Euler (new Vector3 (0, seed * 14f + yRot, 0));
		yRot += Time.deltaTime * 120 ;
	}
	
	virtual public void SetSeed(float f)
	{
		seed = f;
	}
}
