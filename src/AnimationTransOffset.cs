/*
 * Applies a fixed local position and rotation offset after animation each frame, either replacing
 * the local pose when ovveride is on or adding onto it.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class AnimationTransOffset : MonoBehaviour
{
	public Vector3 offset_pos;
	public Vector3 offset_rot;
	public bool ovveride;
	public AnimationTransOffset()
{
}
	
	public virtual void LateUpdate (){
		if(ovveride){
			transform.localPosition = offset_pos;
			Vector3 eulerRot = offset_rot;
			Quaternion quaternion = transform.localRotation;
			quaternion.eulerAngles = eulerRot;
			transform.localRotation = quaternion;
		} else {
			// Adds onto whatever pose is present, so the result only stays constant if something
			// rewrites the pose every frame; otherwise the offset builds up frame after frame.
			transform.localPosition = (transform.localPosition + offset_pos);
			Vector3 eulerRot = (transform.localRotation.eulerAngles + offset_rot);
			Quaternion quaternion = transform.localRotation;
			quaternion.eulerAngles = eulerRot;
			transform.localRotation = quaternion;
		}
	}
	public virtual void Main (){
	}
}
