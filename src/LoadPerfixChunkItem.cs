/*
 * After waiting two frames, hands itself, with its perfix, to
 * Chunk_Manager.MSG_LoadPerfixChunkItem.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] 
public class LoadPerfixChunkItem :MonoBehaviour{

	public string perfix;
	
 	 virtual public IEnumerator Start() {
		yield return null;
		yield return null;
		Chunk_Manager.P.MSG_LoadPerfixChunkItem(this);
	}
	
}
