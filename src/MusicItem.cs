/*
 * Fades this AudioSource toward full when its musicId matches MusicManager.P.currentMusic and
 * toward silence otherwise. Its volume is scaled by the manager's two volumes and _Volume. The
 * source stops at exactly zero and restarts once the fade rises above zero.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicItem : MonoBehaviour 
{
	public int musicId;
	public float _Volume=1;
	float volume;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if(musicId == MusicManager.P.currentMusic)
			volume =Mathf.Clamp01(volume + (Time.deltaTime) *.4f);
		else
			volume =Mathf.Clamp01(volume - (Time.deltaTime) *.4f);

			audio.volume = volume * MusicManager.P.volume * MusicManager.P.volume2 * _Volume;

		if(audio.isPlaying && volume == 0)
		{
			audio.Stop();
		}else 	if(!audio.isPlaying && volume != 0)
		{
			audio.Play();
		}
		
	}
}
