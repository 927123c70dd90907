/*
 * Actor base whose Start and Update only forward to the empty _OnStart and _OnUpdate hooks, which
 * subclasses override.
 */
using UnityEngine;

[System.Serializable()]
public partial class AI_Base : Actor {
    public float dataWeight_0=0f; //[0-1]
    public float dataWeight_1=0f; //[0-1]
    public float dataWeight_2=0f; //[0-1]
    public AI_Base () {
	}

	public override void Start () {
		_OnStart();
	}

	public virtual void Update () {
		_OnUpdate();
	}

	public virtual void _OnStart () {
	}

	public virtual void _OnUpdate () {
	}

}
