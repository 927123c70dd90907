/*
 * Loops an animation cycle of "pos", "idle" and "fall" on a coroutine started in Start. Three
 * random pacings are chosen by a roll. Update shrinks the multiplier val_2 over time, so the pos
 * and idle waits get shorter; the fall wait stays fixed. Step1 shows the wood renderer, and Step3
 * hides it and spawns a spinning copy of perfabWood at the same pose.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class KamioneChob : MonoBehaviour 
{
	Animation anim;
	
	public Transform wood;
	public GameObject perfabWood;
	
	/// <summary>
	/// Scales the pos and idle waits in Process; it starts at 1 and Update clamps it to the range
	/// 0.3 to 1.
	/// </summary>
	float val_2 =  1;
	
	public virtual void Start()
	{
		anim = (Animation)GetComponent( typeof(Animation));
		
		StartCoroutine_Auto(Process());
		
		val_2  = 1;
	}
	
	public virtual void Update()
	{
		// Falls by 1/60 per second, so from 1 it reaches the 0.3 floor after 0.7 × 60 = 42
		// seconds.
		val_2 -= Time.deltaTime/60f;
		
		val_2 = Mathf.Clamp(val_2,0.3f,1);
	}
	
	public virtual IEnumerator  Process()
	{
		while (true) {
			float rndVal = 0;
			
			rndVal = UnityEngine.Random.Range(0, 1f);
			
			// Random.Range(0, 1f) gives a value from 0 to 1, so this branch runs about 20% of the
			// time (0.2 + 0.3 scaled seconds). The next branch runs about 10% (0.5 plus 1–2 scaled
			// seconds), and the last runs about 70% (1 + 1 scaled seconds).
			if(rndVal > 0.8f)
			{
				anim.CrossFade("pos",0f);
				yield return new WaitForSeconds( .2f * val_2);
				
				anim.CrossFade("idle");
				yield return new WaitForSeconds( .3f * val_2);
				
				anim.CrossFade("fall");
				// The fall wait is not multiplied by val_2, so every cycle spends a full second
				// here.
				yield return new WaitForSeconds( 1f);
				
			}else if(rndVal > 0.7f)
			{
				anim.CrossFade("pos",0f);
				yield return new WaitForSeconds( .5f * val_2);
				
				
				anim.CrossFade("idle");
				yield return new WaitForSeconds( UnityEngine.Random.Range(1f,2f) * val_2);
				
				anim.CrossFade("fall");
				yield return new WaitForSeconds( 1f);
			}else
			{
				anim.CrossFade("pos",0f);
				yield return new WaitForSeconds( 1f * val_2);

				
				anim.CrossFade("idle");
				yield return new WaitForSeconds( 1f * val_2);
				
				anim.CrossFade("fall");
				yield return new WaitForSeconds( 1f); 
			}
			
		}
	}
	
	public virtual  void Step1()
	{
		wood.renderer.enabled = true; 
	}
	
	public virtual void Step3()
	{
		wood.renderer.enabled = false; 
		GameObject o = (GameObject) UnityEngine.Object.Instantiate (perfabWood, wood.position, wood.rotation);
		// With two int arguments Random.Range uses its integer overload and returns -3 to 2, so
		// the spin is a whole-number velocity change about the up axis.
		o.rigidbody.AddTorque ( Vector3.up * UnityEngine.Random.Range (-3, 3), ForceMode.VelocityChange);
		
	}
}
