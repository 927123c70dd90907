/*
 * Spins a viewed car by writing an accumulated yaw into animationTransOffset each frame from
 * decaying SetDelta input, or eases it back to zero when returnToBack is set.
 */
using UnityEngine;

[System.Serializable()]
#pragma warning disable 1591
public partial class Menu_CarViewer : MonoBehaviour {
	public AnimationTransOffset animationTransOffset;
	float offsetValue = 0;
	float deltaSmooth = 0;
	float delta = 0f;
	public float speed;
	public float timeToZero;
	float aa=0;
	public bool returnToBack;
	float autoRotate;
	public Menu_CarViewer () {
		speed = 1;
		timeToZero = 1;
	}

	public virtual void Start () {
	}

	public virtual void Update () {
		if(returnToBack) {
			offsetValue = Mathf.LerpAngle(offsetValue, 0, Time.deltaTime*6);
		} else {
			offsetValue+=deltaSmooth*Time.deltaTime;
		}
		animationTransOffset.offset_rot.y = offsetValue;
		// More than a second after SetDelta zeroes aa, 15 joins the target, so the car idles at
		// about 15 units of yaw per second.
		deltaSmooth = Mathf.Lerp(deltaSmooth, delta+((aa<=1)?0:15), Time.deltaTime*14);
		if(timeToZero!=0)
			delta = Mathf.Lerp(delta, 0, Time.deltaTime/timeToZero);
		aa+=Time.deltaTime;
	}

	public virtual void SetDelta (float val) {
		delta = val;
		aa=0;
	}

}
#pragma warning restore 1591
