/*
 * Declares only empty Start, Update and Main methods, so the component adds no behavior.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class Boss : MonoBehaviour
{
	public Boss()
{
}
	
	public virtual void Start (){
	}
	public virtual void Update (){
	}
	public virtual void Main (){
	}
}
