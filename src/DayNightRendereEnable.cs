/*
 * Shows the renderer only while day/night time lies within showRange, inclusive at both ends,
 * rechecked on a repeating timer.
 */
using UnityEngine;

[System.Serializable] 

public class DayNightRendereEnable :MonoBehaviour{

	public Vector2  showRange;
	public float updateRate=0.1f;
	public Vector2 rand = Vector2.one;
	
	virtual public 
void Start() {
			
		// The interval is updateRate times a random factor from rand. For example, 0.1 with a
		// factor of 1.5 gives 0.15 s, which staggers the instances.
		InvokeRepeating("Refresh",0,updateRate*Random.Range(rand.x,rand.y));

	}
	
	
	virtual public void Refresh (){
		
		renderer.enabled = (showRange.x <= Chunk_Manager.P.GetDayNightTime()  && showRange.y >= Chunk_Manager.P.GetDayNightTime());
	
	}
	
	
	virtual public 
void Main() {}
}
