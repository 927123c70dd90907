/*
 * Serializable holder for an inspector-assigned array of text assets.
 */
using UnityEngine;

[System.Serializable] 

public class ChunkData {
	public TextAsset[] _data;

}
