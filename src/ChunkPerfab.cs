/*
 * Serializable wrapper around an array of prefab GameObjects, editable in the inspector.
 */
using UnityEngine;

[System.Serializable] 
public class ChunkPerfab  {
	 public GameObject[] perfabs;
}
