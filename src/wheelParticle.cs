/*
 * Turns the object toward its direction of movement since the previous frame, blending at twice
 * the frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class wheelParticle : MonoBehaviour
{
	public Vector3 lastPos;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(transform.position - lastPos, Vector3.up), Time.deltaTime * 2f);
		lastPos = transform.position;
	}
}
