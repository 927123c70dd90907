/*
 * Activates only the items entry at index id and deactivates the rest, skipping nulls. It stores
 * id in _tempId and reapplies it on OnEnable; an id outside the array leaves every item inactive.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectSelector : MonoBehaviour 
{
	public GameObject[] items;
	public int _tempId;

	virtual public void SetObjectSelector(int id)
	{
		var i =  0;
		_tempId = id;
		for (var ti = 0; ti < items.Length ; ti ++)
		{
			if(items[ti] != null)
			items[ti] .SetActive(i==id);
			i++;
		}
		
	}
	public virtual void OnEnable()
	{
		SetObjectSelector(_tempId);
	}
}
