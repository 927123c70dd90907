using UnityEngine;

[System.Serializable] 
[ExecuteInEditMode]
public class DELETE_KEY:MonoBehaviour {

	virtual public 
void Start() {
	
	}
	
	// Update is called once per frame
	virtual 
	public		void Update () {
	
		// Runs every frame, in edit mode too, deleting all PlayerPrefs while this component is
		// active.
		PlayerPrefs.DeleteAll();
		Debug.Log("DeleteAll");
	}
	
	virtual public void Main(){}
}
