/*
 * Tests check the game's sound: the menu music giving way to the game music, the engine pitch
 * rising once play starts, and voice and effect clips firing. They also check that prefs volumes
 * apply only after the UI messages, and the pitch and name rules of the effect and voice players.
 * Music and Fx look up sources by music id or effect name, and First throws when none matches. A
 * cleared or checked lastPlayed shows whether a Play call got through.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
	static AudioSource Music(int id) { return Session.FindAll<MusicItem>().First(m => m.musicId == id).audio; }
	static AudioSource Fx(string name) { return FXManager.P.audioList.First(a => a.audioName == name).audioSource; }

	[Fact]
	public void MusicFadesToTheGameAndEngineAndEffectsFollowThePlay()
	{
		using var s = new Session();
		s.R.Run(1);
		var engine = GameManager.P.audioEngine.audioSource1;
		Assert.True(Music(0).isPlaying && Music(0).volume > 0.3f && !Music(1).isPlaying);
		// The pitch is read before Play, so the rise of more than 0.8 is measured against the
		// standing engine.
		float idle = engine.pitch;
		s.Play(8);
		Assert.True(Music(1).volume > 0.99f && !Music(0).isPlaying);
		Assert.True(engine.isPlaying && engine.pitch > idle + 0.8f);
		Assert.Equal("RahOftadan_All", VocalManager.P.audio.lastPlayed.name);
		Assert.Equal("Coin", Fx("Coin").lastPlayed.name);
	}

	[Fact]
	public void VolumesFromTheSettingsApplyWhenTheUiSaysSo()
	{
		using var s = new Session().Play(4);
		PlayerPrefs.SetFloat("sfxAudio", 0);
		PlayerPrefs.SetFloat("gameMusic", 0.5f);
		s.R.Run(0.5f);
		// Setting the prefs alone leaves the volumes as they were; they change only after the two
		// UI messages below.
		Assert.True(Music(1).volume > 0.99f && GameManager.P.audioEngine.audioSource1.volume > 0);
		s.R.Send("CONNECTION_UI_TO_GAME_JS", "SetNewSoundEffectValue");
		s.R.Send("CONNECTION_UI_TO_GAME_JS", "SetNewMusicValue");
		s.R.Run(0.5f);
		Assert.Equal(0.5f, Music(1).volume, 3);
		Assert.Equal(0, GameManager.P.audioEngine.audioSource1.volume);
		// Clearing lastPlayed first means the null checks below show that both Play calls were
		// silenced with the effect volume at zero.
		FXManager.P.audio.lastPlayed = VocalManager.P.audio.lastPlayed = null;
		FXManager.P.Play("Gas");
		VocalManager.P.Play("Gard", "All");
		Assert.Null(FXManager.P.audio.lastPlayed);
		Assert.Null(VocalManager.P.audio.lastPlayed);
	}

	[Fact]
	public void PitchRulesAndNameMatching()
	{
		using var s = new Session();
		s.R.Run(1);
		// Three plays 0.1 s apart, with the name in lower case, leave the Coin pitch at 1.1; after
		// a second's pause the next play is back at 1.
		for (int i = 0; i < 3; i++) { FXManager.P.Play("coin"); s.R.Run(0.1f); }
		Assert.Equal(1.1f, Fx("Coin").pitch, 3);
		s.R.Run(1);
		FXManager.P.Play("Coin");
		Assert.Equal(1, Fx("Coin").pitch, 3);
		// Eight plays in a row must each pick a pitch between 1 and 1.2, and not all the same one.
		var pitches = Enumerable.Range(0, 8).Select(i => { FXManager.P.Play("DinamicHit"); return Fx("DinamicHit").pitch; }).ToList();
		Assert.True(pitches.All(p => p >= 1 && p <= 1.2f) && pitches.Distinct().Count() > 1);
		FXManager.P.Play("NoSuchSound");
		Assert.Null(FXManager.P.audio.lastPlayed);
		// No clip matches Tolombe with goli, so nothing is recorded; the next call shows both
		// parts matching whatever their case.
		VocalManager.P.Play("Tolombe", "goli");
		Assert.Null(VocalManager.P.audio.lastPlayed);
		VocalManager.P.Play("lebas", "GOLI");
		Assert.Equal("Lebas_goli", VocalManager.P.audio.lastPlayed.name);
	}
}
