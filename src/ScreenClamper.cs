/*
 * Moves the object to the world point under a screen position given as fractions of the screen,
 * with (0.5, 0.5) at the center, and repeats this each frame unless once is set.
 */
using UnityEngine;
[System.Serializable]
public class ScreenClamper : MonoBehaviour {
	
	
	public Vector2 offset;
	public Camera cam;
	public bool once=true;
	
	
	public virtual void Start () {
		
		Process();
	}
	
	public virtual void Update () {

		if(!once)Process();
	}


	public virtual void Process () {
		
		Vector3 p=cam.ScreenToWorldPoint(new Vector2(Screen.width *offset.x,Screen.height*offset.y));
		transform.position=p;

		
	}		
	
}
