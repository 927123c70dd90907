// The sound part of the "Game" scene: the effects the game plays by name with their pitch rules, and the
// voice lines by actor ("All" or a rider). The two music items and the engine audio are in the core.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class GameScene
{
	static partial void BuildSound()
	{
		AudioSource Src(string name) { return Kit.Obj(name, fx.gameObject).Add<AudioSource>(); }
		AudioFXItems Fx(string n, AudioSource s = null, float tolerance = 0, float step = 0, float reset = 0)
		{
			return new AudioFXItems { audioName = n, audio = new[] { Kit.Clip(n) }, audioSource = s, pitchTlorance = tolerance, stepAdder = step, startPitch = 1, resetTimer = reset };
		}
		// Coins climb in pitch while collected in a row; hits vary theirs at random.
		var hit = Src("HitAudio");
		var fxList = new List<AudioFXItems> { Fx("Coin", Src("CoinAudio"), 0, 0.05f, 0.6f), Fx("DinamicHit", hit, 0.2f), Fx("StaticHit", hit, 0.2f) };
		foreach (var n in "ReSpawn Gas Guard Nitro Shield PowerUp Hazard ChestOfCoins OpenCity.Game Elevaror_Start Elevaror_Mid Elevaror_Stop".Split(' ')) fxList.Add(Fx(n));
		fx.audioList = fxList.ToArray();
		AudioItems Vocal(string n, params string[] actors)
		{
			return new AudioItems { audioName = n, items = actors.Select(a => new ActorTypeVocal { actorName = a, audio = new[] { Kit.Clip(n + "_" + a) } }).ToArray() };
		}
		var vocals = "RahOftadan TavizeMashin SakoParesh BossKamion BossHendone DonbalKardaneQav Parvaz Gard".Split(' ').Select(n => Vocal(n, "All")).ToList();
		foreach (var n in "PartabShodan BeShisheKhordan DonbalMashin Lebas".Split(' ')) vocals.Add(Vocal(n, "moslemi", "frutan", "goli"));
		vocals.AddRange(new[] { Vocal("Tolombe", "moslemi"), Vocal("Chamedon", "frutan"), Vocal("TamizKardan", "goli") });
		vocal.audioList = vocals.ToArray();
	}
}
