/*
 * Plays voice clips, choosing a clip by matching an audio name and then an actor name, with both
 * matches ignoring case. Then it picks one clip at random from the matching actor entry. Volume
 * comes from the "sfxAudio" preference and is read only when RefreshVolume runs.
 */
using UnityEngine;
using System;


[System.Serializable]
public class VocalManager : MonoBehaviour 
{
	static public VocalManager P;
	public  AudioItems[] audioList;
	float volume;
	public VocalManager()
	{
		volume = 1;
	}

	public  void Awake ()
	{
		P = this;
		RefreshVolume();
	}
	
	public void Play ( string audioName ,string  actorName )
	{
		foreach (AudioItems item in audioList)
		{
			if ( item.audioName.ToUpper() == audioName.ToUpper() )
			{
				foreach (ActorTypeVocal act in item.items)
				{									
					if ( actorName.ToUpper() ==  act.actorName.ToUpper() )
					{	
						try 
						{
						if ( volume != 0)
							audio.PlayOneShot( act.audio[UnityEngine.Random.Range(0,act .audio.Length) ]);
						audio.volume = volume;
						} catch (Exception) {	} 
					}	
				}			
				

			}			
		}
	}
	public void Stop ()
	{
		audio.Stop();
	}
	
	public void RefreshVolume ()
	{	
		volume = CustomPlayerPrefs.GetFloat ("sfxAudio",1 ); 
	}
}
[Serializable]
public class ActorTypeVocal
{
	public 	string  			actorName;
	public 	AudioClip[]			audio;
}
[Serializable]
public class AudioItems
{
	public String 					audioName;
	public ActorTypeVocal[] 		items;
}
