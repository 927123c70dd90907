// Does Unity's part for one session: registers the scenes, steps frames of a fixed length, turns typed
// commands into input, and prints Debug.Log lines, the game's messages to its UI and a status line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Runner
{
	public const float Frame = 0.02f;
	public readonly List<string> Output = new List<string>();
	public Action<string> Print = s => { };
	readonly Dictionary<string, string> lastShown = new Dictionary<string, string>();
	string lastLabel;
	readonly Dictionary<string, string> sounds = new Dictionary<string, string>();

	static readonly HashSet<string> perFrame = new HashSet<string>
	{
		"GaurdProgress", "SlowProgress", "StunProgress", "BadLuckProgress", "WingProgress", "magnetProgress",
		"NitroProgress", "ShieldProgress", "SetScore", "ScoreMultiPlayerHUD"
	};

	public Runner(string prefsPath, int seed = 0)
	{
		Host.PrefsPath = prefsPath;
		Seed = seed;
		Host.OnLog = s => Emit("log: " + s);
		Host.OnLabel = s => { if (s != lastLabel) Emit("gui: " + (lastLabel = s).Trim()); };
		Kit.UiHook = OnUi;
		Host.OnSound = (source, clip) => { if (clip != null) sounds[source.gameObject.name == "VocalManager" ? "voice" : source.GetComponent<MusicItem>() != null ? "music" : "fx"] = clip.name; };
		// The project's script execution order: an autoSet camera point takes the view before GameManager.Start
		// hands a replayed run to the chase camera.
		Host.ExecutionOrder[typeof(CameraPoint)] = -1;
		Host.RegisterLevel("Game", GameScene.Build);
		Host.RegisterLevel("Map", MapScene.Build);
	}

	public int Seed;

	public void Start(string scene) { lastShown.Clear(); sounds.Clear(); pendingScene = null; Host.Start(scene, Seed); }

	string pendingScene;
	/// <summary>The scene starts with the first command that is not a pref, so saved settings are there when it wakes.</summary>
	public void StartLater(string scene) { pendingScene = scene; }

	void Emit(string line) { Output.Add(line); Print(line); }

	string sending;

	void OnUi(string message, object value)
	{
		if (message == sending) { sending = null; return; }
		string shown = value == null ? "" : value is float f ? f.ToString(message == "SetScore" ? "0" : "0.0", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
		if (perFrame.Contains(message))
		{
			if (message == "SetScore") shown = ((int)(Convert.ToSingle(value) / 100) * 100).ToString();
			if (lastShown.TryGetValue(message, out var old) && old == shown) return;
			lastShown[message] = shown;
		}
		Emit("ui: " + message + (value == null ? "" : " " + shown));
	}

	// ---- frames and input ----

	public void Run(float seconds) { for (int i = 0, n = (int)Math.Round(seconds / Frame); i < n; i++) Host.Step(Frame); }

	void Touches(params (Vector2, TouchPhase)[] touches)
	{
		Host.Touches.Clear();
		for (int i = 0; i < touches.Length; i++) Host.Touches.Add(new Touch { fingerId = i, position = touches[i].Item1, phase = touches[i].Item2, tapCount = 1 });
		if (touches.Length > 0)
		{
			// Unity on a phone: the first finger also drives the mouse.
			Host.MousePosition = touches[0].Item1;
			if (touches[0].Item2 == TouchPhase.Began) { Host.KeysDown.Add(KeyCode.Mouse0); Host.KeysHeld.Add(KeyCode.Mouse0); }
			if (touches[0].Item2 == TouchPhase.Ended) { Host.KeysHeld.Remove(KeyCode.Mouse0); Host.KeysUp.Add(KeyCode.Mouse0); }
		}
		Host.Step(Frame);
		Host.Touches.Clear();
	}

	public void Key(KeyCode key)
	{
		Host.KeysDown.Add(key); Host.KeysHeld.Add(key);
		Host.Step(Frame);
		Host.KeysHeld.Remove(key); Host.KeysUp.Add(key);
		Host.Step(Frame);
	}

	public void Tap(float x, float y) { var p = new Vector2(x, y); Touches((p, TouchPhase.Began)); Touches((p, TouchPhase.Ended)); }

	public void Drag(float x1, float y1, float x2, float y2, int frames = 10)
	{
		Touches((new Vector2(x1, y1), TouchPhase.Began));
		for (int i = 1; i <= frames; i++) Touches((Vector2.Lerp(new Vector2(x1, y1), new Vector2(x2, y2), i / (float)frames), TouchPhase.Moved));
		Touches((new Vector2(x2, y2), TouchPhase.Ended));
	}

	public void Swipe(string dir)
	{
		float cx = Screen.width / 2f, cy = Screen.height / 2f, d = Screen.height * 0.3f;
		var to = dir == "left" ? new Vector2(cx - d, cy) : dir == "right" ? new Vector2(cx + d, cy) : dir == "up" ? new Vector2(cx, cy + d) : new Vector2(cx, cy - d);
		Drag(cx, cy, to.x, to.y, 2);
	}

	public void DoubleTap(string side)
	{
		var p = new Vector2(side == "left" ? Screen.width * 0.25f : Screen.width * 0.75f, Screen.height / 2f);
		Touches((p, TouchPhase.Began)); Touches((p, TouchPhase.Ended));
		Touches((p, TouchPhase.Began)); Touches((p, TouchPhase.Ended));
	}

	public void Pinch(float amount)
	{
		float cx = Screen.width / 2f, cy = Screen.height / 2f, d = 100;
		Touches((new Vector2(cx - d, cy), TouchPhase.Began), (new Vector2(cx + d, cy), TouchPhase.Began));
		for (int i = 1; i <= 10; i++)
		{
			float h = d + amount / 2 * i / 10;
			Touches((new Vector2(cx - h, cy), TouchPhase.Moved), (new Vector2(cx + h, cy), TouchPhase.Moved));
		}
		float e = d + amount / 2;
		Touches((new Vector2(cx - e, cy), TouchPhase.Ended), (new Vector2(cx + e, cy), TouchPhase.Ended));
	}

	public void Type(string text)
	{
		if (Host.Keyboard == null) { Emit("(no keyboard is open)"); return; }
		Host.Keyboard.text = text;
		Host.Step(Frame);
		Host.Keyboard.done = true;
		Host.Step(Frame);
	}

	/// <summary>What the game's UI does through SendMessage; the value is converted to what the receiving method takes.</summary>
	public void Send(string objectName, string message, string value = null)
	{
		var go = Host.FindAny(objectName);
		if (go == null) { Emit("(no object " + objectName + ")"); return; }
		sending = message;
		try { Deliver(go, message, value); } finally { sending = null; }
	}

	static void Deliver(GameObject go, string message, string value)
	{
		if (value == null) { go.SendMessage(message, SendMessageOptions.RequireReceiver); return; }
		Type type = typeof(string);
		foreach (var c in go.GetComponents(typeof(MonoBehaviour)))
			foreach (var m in Host.Methods(c.GetType(), message))
				if (m.GetParameters().Length == 1) type = m.GetParameters()[0].ParameterType;
		go.SendMessage(message, Parse(value, type), SendMessageOptions.RequireReceiver);
	}

	static object Parse(string v, Type t)
	{
		if (t == typeof(int)) return int.Parse(v, CultureInfo.InvariantCulture);
		if (t == typeof(float)) return float.Parse(v, CultureInfo.InvariantCulture);
		if (t == typeof(bool)) return bool.Parse(v);
		if (t == typeof(object) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n)) return n;
		return v;
	}

	public void Pref(string key, string value)
	{
		if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) PlayerPrefs.SetInt(key, i);
		else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) PlayerPrefs.SetFloat(key, f);
		else PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}

	public void Quit() { if (pendingScene != null) Start(pendingScene); Host.Quit(); }

	// ---- commands ----

	/// <summary>Runs one typed command, then prints the status line.</summary>
	public void Execute(string line)
	{
		var p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0 || p[0].StartsWith("#")) return;
		if (pendingScene != null && p[0] != "pref") Start(pendingScene);
		float F(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
		try
		{
			switch (p[0])
			{
				case "run": Run(F(1)); break;
				case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), p[1])); break;
				case "tap": Tap(F(1), F(2)); break;
				case "swipe": Swipe(p[1]); break;
				case "doubletap": DoubleTap(p[1]); break;
				case "drag": Drag(F(1), F(2), F(3), F(4)); break;
				case "pinch": Pinch(F(1)); break;
				case "type": Type(line.Trim().Substring(4).Trim()); break;
				case "pref": Pref(p[1], string.Join(" ", p.Skip(2))); break;
				case "send": Send(p[1], p[2], p.Length > 3 ? string.Join(" ", p.Skip(3)) : null); break;
				case "show": Emit(Show()); return;
				default: Emit("(unknown command " + p[0] + ")"); return;
			}
		}
		catch (Exception e) { Emit("(" + e.Message + ")"); }
		Emit(Status());
	}

	/// <summary>What the status line leaves out: light, camera, sound, sky, bosses and traffic (or the map's view).</summary>
	public string Show()
	{
		string F(float f) => f.ToString("0.00", CultureInfo.InvariantCulture);
		string Sound(string kind) => sounds.TryGetValue(kind, out var n) ? n : "-";
		var cc = CameraCollection.P;
		var s = "[show] camera=" + (cc != null ? ((Kit.Get(cc, "currentCp") as CameraPoint)?.name ?? "-") + " fov=" + F(cc.cam.fov) : "-");
		if (Host.LoadedLevel == "Map")
			return s + " map=(" + F(MapCamera.P.transform.position.x) + ", " + F(MapCamera.P.transform.position.z) + ") mapfov=" + F(MapCamera.P.cam.fov) + " fx=" + Sound("fx");
		var cm = Chunk_Manager.P;
		var music = UnityEngine.Object.FindObjectsOfType(typeof(MusicItem)).Cast<MusicItem>().Where(m => m.audio.isPlaying).Select(m => m.name + "(" + F(m.audio.volume) + ")");
		var sky = UnityEngine.Object.FindObjectsOfType(typeof(ChunkSky)).Cast<ChunkSky>().Where(k => k.eD_spine.gameObject.activeSelf).Select(k => k._tag);
		var boss = GameManager.P.actors.FirstOrDefault(a => a is Cow_Enamy || a is DonkeyRider || a is Car_AI c && (c.aiType == actorType.Enamy || c.aiType == actorType.KamioneChob));
		int traffic = GameManager.P.actors.Count(a => a is Motor_AI || a is Car_AI c && c.aiType == actorType.Computer);
		return s + " day=" + F(cm.GetDayNightTime()) + " sun=" + (cm.sunLight != null ? F(cm.sunLight.intensity) : "-")
			+ " music=" + (music.Any() ? string.Join(",", music) : "none") + " fx=" + Sound("fx") + " voice=" + Sound("voice")
			+ " engine=" + F(GameManager.P.audioEngine.audioSource1.pitch) + " sky=" + (sky.Any() ? string.Join(",", sky) : "none")
			+ " boss=" + (boss != null ? boss.name : "none") + " traffic=" + traffic;
	}

	public string Status()
	{
		var s = "[t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s " + Host.LoadedLevel + "]";
		if (pendingScene != null) return s + " (" + pendingScene + " starts with the next command that is not a pref)";
		if (Host.LoadedLevel == "Map")
			return s + " city=" + PlayerPrefs.GetString("CurrentCity", "Tehran") + " control=" + (MapManager.P != null && MapManager.P.canCntrl ? "yes" : "no");
		var car = CarPlayer.P;
		var powers = new List<string>();
		if (car != null)
		{
			void On(bool b, string name) { if (b) powers.Add(name); }
			On(car.IsNitro(), "nitro"); On(car.IsShield(), "shield"); On(car.IsWeapon(), "guard"); On(car.IsFlying(), "wing");
			On(car.magnet_timerR > 0, "magnet"); On(car.IsScore_2X(), "2x"); On(car.IsScore_4X(), "4x"); On(car.IsScore_8X(), "8x");
			On(car.IsSlow(), "slow"); On(car.IsOill(), "oil"); On(car.IsbadLuck(), "badluck");
		}
		return s + " started=" + (GameManager.P != null && GameManager.P.isStartedGame ? "yes" : "no")
			+ " mileage=" + (Chunk_Manager.P != null ? Chunk_Manager.P.GetMileage().ToString("0.0", CultureInfo.InvariantCulture) : "-")
			+ " score=" + (ScoreManager.P != null ? ScoreManager.P.GetScore() : 0)
			+ " coins=" + (ScoreManager.P != null ? ScoreManager.P.collect_Coins : 0)
			+ " city=" + (Chunk_Manager.P != null ? Chunk_Manager.P.map.currentName : "-")
			+ " riders=" + (car != null && car.playerHealth != null ? car.playerHealth.health : 3)
			+ " lane=" + (car != null && car.playerHealth != null ? car.GetCarXPosition() : 0)
			+ " car=" + (car != null && car.carAnimHelper != null ? car.carAnimHelper.playing ?? "-" : "-")
			+ " powerups=" + (powers.Count == 0 ? "none" : string.Join(",", powers));
	}
}
