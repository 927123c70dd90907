/*
 * Each physics step, turns spine to the camera's yaw and fades the flare by how far its own yaw
 * differs from the camera's.
 */
using UnityEngine;

[System.Serializable]
public class flare : MonoBehaviour
{
	public  Transform spine ;
	public  Renderer _renderer ;
	public  Color color;
	public  bool  OnRotation;
	
	public flare ()
	{
		OnRotation = true ;
	}
	
	
	public  void  Start (){}
	
	
	public  void  FixedUpdate (){
	
		
		float _y = CameraCollection.P.GetYRotation();			
		Quaternion spineRotation = spine.rotation;
		spineRotation.eulerAngles = new Vector3(0,_y,0);
		spine.rotation = spineRotation;


		if (OnRotation){
			
			Vector3 dirToFog = (CameraCollection.P.GetPosition() - transform.position);
			Vector3 _fwd = (CameraCollection.P.GetForward()) ;
			
			dirToFog.y =0;
			_fwd.y =0;
			
			// Alpha is (|yaw difference|/180)^5 * 2, clamped to 1. A 180° difference gives 1, 90°
			// gives 0.0625 and 0° gives 0.
			color.a	 =  (Mathf.Clamp01 (Mathf.Pow ( Mathf.Abs (Mathf.DeltaAngle (_y, transform.eulerAngles.y) )/180 ,5) * 2));						

			_renderer.material.SetColor("_TintColor" ,  color);
		}				
	}
}
