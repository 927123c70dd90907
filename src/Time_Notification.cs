/*
 * An empty component: its constructor, Start and Update do nothing.
 */
using UnityEngine;


[System.Serializable]
public class Time_Notification : MonoBehaviour
{
	public Time_Notification ()
	{

	}

	public  void  Start (){}
	
	public  void  Update (){}
}
