// Plain stand-ins for Unity's static services: Time, Input, Screen, Application, Debug, PlayerPrefs,
// RenderSettings, Gizmos, GUILayout, TouchScreenKeyboard, and the enums and attributes the scripts name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static float unscaledDelta, fixedAccum;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		/// <summary>Inside FixedUpdate this is the fixed step, as in Unity.</summary>
		public static float deltaTime { get { return Host.inFixed ? fixedDeltaTime : unscaledDelta * timeScale; } }

		internal static void Reset() { time = fixedTime = realtimeSinceStartup = unscaledDelta = fixedAccum = 0; frameCount = 0; timeScale = 1; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Mouse0, Mouse1, Mouse2
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.KeysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return Host.KeysHeld.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Host.KeysUp.Contains(key); }
		public static Vector3 mousePosition { get { return Host.MousePosition; } }
		public static int touchCount { get { return Host.Touches.Count; } }
		public static Touch GetTouch(int index) { return Host.Touches[index]; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 and settable here; Unity reports the real display through read-only
		/// properties.
		/// </summary>
		public static int width = 800, height = 480;
		public static int sleepTimeout;
	}

	public static class Application
	{
		/// <summary>
		/// Always true here; in Unity it is false while scripts run in the editor outside play
		/// mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate;
		public static string loadedLevelName { get { return Host.LoadedLevel; } }
		/// <summary>Takes effect at the end of the frame: the scene is destroyed and the one registered under that name is built.</summary>
		public static void LoadLevel(string name) { Host.RequestLevel(name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.OnLog(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Warnings go out as plain messages with no level of their own, unlike Unity.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log("Error: " + message); }
		public static void LogException(Exception e) { Host.LogException(e); }
	}

	/// <summary>Kept in a plain text file (Host.PrefsPath) so a second run sees what the first saved.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null && loadedFrom == Host.PrefsPath) return values;
				values = new Dictionary<string, object>();
				loadedFrom = Host.PrefsPath;
				if (File.Exists(loadedFrom))
					foreach (var line in File.ReadAllLines(loadedFrom))
					{
						var p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[1]), v = Unescape(p[2]);
						values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
		static T Get<T>(string key, T def) { return Values.TryGetValue(key, out var v) && v is T t ? t : def; }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		/// <summary>
		/// Nothing reaches the file unless this is called; Unity also writes preferences when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Values)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(kind + "\t" + Escape(kv.Key) + "\t" + Escape(v));
			}
			File.WriteAllLines(Host.PrefsPath, lines);
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight = Color.gray, fogColor = Color.gray;
		public static float fogStartDistance, fogEndDistance = 300;
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		/// <summary>
		/// Draws nothing; Unity draws the line in the scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public sealed class GUILayoutOption { }
	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { Host.OnLabel?.Invoke(text); }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
	public class TouchScreenKeyboard
	{
		public string text = "";
		public bool done, wasCanceled, active;
		/// <summary>
		/// The keyboard type is ignored; no keyboard is shown, only handed to the host.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default)
		{
			return Host.Keyboard = new TouchScreenKeyboard { text = text ?? "", active = true };
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
