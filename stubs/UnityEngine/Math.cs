// Stand-in for the Unity engine, not the engine: vectors, rotations and the other math that the
// scripts call, with real math behind them.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal)
		{
			return inDirection - inNormal * (2 * Dot(inDirection, inNormal));
		}

		internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		internal float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		/// <summary>
		/// This divides by the length even when it is zero, so a zero vector gives NaN components,
		/// where Unity returns the zero vector for very short vectors.
		/// </summary>
		internal Vector3 normalized { get { return this * (1 / magnitude); } }
	}

	// Rotations as unit quaternions; Euler angles in degrees, applied Z, then X, then Y, as in Unity.
	public struct Quaternion
	{
		float x, y, z, w;
		internal static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			float flat = (float)Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return Euler(new Vector3(Degrees(Math.Atan2(-forward.y, flat)), Degrees(Math.Atan2(forward.x, forward.z)), 0));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			float cos = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			float sign = cos < 0 ? -1 : 1;
			cos *= sign;
			float wa = 1 - t, wb = t * sign;
			if (cos < 0.9995f)
			{
				double angle = Math.Acos(cos), sin = Math.Sin(angle);
				wa = (float)(Math.Sin(wa * angle) / sin);
				wb = (float)(Math.Sin(t * angle) / sin) * sign;
			}
			Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		internal static Quaternion Euler(Vector3 angles)
		{
			return Multiply(Multiply(Axis(new Vector3(0, 1, 0), angles.y), Axis(new Vector3(1, 0, 0), angles.x)), Axis(new Vector3(0, 0, 1), angles.z));
		}

		internal Vector3 eulerAngles
		{
			get
			{
				Vector3 forward = Rotate(this, new Vector3(0, 0, 1));
				Vector3 right = Rotate(this, new Vector3(1, 0, 0));
				Vector3 up = Rotate(this, new Vector3(0, 1, 0));
				return new Vector3(Degrees(Math.Asin(Math.Clamp(-forward.y, -1, 1))), Degrees(Math.Atan2(forward.x, forward.z)), Degrees(Math.Atan2(right.y, up.y)));
			}
		}

		internal static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		static Quaternion Axis(Vector3 axis, float degrees)
		{
			double half = degrees * Math.PI / 360;
			Vector3 v = axis * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		static Quaternion Multiply(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		static float Degrees(double radians)
		{
			return (float)((radians * 180 / Math.PI % 360 + 360) % 360);
		}
	}

	public static class Mathf
	{
		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}
	}

	public static class Random
	{
		/// <summary>
		/// The generator is seeded with a fixed 1, so every run draws the same sequence, while
		/// Unity seeds its generator randomly at startup.
		/// </summary>
		static readonly System.Random generator = new System.Random(1);

		// The upper bound is left out.
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		internal bool Contains(Vector3 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color
	{
		/// <summary>
		/// Both give an all-zero, clear color, unlike Unity's red (1,0,0,1) and green (0,1,0,1).
		/// </summary>
		public static Color red { get { return new Color(); } }
		public static Color green { get { return new Color(); } }
	}
}
