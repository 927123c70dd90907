/*
 * Serializable item entry; GetRndPerfab picks a uniformly random prefab from _Perfab, or returns
 * null when the array is empty.
 */
using UnityEngine;

[System.Serializable] 
public class ChunkItem {
  public string _name;
  public string _perfix;
  public bool flyeable;
  public bool boss_visible;
  public GameObject[] _Perfab;

  public virtual GameObject GetRndPerfab(){
	if (_Perfab.Length > 0){
	return _Perfab[Random.Range(0,_Perfab.Length)];
	}else{ return null;}
}

}
