/*
 * Keeps a registry of scene actors. Each Actor adds itself to GameManager.P in Awake and removes
 * itself in OnDestroy, and the static finders scan GameManager.P.actors by actorName or strFlag1.
 * The Unity callbacks forward to underscore hooks, so subclasses override _Awake, _Start or
 * _OnDestroy and still keep the registration.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class Actor : MonoBehaviour
{
	public string actorName;
	public bool destroyWithSaveMe;
	[HideInInspector]
	public bool flag1;
	[HideInInspector]
	public String strFlag1;
	public Actor()
{
	actorName = String.Empty;
}
	
	public virtual void Awake (){
		_Awake();
	}
	public virtual void _Awake (){
		// Without a GameManager the actor is simply not registered, and none of the finders will
		// return it.
		if (GameManager.P != null)
			GameManager.P.AddActor(this);
	}
	public virtual void Start (){
		_Start();
	}
	public virtual void _Start (){
	}
	public virtual void OnDestroy (){
		GameManager.P.RemoveActor(this);
		_OnDestroy();
	}
	public virtual void _OnDestroy (){
	}
	public virtual Transform MyTransform (){
		return transform;
	}
	/// <summary>
	/// Scans the whole list without stopping, so with duplicate names it returns the last match in
	/// list order, and null when nothing matches.
	/// </summary>
	public static Actor FindActorByTag (String aN){
		Actor found = null;
		foreach (Actor a in GameManager.P.actors){
			if ((a.actorName == aN)){
				found = a;
			}
		}
		return found;
	}
	/// <summary>
	/// Returns an empty array, not null, when no actor matches.
	/// </summary>
	public static Actor[] FindActorsByTag (String aN){
		System.Collections.Generic.List<Actor> list = new System.Collections.Generic.List<Actor>();
		foreach (Actor a in GameManager.P.actors){
			if ((a.actorName == aN)){
				list.Add(a);
			}
		}
		return list.ToArray();
	}
	public static Actor[] FindActorsByStrFlag (String aN){
		System.Collections.Generic.List<Actor> list = new System.Collections.Generic.List<Actor>();
		foreach (Actor a in GameManager.P.actors){
			if ((a.strFlag1 == aN)){
				list.Add(a);
			}
		}
		return list.ToArray();
	}
	/// <summary>
	/// An actor is added once, even if both names equal its actorName.
	/// </summary>
	public static Actor[] FindActorsByTag (String aN, String aN2){
		System.Collections.Generic.List<Actor> list = new System.Collections.Generic.List<Actor>();
		foreach (Actor a in GameManager.P.actors){
			if (((a.actorName == aN) || (a.actorName == aN2))){
				list.Add(a);
			}
		}
		return list.ToArray();
	}
	public static Actor[] FindAll (){
		return GameManager.P.actors.ToArray();
	}
	public static Actor[] FindActorsByTag (String aN, String aN2, String aN3){
		System.Collections.Generic.List<Actor> list = new System.Collections.Generic.List<Actor>();
		foreach (Actor a in GameManager.P.actors){
			if ((((a.actorName == aN) || (a.actorName == aN2)) || (a.actorName == aN3))){
				list.Add(a);
			}
		}
		return list.ToArray();
	}
	public virtual void SetStrFlag1 (String str){
		strFlag1 = str;
	}
	public virtual String GetStrFlag1 (){
		return strFlag1;
	}
}
