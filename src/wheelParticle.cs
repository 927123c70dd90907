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
		// Faces back along the way it came, from the current position toward last frame's, easing
		// at twice the frame time.
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(lastPos - transform.position, Vector3.up), Time.deltaTime * 2f);
		lastPos = transform.position;
	}
}
