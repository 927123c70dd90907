// Plain stand-in for Unity's AnimationCurve and Keyframe types (nothing drawn; our own code written from how the game calls it).
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		Keyframe[] m_Keys = Array.Empty<Keyframe>();
		bool[] m_Auto = Array.Empty<bool>(); // keys added with AddKey(time, value) get smooth tangents

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get => (Keyframe[])m_Keys.Clone();
			set
			{
				var k = value == null ? Array.Empty<Keyframe>() : (Keyframe[])value.Clone();
				var idx = new int[k.Length];
				for (int i = 0; i < idx.Length; i++) idx[i] = i;
				Array.Sort(idx, (p, q) => k[p].time != k[q].time ? k[p].time.CompareTo(k[q].time) : p.CompareTo(q));
				m_Keys = new Keyframe[k.Length];
				for (int i = 0; i < idx.Length; i++) m_Keys[i] = k[idx[i]];
				m_Auto = new bool[k.Length];
			}
		}

		public int length => m_Keys.Length;

		public int AddKey(float time, float value)
		{
			int i = Insert(new Keyframe(time, value), true);
			if (i < 0) return i;
			for (int j = Math.Max(0, i - 1); j <= Math.Min(m_Keys.Length - 1, i + 1); j++)
				if (m_Auto[j]) Smooth(j);
			return i;
		}

		public int AddKey(Keyframe key)
		{
			int i = Insert(key, false);
			if (i < 0) return i;
			if (i > 0 && m_Auto[i - 1]) Smooth(i - 1);
			if (i < m_Keys.Length - 1 && m_Auto[i + 1]) Smooth(i + 1);
			return i;
		}

		int Insert(Keyframe key, bool auto)
		{
			int n = m_Keys.Length, i = 0;
			while (i < n && m_Keys[i].time < key.time) i++;
			if (i < n && m_Keys[i].time == key.time) return -1;
			var k = new Keyframe[n + 1];
			var a = new bool[n + 1];
			Array.Copy(m_Keys, 0, k, 0, i); Array.Copy(m_Keys, i, k, i + 1, n - i);
			Array.Copy(m_Auto, 0, a, 0, i); Array.Copy(m_Auto, i, a, i + 1, n - i);
			k[i] = key; a[i] = auto;
			m_Keys = k; m_Auto = a;
			return i;
		}

		// Tangent = slope between the neighbours (one-sided at the ends).
		void Smooth(int i)
		{
			int n = m_Keys.Length;
			float s = 0f;
			if (n > 1)
			{
				int lo = i > 0 ? i - 1 : i, hi = i < n - 1 ? i + 1 : i;
				s = (m_Keys[hi].value - m_Keys[lo].value) / (m_Keys[hi].time - m_Keys[lo].time);
			}
			m_Keys[i].inTangent = s;
			m_Keys[i].outTangent = s;
		}

		public float Evaluate(float time)
		{
			var k = m_Keys;
			int n = k.Length;
			if (n == 0) return 0f;
			// Times before the first key or after the last always give that key's value here,
			// because this stub has no wrap modes; Unity's AnimationCurve also has preWrapMode and
			// postWrapMode, which can loop or ping-pong the curve instead.
			if (!(time > k[0].time)) return k[0].value;
			if (time >= k[n - 1].time) return k[n - 1].value;
			int lo = 0, hi = n - 1;
			while (hi - lo > 1)
			{
				int mid = (lo + hi) >> 1;
				if (k[mid].time <= time) lo = mid; else hi = mid;
			}
			float t0 = k[lo].time, dt = k[hi].time - t0;
			float m0 = k[lo].outTangent, m1 = k[hi].inTangent;
			if (float.IsInfinity(m0) || float.IsInfinity(m1)) return k[lo].value; // stepped
			float s = (time - t0) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * k[lo].value + (s3 - 2f * s2 + s) * m0 * dt
				+ (-2f * s3 + 3f * s2) * k[hi].value + (s3 - s2) * m1 * dt;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
			float s = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, s), new Keyframe(timeEnd, valueEnd, s, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
	}
}
