/*
 * Static editor and messaging helpers. DrawArrowLine uses the Gizmos API, so it belongs in
 * OnDrawGizmos-style callbacks. All_BroadcastMessage sends one message to every active GameObject.
 */
using UnityEngine;

static  public class Util_functions 
{
	static public void DrawArrowLine( Vector3 vec1, Vector3 vec2, float size, Color color)
	{
		Gizmos.color = color;

		Vector3 c =  Vector3.Lerp(vec1,vec2,0.5f);
		// d has length size*0.1, and n is perpendicular to it in the horizontal plane. With size
		// 10 the two barbs start at the midpoint and reach 2 units back along the line and 1 unit
		// to each side.
		Vector3 d =  Vector3.Normalize(vec2 - vec1) * size * 0.1f;
		Vector3 n =  Vector3.Cross(d, Vector3.up );	
		Gizmos.DrawLine(vec1, vec2);
		Gizmos.DrawLine(c ,c+ n -d*2) ;
		Gizmos.DrawLine(c, c - n -d*2) ;	
	}	

	static public void DrawTextAtPoint ( Vector3 vec , string str ,Color color)
	{
	}	

	static public void All_BroadcastMessage (string str , object val  )
	{	
		foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject)) )			
			go.SendMessage(str, val , SendMessageOptions.DontRequireReceiver);		
		
	}
}
