/*
 * Each frame, casts a ray from the camera through every touch against the chosen layers and sends
 * messages carrying the touch index. Began and Ended touches notify both the hit object and
 * everything under the root object. Moved or Stationary touches notify only the hit object. A
 * zero-touch message is broadcast once when the touch count falls to zero.
 */
using UnityEngine;

[System.Serializable]
public class TouchManager : MonoBehaviour
{
	public GameObject 					_root;
	public Camera 						_camera;
	public LayerMask 					_layers;
	
	private bool						isSendZeroTouch = true;
	private int 						lastTouchCount;
	private int 						currentTouchCount;
	
	public virtual void Start ()
	{
		
	}
	
	public virtual void Update ()
	{
		Process();
	}

	public virtual void Process ()
	{
		RaycastHit hitInfo = new RaycastHit();
        for (var i = 0; i < Input.touchCount; ++i) 
		{
			var touch = Input.GetTouch(i);
			Ray ray = _camera.camera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y));

			if (touch.phase == TouchPhase.Began) 
			{
				// Hits count only within 40 units along the ray, and the root broadcast still
				// happens on a miss.
				if (Physics.Raycast(ray, out hitInfo, 40, _layers))
					hitInfo.transform.SendMessage("C_TouchDown", i, SendMessageOptions.DontRequireReceiver);
				
				_root.BroadcastMessage("OnTouchDown", i, SendMessageOptions.DontRequireReceiver);
			}
			if (touch.phase == TouchPhase.Ended) 
			{
				if (Physics.Raycast(ray, out hitInfo, 40, _layers))
					hitInfo.transform.SendMessage("C_TouchUp", i, SendMessageOptions.DontRequireReceiver);
				
				_root.BroadcastMessage("OnTouchUp", i, SendMessageOptions.DontRequireReceiver);
			}
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
				if (Physics.Raycast(ray, out hitInfo, 40, _layers))
					hitInfo.transform.SendMessage("C_TouchInSide", i, SendMessageOptions.DontRequireReceiver);
        }
		
		currentTouchCount = Input.touchCount;
		// Comparing with last frame's count fires the zero-touch message only on the frame touches
		// end, not on every idle frame.
		if (currentTouchCount != lastTouchCount)
			if (currentTouchCount == 0)
				_OnZeroTouch();
		
		lastTouchCount = currentTouchCount;
    }
	
	public virtual void _OnZeroTouch ()
	{
		_root.BroadcastMessage("OnZeroTouch", SendMessageOptions.DontRequireReceiver);
	}
}
