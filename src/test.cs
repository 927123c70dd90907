/*
 * Shows the currentName of the Map component on the same GameObject as an on-screen label.
 */
using UnityEngine;

[System.Serializable]
public class test : MonoBehaviour
{


	public test()
	{
	
	}

	public  void  Start (){}
	public  void  Update (){
	}
public void OnGUI()
{
	GUILayout.Label("                                    " + GetComponent<Map>().currentName);
}
}
