/*
 * Each frame moves the object along its forward axis at seven units per second; its other methods
 * are empty.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Donkey : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.position += transform.forward * Time.deltaTime  * 7;
	}

	public virtual void Main()
	{
	}
}
