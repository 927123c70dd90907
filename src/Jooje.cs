/*
 * Flipbook: each frame shows one of `frames` on the renderer's material, looping at 13 frames per
 * second.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Jooje : MonoBehaviour
{
	public Texture[] frames;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		renderer.material.mainTexture = frames[(int)Mathf.Repeat(Time.time * 13f, (float)frames.Length)];
	}

	public virtual void Main()
	{
	}
}
