/*
 * Each frame writes Chunk_Manager's day/night time into the shared material's _Blend property.
 */
using UnityEngine;
[System.Serializable] 
public class DayNightMaterialBlend:MonoBehaviour {

	virtual public 
void Update () {
			renderer.sharedMaterial.SetFloat("_Blend",Chunk_Manager.P.GetDayNightTime());	
	}
	virtual public void Main(){}
}
