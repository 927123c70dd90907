/*
 * Spins the object by speed degrees per second on each local axis, scaled by frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotator : MonoBehaviour {

	public Vector3 speed;

	public Rotator() {}

	public virtual void Start () {}

	public virtual void Update () {
		transform.localEulerAngles = transform.localEulerAngles + speed * Time.deltaTime;
	}

	public virtual void Main () {}
}
