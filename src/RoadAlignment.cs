/*
 * At Start, projects this object's position onto Chunk_Manager's road by curve time. It then
 * offsets the point sideways by the target's side offset and copies only the axes selected by
 * setX, setY and setZ into its own position.
 */
using System;
using UnityEngine;

[Serializable]
public class RoadAlignment : MonoBehaviour 
{
	public Transform target;
	public bool setX;
	public bool setY;
	public bool setZ;

	public virtual void Start()
	{
		var v = Chunk_Manager.P.TimeToSidePos (Chunk_Manager.P.PosToTime (transform.position, false), Chunk_Manager.P.GetSideOfsetPosition (target.position, false), false);
		if (setX)
			transform.position = new Vector3(v.x , transform.position.y, transform.position.z);
		if (setY)
			transform.position = new Vector3(transform.position.x ,v.y , transform.position.z);
		if (setZ)
			transform.position = new Vector3(transform.position.x, transform.position.y,v.z);
	}
}
