/*
 * Moves the camera toward the current CameraPoint with a four-stage eased blend and adds a
 * decaying sine shake on top. Set picks the point and resets the blend, FixedUpdate advances the
 * weights and calls MoveUpdate, and Update runs the shake and also drives MoveUpdate when time is
 * slowed.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class CameraCollection : MonoBehaviour
{
	[NonSerialized]
	public static CameraCollection P;
	public Camera cam;
	public Camera flareCam;
	/// <summary>
	/// These are chained blend weights: weight0 chases 1.02 and each later weight chases the one
	/// before it, so weight3, which drives the motion, eases in from a near-flat start.
	/// </summary>
	float weight0;
	float weight1;
	float weight2;
	float weight3;
	float speed;
	CameraPoint currentCp;
	CameraPoint lastCp;
	public GameObject cameraParticle;
	public GameObject breakObject;
	float shake_seed_1;
	float shake_seed_2;
	float shake_seed_3;
	float shake_power;
	float shake_speed;
	Vector3 shakePos;
	Vector3 shakeRot;
	Vector3 dir;
	Vector3 dirHelper;
	Vector3 velosity;
	Vector3 lastPos;
	public CameraCollection()
{
}
	
	public virtual void Awake (){
		P = this;
	}
	public virtual void FixedUpdate (){
		if((Time.timeScale < 0.01f))return;
		weight0 = Mathf.Lerp(weight0, 1.02f, ((Time.deltaTime*speed)*0.7f));
		weight1 = Mathf.Lerp(weight1, weight0, ((Time.deltaTime*speed)*0.6f));
		weight2 = Mathf.Lerp(weight2, weight1, ((Time.deltaTime*speed)*0.5f));
		weight3 = Mathf.Lerp(weight3, weight2, ((Time.deltaTime*speed)*0.4f));
		// dirHelper starts in Set as the camera's last per-step movement and decays here, so the
		// camera briefly keeps its old motion after a switch.
		dirHelper = Vector3.Lerp(dirHelper, Vector3.zero, Time.fixedDeltaTime);
		MoveUpdate();
	}
	public virtual void Update (){
		if((Time.timeScale < 0.01f))return;
		ShakeProcess();
		// FixedUpdate runs less often as timeScale drops, so below 0.1 the move is also driven
		// from Update.
		if((Time.timeScale < 0.1f)){
			MoveUpdate();
		}
	}
	public virtual void ShowParticle (){
		cameraParticle.SetActive(false);
		cameraParticle.SetActive(true);
		if(IsInvoking("_HideParticle"))CancelInvoke("_HideParticle");
		Invoke("_HideParticle", 3);
	}
	public virtual void BreakEffect (){
		breakObject.SetActive(false);
		breakObject.SetActive(true);
	}
	public virtual void _HideParticle (){
		cameraParticle.SetActive(false);
	}
	public virtual void MoveUpdate (){
		if((Time.timeScale < 0.01f))return;
		velosity = (transform.position - lastPos);
		lastPos = transform.position;
		if(((currentCp != null) && ((lastCp != null)))){
			dir = currentCp.GetTransform().position + shakePos - transform.position;
			// Moves a weight3 fraction of the remaining offset each step, plus the carried-over
			// motion; rotation and fov follow the same fraction.
			transform.position = transform.position+(dir*weight3 + dirHelper);
			transform.rotation = Quaternion.Euler(Quaternion.Lerp(transform.rotation, currentCp.GetTransform().rotation, weight3).eulerAngles + shakeRot);
			cam.fov = Mathf.Lerp(cam.fov, currentCp.GetFov(), weight3);
			if((flareCam != null))flareCam.fov = cam.fov;
		}
	}
	public virtual void ShakeProcess (){
		shake_seed_1 += Time.deltaTime*(shake_speed + shake_power*0.1f);
		shake_seed_2 += Time.deltaTime*(shake_speed*1.0323457f + shake_power*0.1f);
		shake_seed_3 += Time.deltaTime*(shake_speed*1.1023456f + shake_power*0.1f);
		shakePos.x =  Mathf.Sin(shake_seed_1)*shake_power * 0.02f;
		shakePos.y =  Mathf.Sin(shake_seed_2)*shake_power * 0.02f;
		shakePos.z =  Mathf.Sin(shake_seed_3)*shake_power * 0.02f;
		shakeRot.x =  Mathf.Sin(shake_seed_1)*shake_power * 0.2f;
		shakeRot.y =  Mathf.Sin(shake_seed_2)*shake_power * 0.2f;
		shakeRot.z =  Mathf.Sin(shake_seed_3)*shake_power * 0.2f;
		// Decays toward -0.01 and clamps at 0, so the shake ends at exactly zero; from rest,
		// Shake(5) gives offsets up to 0.1 units and 1 degree.
		shake_power = Mathf.Max(0, Mathf.Lerp(shake_power, -0.01f, (Time.deltaTime*4)));
		shake_speed = Mathf.Max(0, Mathf.Lerp(shake_speed, -0.01f, (Time.deltaTime*3)));
	}
	public virtual void Shake (float val){
		shake_speed = 60;
		shake_power += val;
	}
	public virtual Vector2 WordToScreenPoint (Vector3 pos){
		return cam.WorldToScreenPoint(pos);
	}
	public virtual Vector2 ScreenToWorldPoint (Vector3 pos){
		return cam.ScreenToWorldPoint(pos);
	}
	public virtual Vector3 CameraAreaSize (float h){
		// Casts both screen corners at depth h and returns the world spread along x and z,
		// dropping the y difference.
		Vector3 vector3 = cam.ScreenToWorldPoint(new Vector3(0, 0, h));
		Vector3 vector31 = cam.ScreenToWorldPoint(new Vector3((float)Screen.width, (float)Screen.height, h));
		return new Vector3(Mathf.Abs((vector31.x - vector3.x)), Mathf.Abs((vector31.z - vector3.z)), 0);
	}
	public virtual Vector3 GetPosition (){
		return transform.position;
	}
	public virtual Vector3 GetForward (){
		return transform.forward;
	}
	public virtual float GetYRotation (){
		return transform.rotation.eulerAngles.y;
	}
	public virtual void Set (CameraPoint cp, float speed){
		dirHelper = velosity;
		this.speed = speed;
		// A negative speed sets every weight to 1 and keeps it there, because Mathf.Lerp clamps
		// the negative step to 0, so the camera snaps to the point.
		if((speed < 0))
		weight0 = (weight1 = (weight2 = (weight3 = 1)));
		else
		weight0 = (weight1 = (weight2 = (weight3 = 0)));
		if((lastCp == null))
		{
			// On the first call the start point is this object's own CameraPoint; if there is
			// none, lastCp stays null, MoveUpdate does nothing, and the next call takes this
			// branch again.
			lastCp = (this.GetComponent(typeof(CameraPoint)) as CameraPoint);
			currentCp = cp;
		}
		else
		{
			lastCp = currentCp;
			currentCp = cp;
		}
	}
}
