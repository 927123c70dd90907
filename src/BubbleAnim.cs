/*
 * Makes an object pulse in scale with a sine wave per axis, but only while the camera is within a
 * distance limit; the pulse fades back in each time the object comes into range.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class BubbleAnim : MonoBehaviour
{
	public Vector3 pow;
	public Vector3 speed;
	Vector3 firstScale;
	float seed;
	float seedTime;
	public float lodDis;
	public float lodDis2D;
	float startWeight;
	public BubbleAnim()
{
lodDis = 40;
lodDis2D = -1;
}
	
	public virtual void Start (){
		firstScale = transform.localScale;
		// seed scales the wave speed by 0.96 to 1.02 and seedTime shifts its phase, so copies of
		// the object don't pulse in step.
		seed = (1 + UnityEngine.Random.Range(-0.04f, 0.02f));
		seedTime = UnityEngine.Random.Range(0f, 10f);
	}
	public virtual void Update (){
		Vector3 vector3 = transform.position;
		Vector3 vector31 = (CameraCollection.P != null) ? CameraCollection.P.transform.position : Vector3.zero;
		// With lodDis2D <= 0 the 3D distance check against lodDis is used, and a negative lodDis
		// turns distance culling off; otherwise the flat distance is checked against lodDis2D.
		if (((!(lodDis2D > 0)) && ((((lodDis < 0)) || (((CameraCollection.P != null)) && ((Vector3.Distance(vector3, vector31) < lodDis)))))) || (((((lodDis2D > 0)) && (((CameraCollection.P != null)) && ((Vector3.Distance(new Vector3(vector3.x, 0, vector3.z), new Vector3(vector31.x, 0, vector31.z)) < lodDis2D))))))){
			// Eases the amplitude in as roughly 1 minus e to the power of minus 2t, so half a
			// second after coming into range startWeight is near 0.63.
			startWeight = Mathf.Lerp(startWeight, 1f, (Time.deltaTime*2f));
			transform.localScale = new Vector3((firstScale.x + (Mathf.Sin((((Time.time*speed.x)*seed) + seedTime))*((pow.x*startWeight)))), (firstScale.y + (Mathf.Sin((((Time.time*speed.y)*seed) + seedTime))*((pow.y*startWeight)))), (firstScale.z + (Mathf.Sin((((Time.time*speed.z)*seed) + seedTime))*((pow.z*startWeight)))));
		}
		else
		{
			// Out of range the scale is left where it was, and only the fade is reset.
			startWeight = 0;
		}
	}
	public virtual void Main (){
	}
}
