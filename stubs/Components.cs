// Plain stand-ins for Unity's rendering, sound and animation components and assets. Nothing is drawn or
// heard: they keep the values set on them. Animation clips don't play; the events a clip would send are
// given by the scene (clip or parameter, time, target, message) and sent at that time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class TextAsset : Object
	{
		public string text = "";
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		[NonSerialized] readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		[NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material() { }
		public Material(Material source)
		{
			name = source.name; mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors); floats = new Dictionary<string, float>(source.floats);
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string property, Color c) { colors[property] = c; }
		public Color GetColor(string property) { return colors.TryGetValue(property, out var c) ? c : Color.white; }
		public void SetFloat(string property, float f) { floats[property] = f; }
		public float GetFloat(string property) { return floats.TryGetValue(property, out var f) ? f : 0; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool own;
		/// <summary>The renderer's own copy of its material, made on first use, as in Unity.</summary>
		public Material material
		{
			get { if (!own) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); own = true; } return sharedMaterial; }
			set { sharedMaterial = value; own = true; }
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		/// <summary>
		/// Read-only here and always taken from Screen, whereas Unity's Camera.aspect can also be
		/// set.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		float Tan { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = Mathf.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
			return new Vector3((l.x / (z * Tan * aspect) + 1) * 0.5f * Screen.width, (l.y / (z * Tan) + 1) * 0.5f * Screen.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var l = new Vector3((2 * s.x / Screen.width - 1) * Tan * aspect * s.z, (2 * s.y / Screen.height - 1) * Tan * s.z, s.z);
			return transform.position + transform.rotation * l;
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			var d = new Vector3((2 * s.x / Screen.width - 1) * Tan * aspect, (2 * s.y / Screen.height - 1) * Tan, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		[NonSerialized] bool playing;
		/// <summary>The clip last started, by Play or PlayOneShot (nothing is heard).</summary>
		[NonSerialized] public AudioClip lastPlayed;
		/// <summary>
		/// Stays true after Play until Stop, because no clip ever ends here; in Unity a clip that
		/// does not loop stops playing at its end.
		/// </summary>
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; Played(clip); }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip c) { Played(c); }
		/// <summary>
		/// The volume scale is ignored.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { Played(c); }
		void Played(AudioClip c) { lastPlayed = c; Host.OnSound?.Invoke(this, c); }
	}

	/// <summary>A message that a clip, or an animator parameter reaching a value, sends after some seconds.</summary>
	[Serializable]
	public class AnimationEventInfo
	{
		public string clip = "";
		public float value;
		public float time;
		public GameObject target;
		public string message = "";
		public string parameter = "";
		public float repeat;

		internal void Fire(Component source)
		{
			var go = target != null ? target : source.gameObject;
			if (parameter != "") go.SendMessage(message, parameter);
			else go.SendMessage(message);
		}
	}

	public enum PlayMode { StopSameLayer, StopAll }

	public class Animation : Behaviour
	{
		public string clipName = "";
		public AnimationEventInfo[] events;
		[NonSerialized] public string playing;
		public bool isPlaying { get { return playing != null; } }

		public bool Play() { return Play(clipName); }
		/// <summary>
		/// Mode is ignored, and any name gives true, while Unity gives false for a clip the
		/// component lacks.
		/// </summary>
		public bool Play(string name, PlayMode mode) { return Play(name); }
		public bool Play(string name)
		{
			Stop();
			playing = name;
			foreach (var e in events)
				if (e.clip == name) { var ev = e; Host.Schedule(this, this, ev.time, () => ev.Fire(this)); }
			return true;
		}
		public void Stop() { playing = null; Host.CancelTimers(this, this); }
		public void CrossFade(string name) { if (playing != name) Play(name); }
		/// <summary>
		/// Fade length and play mode are ignored: the new clip starts at once.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { CrossFade(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { CrossFade(name); }
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		/// <summary>Events keyed by parameter name in clip and value in value; an empty clip fires from the start, every repeat seconds.</summary>
		public AnimationEventInfo[] events;
		public string state = "";
		[NonSerialized] readonly Dictionary<string, float> values = new Dictionary<string, float>();
		[NonSerialized] readonly Dictionary<int, float> layers = new Dictionary<int, float>();

		void Set(string name, float v)
		{
			bool changed = !values.TryGetValue(name, out var old) || old != v;
			values[name] = v;
			if (!changed) return;
			foreach (var e in events)
				if (e.clip == name && e.value == v) { var ev = e; Host.Schedule(this, null, ev.time, () => ev.Fire(this)); }
		}
		internal void OnLive()
		{
			foreach (var e in events) if (e.clip == "") Loop(e, e.time);
		}
		void Loop(AnimationEventInfo e, float delay)
		{
			Host.Schedule(this, null, delay, () => { e.Fire(this); if (e.repeat > 0) Loop(e, e.repeat); });
		}

		public void SetBool(string name, bool value) { Set(name, value ? 1 : 0); }
		/// <summary>
		/// All parameter types share one float store and any name is taken, while Unity keeps typed
		/// parameters and warns about unknown names.
		/// </summary>
		public void SetInteger(string name, int value) { Set(name, value); }
		public void SetFloat(string name, float value) { Set(name, value); }
		public float GetFloat(string name) { return values.TryGetValue(name, out var v) ? v : 0; }
		public bool GetBool(string name) { return GetFloat(name) != 0; }
		public int GetInteger(string name) { return (int)GetFloat(name); }
		public void SetLayerWeight(int layer, float weight) { layers[layer] = weight; }
		public float GetLayerWeight(int layer) { return layers.TryGetValue(layer, out var w) ? w : 0; }
		/// <summary>
		/// The layer is ignored: every layer reports the same state string.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(state); }
	}
}
