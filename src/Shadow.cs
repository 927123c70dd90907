/*
 * Keeps a shadow under G. It snaps to the ground below G plus yOffset, or eases toward G when the
 * downward ray hits nothing, and it turns to G's heading.
 */
using UnityEngine;
[System.Serializable]
public class Shadow : MonoBehaviour {

	public Transform H;
	public Transform G;
	
	public float yOffset;
	
	
	private Vector3 firstScale;
	
	// Use this for initialization
	public virtual void Start () {


		
	}
	
	
	// Update is called once per frame
	public virtual void Update () {
		

		RaycastHit hit=new RaycastHit();
		
		
		
		if(Physics.Raycast(G.position,Vector3.down,out hit))
		{
			
			
			transform.position=hit.point+Vector3.up*yOffset;
			
			
		}
		else
		{
			
			
			
			
			transform.position=Vector3.Lerp(transform.position,G.position+Vector3.up*yOffset,Time.deltaTime*4);
			
		}

		float thisAngle= Quaternion.LookRotation(G.forward,Vector3.up).eulerAngles.y;
		
		Quaternion rot = transform.rotation;
		// Only yaw is taken from G; the shadow keeps its own x and z tilt.
		rot.eulerAngles=new Vector3(rot.eulerAngles.x,thisAngle,rot.eulerAngles.z);		
		transform.rotation = rot;
		
		
	}
}
