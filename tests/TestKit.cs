// Shared by the tests: one session of the host (example/) with a fresh prefs file. The engine stand-in
// is static, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Session : IDisposable
{
	public readonly Runner R;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	/// <summary>Starts the scene with the given saved prefs (the tutorial is marked done unless asked otherwise).</summary>
	public Session(string scene = "Game", bool tutorialDone = true, params (string key, string value)[] saved)
	{
		R = new Runner(prefs);
		if (tutorialDone) R.Pref("IsEndedTutorial", "OK");
		foreach (var (k, v) in saved) R.Pref(k, v);
		R.Start(scene);
	}

	/// <summary>Presses Play from the menu and lets the car get going.</summary>
	public Session Play(float seconds = 3)
	{
		R.Run(0.1f);
		R.Send("GameManager", "StartGame");
		R.Run(seconds);
		return this;
	}

	/// <summary>The current node's chunk item with that prefix, put on the road dist ahead of the car, facing along
	/// it, at the given side offset (the car's own when none is given), as the chunk data would place it.</summary>
	public static GameObject Spawn(string perfix, float dist = 10, float? side = null)
	{
		var cm = Chunk_Manager.P;
		var car = CarPlayer.P.transform.position;
		float t = cm.PosToTime(car, false) + dist;
		var at = cm.TimeToSidePos(t, side ?? cm.GetSideOfsetPosition(car, false), false);
		return (GameObject)Object.Instantiate(cm.GetCurrentMapNode().GetPerfabByPerfix(perfix), at, Quaternion.LookRotation(cm.TimeToDir(t, false)));
	}

	public bool Saw(string text) { return R.Output.Any(l => l.Contains(text)); }
	public int Count(string text) { return R.Output.Count(l => l.Contains(text)); }
	public static T Find<T>() where T : Component { return (T)Object.FindObjectsOfType(typeof(T)).FirstOrDefault(); }
	public static T[] FindAll<T>() where T : Component { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

	public void Dispose() { File.Delete(prefs); }
}
