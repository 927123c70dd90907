/*
 * Makes an object blink by moving it to the "TransparentFX" layer and back to the layer it had at
 * Awake.
 */
using UnityEngine;


[System.Serializable]
public class blinking : MonoBehaviour
{
	int myLayer;
	public blinking ()
	{
	}

	public  void Awake ()
	{
		myLayer  = gameObject.layer;
	}

	public void  Blinking_On (){
		gameObject.layer = LayerMask.NameToLayer("TransparentFX");		
	}
	
	public void  Blinking_Off (){
		gameObject.layer = myLayer;
	}
}
