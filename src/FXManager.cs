/*
 * A singleton that plays named sound effects. Play compares names case-insensitively against
 * audioList, and every matching entry plays one random clip. An entry with its own source gets
 * either a random pitch or a pitch that rises step by step on repeated plays and resets after an
 * idle gap. Entries without a source play on this object's audio component. Volume comes from the
 * stored "sfxAudio" value, and a volume of 0 plays nothing.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;


[Serializable]
public class FXManager : MonoBehaviour
{
	[NonSerialized]
	public static FXManager P = null;
	public AudioFXItems[] audioList;
	[HideInInspector]
	public float volume = 1;

	public virtual void Awake()
	{
		P = this;
		RefreshVolume();
	}


	public virtual void Play(string audioName)
	{
		if(volume != 0)
		{
			int i =0;
			var  a= audioList;
			int count = a.Length;
			for(; i < count; i++)
			{

				if(a[i].audioName.ToUpper() == audioName.ToUpper())
				{
					if(a[i].audioSource)
					{
						// A nonzero tolerance picks a random pitch from 1 up to 1 plus the
						// tolerance.
						if(Mathf.Abs(a[i].pitchTlorance) > 0)
						{
							a[i].audioSource.pitch = 1 + UnityEngine.Random.Range(0, a[i].pitchTlorance);
						}
						else
						{
							// With startPitch 1, stepAdder 0.1 and resetTimer 0.5, three plays 0.2
							// seconds apart use pitches 1, 1.1 and 1.2.
							a[i].audioSource.pitch += a[i].stepAdder;
							if(Time.time - a[i].lastPlayTime > a[i].resetTimer)
							{
								a[i].audioSource.pitch = a[i].startPitch;
							}
							a[i].lastPlayTime = Time.time;
						}
						a[i].audioSource.volume = volume * a[i].baseVolume;
						a[i].audioSource.PlayOneShot(a[i].audio[UnityEngine.Random.Range(0, a[i].audio.Length)]);

					}
					else
					{
						audio.volume = volume * a[i].baseVolume;
						audio.PlayOneShot(a[i].audio[UnityEngine.Random.Range(0, a[i].audio.Length)]);
					}
				}
			}
		}
	}

	public virtual void RefreshVolume()
	{
		volume = CustomPlayerPrefs.GetFloat("sfxAudio", 1);
		// A changed setting takes effect only after this method is called again.
		audio.volume = volume;
	}

}

[Serializable]
public class AudioFXItems
{
	public string audioName;
	public float pitchTlorance;
	public float stepAdder;
	public float baseVolume =1;

	public float startPitch;
	public float resetTimer;

	public AudioClip[] audio;

	public AudioSource audioSource;
	[HideInInspector]
	public float lastPlayTime;
}
