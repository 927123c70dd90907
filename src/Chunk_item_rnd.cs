using UnityEngine;

/// <summary>
/// Base with empty virtual hooks for subclasses to override.
/// </summary>
[System.Serializable] 
public class Chunk_item_rnd:MonoBehaviour {
	
	
	virtual public 
void Start() {
	
	}
	
	// Update is called once per frame
	virtual public 
void Update () {
	
	}
	virtual public void Main(){}
}
