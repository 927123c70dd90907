/*
 * An actor whose Shoot coroutine sets the animator's "shoot" integer to 1 for 0.4 seconds and then
 * back to 0. Without an animator it does nothing.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Obstacle : Actor {

	public Animator animator;

	public override void _Start()
	{

	}

	public virtual IEnumerator  Shoot()
	{
		if(  animator )
		{
			animator.SetInteger("shoot",1);
			yield return new WaitForSeconds(0.4f);
			animator.SetInteger("shoot",0);
		}
	}



}
