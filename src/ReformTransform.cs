/*
 * Randomizes an object's rotation, uniform scale and position within the inspector ranges when
 * ReformTransform_Process is called; nothing runs by itself.
 */
using System;
using UnityEngine;

[Serializable]
public class ReformTransform : MonoBehaviour {

	public bool rnd_rotate_y;

	public bool rnd_rotate_x;

	public bool rnd_rotate_z;

	public float rnd_rotate_XZ;

	public float stepRotate;

	public Vector2 rnd_scale_range;

	public Vector2 rnd_pos_Y;

	public Vector2 rnd_pos_Z;

	public Vector2 rnd_pos_X;
	
	public ReformTransform() {
		stepRotate = 1.0f;
	}

	public virtual void ReformTransform_Process () {
		
		float rand_Scale;
		
		// Each enabled axis adds a whole number from 0 to 359, because the int Range excludes 360,
		// times stepRotate; a stepRotate of 0.5 keeps the turn under 180 degrees.
		if (rnd_rotate_y)
			transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles + new Vector3( 0, Mathf.Round(UnityEngine.Random.Range(0, 360)) * stepRotate,  0));
		
		if (rnd_rotate_x)
			transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles + new Vector3( Mathf.Round(UnityEngine.Random.Range(0, 360)) * stepRotate, 0,  0));
		
		if (rnd_rotate_z)
			transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles + new Vector3( 0, 0, Mathf.Round(UnityEngine.Random.Range(0, 360)) * stepRotate));
		
		// X and then Z are each tilted by up to rnd_rotate_XZ either way, applied one after the
		// other so the Z step reads the already tilted rotation.
		float num = transform.localRotation.eulerAngles.x + UnityEngine.Random.Range (-rnd_rotate_XZ, rnd_rotate_XZ);
		
		var localRotation = transform.localRotation;
		
		var eulerAngles = localRotation.eulerAngles;
		
		var num2 = num;
		
		eulerAngles.x = num2;
		
		localRotation.eulerAngles = eulerAngles;
		
		transform.localRotation = localRotation;
		
		var num3 = transform.localRotation.eulerAngles.z + UnityEngine.Random.Range (-rnd_rotate_XZ, rnd_rotate_XZ);
		
		var localRotation2 = transform.localRotation;
		
		var eulerAngles2 = localRotation2.eulerAngles;
		
		var num4 = num3;
		
		eulerAngles2.z = num4;
		
		localRotation2.eulerAngles = eulerAngles2;
		
		transform.localRotation = localRotation2;
		
		
		rand_Scale = UnityEngine.Random.Range (rnd_scale_range.x, rnd_scale_range.y);
		
		transform.localScale = Vector3.one * rand_Scale;
		
		// The lower bound of each offset range is negated, so rnd_pos_X of (2, 3) moves between -2
		// and 3 along the object's own right axis, after the new rotation.
		transform.position = transform.position + (transform.right * UnityEngine.Random.Range(-rnd_pos_X.x,rnd_pos_X.y) + transform.forward * UnityEngine.Random.Range(-rnd_pos_Z.x,rnd_pos_Z.y) + transform.up * UnityEngine.Random.Range(-rnd_pos_Y.x,rnd_pos_Y.y));
	}

	public virtual void Main () {}
}
