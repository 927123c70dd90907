/*
 * Forwards this object's _tag to Chunk_Manager when any collider whose root is tagged "Player"
 * enters the trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class Chunk_Way_Trigger : MonoBehaviour 
{
	public string _tag =  string.Empty;
	public virtual void OnTriggerEnter(Collider other)
	{
		if(  other.transform.root.tag == "Player" )
			Chunk_Manager.P.OnTriggerEnter_Chunk_Way(_tag);
	}
}
