/*
 * A MonoBehaviour with empty Start, Update and Main methods, so it does nothing at runtime.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;


[Serializable]
public class Hendone : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
