/*
 * Holds one spawned child. Init destroys the previous instance, then clones obj at this transform
 * and parents it here; a null obj only clears.
 */
using UnityEngine;
[System.Serializable] 
public class SkySymbol:MonoBehaviour {

	GameObject lastInit;
	virtual public void Init (GameObject obj)
	{
			if(lastInit!=null)
			Destroy(lastInit);
			
			if(obj!=null){
						var go  = (GameObject)Instantiate(obj,transform.position,transform.rotation);
						go.transform.parent = transform;
						
						lastInit = go;
				}
			
		}


	virtual public 
void Main() {
	
	}
}
