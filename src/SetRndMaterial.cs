using UnityEngine;
[System.Serializable]
public class SetRndMaterial : MonoBehaviour {
	
	public Material[] mats;
	
	// Use this for initialization
	public virtual void Start () {

		// The int Random.Range excludes its maximum, so any element can be picked. An empty array
		// throws.
		GetComponent<Renderer>().material=mats[Random.Range(0,mats.Length)];
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
