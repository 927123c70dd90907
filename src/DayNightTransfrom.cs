/*
 * Each frame moves the local position from dayPos (time 0) to nightPos (time 1) according to
 * day/night time.
 */
using UnityEngine;

[System.Serializable] 

public class DayNightTransfrom  :MonoBehaviour{

	public Vector3  dayPos;
	public Vector3 nightPos;
	virtual public 
void Start() {


	}
	
	// Update is called once per frame
	virtual public 
void Update () {
			transform.localPosition = Vector3.Lerp(dayPos,nightPos,Chunk_Manager.P.GetDayNightTime());
	}
	virtual 	public void Main(){}
}
