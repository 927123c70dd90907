/*
 * Replaces this object's renderer material with sendObj[1] when the tag in sendObj[0] matches
 * _tag, ignoring case and surrounding spaces.
 */
using UnityEngine;


[System.Serializable]	 
public class Chunk_enviroment_material:MonoBehaviour{
	
	public string _tag;

	virtual public 
	void Set_enviroment_material_byTag (object[] sendObj)
	{
		var tagKey = (string)sendObj[0];
		Material mat = (Material)sendObj[1];
		
		if (_tag.Trim().ToUpper() ==tagKey.Trim().ToUpper()){
			
			renderer.material = mat;
		}
	}
}
