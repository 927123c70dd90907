/*
 * Builds three AnimationCurves, one per axis, from the node positions, keyed by cumulative
 * distance along the node chain. Curve time is therefore distance travelled, and length is the
 * total. Refresh runs in Start and every Update unless dontUpdate is set. TimeToPos, TimeToDir and
 * TimeToSidePos sample the curves, and PosToTime does a coarse-to-fine search for the time nearest
 * a point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PatchCurve : MonoBehaviour 
{
	public List<Transform> _nodes;

	AnimationCurve ac_x;


	AnimationCurve ac_y;


	AnimationCurve ac_z;

	float length = 0;

	public bool dontUpdate = false;
	public bool debug = false;
	

	public virtual void Start()
	{
		if (dontUpdate == false)
						Refresh ();
	}
	
	public virtual void AddItem(Transform t)
	{
		_nodes.Add (t);
	}
	public virtual void AddPackItem(Transform[] t)
	{
		// Starts at index 1, so t[0] is never added.
		for (var i = 1; i < t.Length; i ++) {
			AddItem(t[i]);		
		}

		Refresh ();
	}

	public virtual float GetLength()
	{
		return length;
	}

	public virtual Transform[] GetNodes()
	{
		return _nodes.ToArray ();
	}

	public virtual void RemoveNulls()
	{
		// Each pass removes the first null found and repeats the index, so every null is gone when
		// the loop ends.
		for (var i = 0; i <_nodes.Count; i ++) {
				for (var j = 0; j < _nodes.Count; j ++)
		if(_nodes[j] == null)
				{
			_nodes.Remove(_nodes[j]);
			i --;
			break;
		}
		}
	}
	
	public virtual void Update()
	{
		if (dontUpdate == false)
						Refresh ();
	}
	
	public virtual void Refresh()
	{
		ac_x = new AnimationCurve ();
		ac_y = new AnimationCurve ();
		ac_z = new AnimationCurve ();
		
		float timer = 0;
		
		for (int i = 0; _nodes.Count > i; i++) {
			
			if (_nodes [i] != null) {
				var d = 0f; 
				Vector3 pos = _nodes [i].position;
				if (i > 0) {
					d = Vector3.Distance (pos, _nodes [i - 1].position);
					// Example: nodes at (0,0,0), (3,4,0) and (3,4,12) get keys 0, 5 and 17, so
					// length becomes 17.
					timer += d;
				}
				
				ac_x.AddKey (timer, pos.x);
				ac_y.AddKey (timer, pos.y);
				ac_z.AddKey (timer, pos.z);
			} else {
				// A null node clears all nulls and rebuilds the curves from scratch.
				RemoveNulls();
				Refresh();
				return;
			}
		}
		length = timer;
	}
	
	public virtual Vector3 TimeToPos(float t)
	{
		return new Vector3(ac_x.Evaluate (t) , ac_y.Evaluate  (t) , ac_z.Evaluate  (t));
	}
	
	public virtual Vector3 TimeToSidePos(float t, float s)
	{
		// When heading +z, Cross(dir, up) is -x, so a positive s shifts the point toward +x.
		return TimeToPos (t) - Vector3.Cross (TimeToDir (t), Vector3.up) * s;
	}
	
	public virtual Vector3 TimeToDir(float t)
	{
		// The direction comes from a fixed 0.13 lookahead along the curve.
		return Vector3.Normalize (TimeToPos (t + 0.13f ) - TimeToPos (t));
	}
	public virtual Vector3 TimeToDir(float t, float v)
	{
		return Vector3.Normalize (TimeToPos (t + v) - TimeToPos (t));
	}
	
	public virtual float PosToTime(Vector3 v)
	{
		int _try = 0;
		float half = 0;
		// Four rounds, each scanning a window of ±half around the best time so far with step 0.23
		// × half. Example with length 100: round one samples 0, 11.5 … 92, and round two scans
		// ±11.5 around the best sample in steps of about 2.6. The step gets finer each round.
		float t = length / 2; 
		float dist = 99999;
		float distNear = 99999;
		float mid_Near = t;
		
		float dis ;
		
		for (int e = 0; e < 4; e++) {
			half = t; 
			t*= 0.23f;
			float b = mid_Near - half;
			

			
			while(b <mid_Near + half){
				dis =  Vector3.Distance (
				
					new Vector3 (
					
					ac_x.Evaluate (b) , ac_y.Evaluate (b), ac_z.Evaluate (b)),
					
					
					v); 
				_try++;
				
				// The 80-sample budget is shared across rounds, so once it is spent each later
				// round stops after a single sample.
				if(_try > 80) 
				{
					Debug.Log("TimeOut :" + _try);
					break;
				}
				if (dis < distNear)
				{
					distNear = dis;
					dist = b;
				}
			b += t;
			}
			
			mid_Near = dist;
		}


		return dist;
	}
	
	public virtual Vector3 GetNearPos(Vector3 v)
	{
		return TimeToPos ( PosToTime( v) );
	}
}
