/*
 * Keeps the sky cameras aligned with the main camera in rotation and in fov plus offsetFov. While
 * the game runs, it slowly sways spine's yaw and follows the car's height.
 */
using UnityEngine;
[System.Serializable]
public class SkyBox : MonoBehaviour {
	
	public Transform mainCam;
	public Transform skyCam;
	
	
	public Transform skyCamItem;
	
	public Transform spine,spine2;
	
	public float offsetFov;
	
	
	
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		
		skyCam.rotation=mainCam.rotation;
		skyCam.GetComponent<Camera>().fov=mainCam.GetComponent<Camera>().fov+offsetFov;
		
		
		
		
		skyCamItem.GetComponent<Camera>().fov=mainCam.GetComponent<Camera>().fov+offsetFov;
		
		
		if(GameManager.P.isStartedGame)
		{



			float angle=spine.eulerAngles.y+Time.deltaTime*Mathf.Sin(Time.time*0.6345f) * Mathf.Cos(Time.time*0.3675f)*2;



		
			spine.eulerAngles=new Vector3(spine.eulerAngles.x,angle,spine.eulerAngles.z);
			
			
			
		
		



						
			// The target y is minus the car's ground distance minus 2, so a car 3 units up aims
			// spine at -5.
			float newY=Mathf.Lerp(spine.localPosition.y,-CarPlayer.P.GetDisFromGround()-2, Time.deltaTime * 5);
			spine.localPosition= new Vector3(spine.localPosition.x,newY,spine.localPosition.z);



		}

		
		
	}
}
