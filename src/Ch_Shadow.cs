/*
 * An empty component whose Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Ch_Shadow : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
