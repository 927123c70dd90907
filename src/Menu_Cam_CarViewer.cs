/*
 * Empty MonoBehaviour: its Start and Update contain no code, so it has no effect.
 */
#pragma warning disable 219
#pragma warning disable 1591

using UnityEngine;

[System.Serializable()]
public partial class Menu_Cam_CarViewer : MonoBehaviour {
	public Menu_Cam_CarViewer () {
	}

	public virtual void Start () {
	}

	public virtual void Update () {
	}

}
#pragma warning restore 1591
