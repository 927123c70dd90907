/*
 * Sets the renderer's material to items[id]; with autoSetColorRnd on, Start picks a random index
 * among all items.
 */
using UnityEngine;

using System;

[Serializable]
public class MaterialSelector : MonoBehaviour
{
	public Material[] items;
	public bool autoSetColorRnd;

	public virtual void Start()
	{
		if (autoSetColorRnd == true)
		{
			SetMaterialSelector(UnityEngine.Random.Range(0, items.Length));
		}
	}
	
	public virtual void SetMaterialSelector(int id)
	{
		renderer.material = items[id];
	}
}
