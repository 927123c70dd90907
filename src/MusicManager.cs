/*
 * Holds the static instance set in Awake, the current track id that MusicItem fades toward, and
 * two volume factors. volume2 is reloaded from the stored "gameMusic" setting, which defaults to
 * 1.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicManager : MonoBehaviour 
{
	[NonSerialized]
	static public MusicManager P;
	public int currentMusic;

	public float volume;
	public float volume2;

	public virtual void Awake()
	{
		P = this;
		RefreshVolume();
	}

	public virtual void Start()
	{
	}

	virtual public void SetMusic(int i)
	{
		currentMusic =i;
	}

	virtual public void RefreshVolume()
	{
		volume2 = CustomPlayerPrefs.GetFloat("gameMusic",1);
	}
}
