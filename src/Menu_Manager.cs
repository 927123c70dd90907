/*
 * Empty MonoBehaviour whose Start and Update contain no code.
 */
using UnityEngine;

#pragma warning disable 219
#pragma warning disable 1591

[System.Serializable()]
public partial class Menu_Manager : MonoBehaviour {

	public Menu_Manager () {
	}

	public virtual void Start () {
	}

	public virtual void Update () {
	}

}
#pragma warning restore 1591
