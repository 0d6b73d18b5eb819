// Engine stand-in (UnityEngine animation curve): plain replacement of the engine's keyframe curve with cubic Hermite evaluation; the engine itself is not on this machine.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Keyframe, this one has no tangent weights, so Evaluate always uses plain
	/// cubic Hermite.
	/// </summary>
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public int tangentMode;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; tangentMode = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0;
		}
	}

	public class AnimationCurve
	{
		List<Keyframe> list = new List<Keyframe>();

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return list.ToArray(); }
			set
			{
				list = new List<Keyframe>();
				if (value != null) foreach (Keyframe k in value) list.Insert(SlotFor(k.time), k);
			}
		}

		public Keyframe this[int index] { get { return list[index]; } }
		public int length { get { return list.Count; } }

		// index after every key with time <= t (keeps equal times in their given order)
		int SlotFor(float t)
		{
			int i = 0;
			while (i < list.Count && list[i].time <= t) i++;
			return i;
		}

		public int AddKey(float time, float value)
		{
			int i = AddKey(new Keyframe(time, value));
			if (i > 0 && i < list.Count - 1)
			{
				Keyframe p = list[i - 1], n = list[i + 1], k = list[i];
				k.inTangent = k.outTangent = (n.value - p.value) / (n.time - p.time);
				list[i] = k;
			}
			return i;
		}

		public int AddKey(Keyframe key)
		{
			foreach (Keyframe k in list) if (k.time == key.time) return -1;
			int i = SlotFor(key.time);
			list.Insert(i, key);
			return i;
		}

		public void RemoveKey(int index) { list.RemoveAt(index); }

		public int MoveKey(int index, Keyframe key)
		{
			list.RemoveAt(index);
			int i = SlotFor(key.time);
			list.Insert(i, key);
			return i;
		}

		public float Evaluate(float t)
		{
			int n = list.Count;
			if (n == 0) return 0f;
			if (t <= list[0].time) return list[0].value;
			if (t >= list[n - 1].time) return list[n - 1].value;
			int i = 1;
			while (list[i].time <= t) i++;
			Keyframe k0 = list[i - 1], k1 = list[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			float s = (t - k0.time) / dt, s2 = s * s, s3 = s2 * s;
			float h00 = 2f * s3 - 3f * s2 + 1f, h10 = s3 - 2f * s2 + s, h01 = -2f * s3 + 3f * s2, h11 = s3 - s2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}
	}
}
