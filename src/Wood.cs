/*
 * Destroys its own GameObject ten seconds after Start.
 */
using System;
using UnityEngine;

[Serializable]
public class Wood : MonoBehaviour 
{
	public virtual void Start()
	{
		UnityEngine.Object.Destroy(gameObject,10f);
	}
}
