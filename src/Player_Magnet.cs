/*
 * Pulls coin, chest and bag actors toward a point ahead of and below the car while the magnet is
 * on. The target list is refreshed every tenth frame, and the pull fades in and out.
 */
using System;
using UnityEngine;

[Serializable]
public class Player_Magnet : MonoBehaviour {

	public Actor[] actors;


	public Transform centerOfCar;
	
	public bool e_magnet;
	
	private int c;
	
	private float magWeight;
	
	public Player_Magnet() {}

	public virtual void Start () {}
	
	public virtual void LateUpdate () {
		
		c+=1;
		if (c>=10) {
			
			actors = Actor.FindActorsByTag( "coin","chest_coin","bag_coin");
			c = 0;
		}
	}
	
	public virtual void Magnet_On () {e_magnet  = true;}
	
	public virtual void Magnet_Off () {e_magnet = false;}
	
	public virtual void Update () {
		
		// Targets of 1.1 and -0.1 lie past the clamp, so magWeight actually reaches 1 and 0 rather
		// than only approaching them.
		if (e_magnet)
			magWeight = Mathf.Lerp( magWeight, 1.1f, Time.deltaTime * 3 );
		else
			magWeight = Mathf.Lerp( magWeight, -0.1f, Time.deltaTime * 3 );
		
		magWeight = Mathf.Clamp01(magWeight);
		
		if (!(magWeight <= 0)) {
			
			for (int i = 0; i < actors.Length; i++ ) {
				
				if (actors[i] != null) {
					
					var pos_Target = centerOfCar.position + transform.forward * 2 - transform.up * 2;
					
					float dist = Vector3.Distance( actors[i].transform.position , pos_Target  );
					
					// Pull falls off with distance to the power 2.6: at distance 10 and 60 frames
					// per second the lerp step is about 0.015, and beyond 30 units there is no
					// pull.
					if (!(dist >= 30))
						actors[i].transform.position = Vector3.Lerp ( actors[i].transform.position , pos_Target ,    Time.deltaTime * Mathf.Pow((1 / dist), 2.6f) * 350 * magWeight);
				}
				
			}
		}	
	}
}
