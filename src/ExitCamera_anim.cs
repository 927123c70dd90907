/*
 * Relays ChangeCam to the GameManager main car camera switch; ChangeCar does nothing.
 */
using UnityEngine;

[System.Serializable()]
#pragma warning disable 1591
public partial class ExitCamera_anim : MonoBehaviour {
	public ExitCamera_anim () {
	}

	public virtual void ChangeCam () {
		GameManager.P.SetMainCarCamera();
	}

	public virtual void ChangeCar () {
	}

}
#pragma warning restore 1591
