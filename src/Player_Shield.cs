/*
 * Switches the shield's particle object on or off; the empty Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Player_Shield : MonoBehaviour {

	public GameObject particelObject;

	public Player_Shield() {}
	
	public virtual void Start () {}

	public virtual void Update () {}

	public virtual void Shield_On () {particelObject.SetActive(true);}
	
	public virtual void Shield_Off () {particelObject.SetActive(false);}
}
