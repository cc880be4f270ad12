// Stand-in for the Unity engine (UnityEngine): its value types — vectors, quaternions, colours, rects, bounds,
// Mathf, Random and the small enums the game uses. Unity semantics (Euler order Z, X, Y in degrees; approximate ==).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

		public override bool Equals(object other) { return other is Vector2 v && x.Equals(v.x) && y.Equals(v.y); }
		public override int GetHashCode() { return HashCode.Combine(x, y); }
		public override string ToString() { return "(" + Vector3.Fmt(x, "F1") + ", " + Vector3.Fmt(y, "F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1E-05f ? this / m : zero;
			}
		}

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z); }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public override string ToString() { return "(" + Fmt(x, "F1") + ", " + Fmt(y, "F1") + ", " + Fmt(z, "F1") + ")"; }

		// Invariant culture, and no "-0.0" (Unity's runtime prints small negatives as 0.0).
		internal static string Fmt(float v, string format)
		{
			string s = v.ToString(format, CultureInfo.InvariantCulture);
			return s.TrimStart('-').Trim('0', '.').Length == 0 ? s.TrimStart('-') : s;
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static bool operator ==(Vector4 a, Vector4 b)
		{
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z, dw = a.w - b.w;
			return dx * dx + dy * dy + dz * dz + dw * dw < 9.99999944E-11f;
		}
		public static bool operator !=(Vector4 a, Vector4 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector4 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z) && w.Equals(v.w); }
		public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// Unity's order: rotate about Z, then X, then Y (q = qY * qX * qZ), angles in degrees.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}
		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double h = degrees * Math.PI / 360.0, s = Math.Sin(h);
			return new Quaternion((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos(h));
		}

		public Vector3 eulerAngles
		{
			get
			{
				// Rotation matrix entries of R = Ry * Rx * Rz.
				float m12 = 2f * (y * z - w * x), m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z);
				float m02 = 2f * (x * z + w * y), m22 = 1f - 2f * (x * x + y * y);
				double sx = Math.Clamp(-m12, -1f, 1f), ex, ey, ez;
				ex = Math.Asin(sx);
				if (Math.Abs(sx) < 0.9999999)
				{
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}
				else
				{
					// Gimbal lock: put it all into Y.
					float m00 = 1f - 2f * (y * y + z * z), m20 = 2f * (x * z - w * y);
					ey = Math.Atan2(-m20, m00);
					ez = 0.0;
				}
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}

		static float Wrap(double radians)
		{
			float d = (float)(radians * 180.0 / Math.PI) + 0f;
			if (d < 0f)
				d += 360f;
			return d >= 360f ? d - 360f : d;
		}

		/// <summary>
		/// A zero forward gives identity here without a message, whereas Unity also returns
		/// identity but logs that the look rotation viewing vector is zero.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude == 0f)
				return identity;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1E-10f)
				r = Vector3.Cross(Vector3.up, f);
			if (r.sqrMagnitude < 1E-10f)
				r = Vector3.right;
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			// Matrix with columns r, u, f to quaternion.
			float trace = r.x + u.y + f.z;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (r.x > u.y && r.x > f.z)
			{
				float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
				return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
				return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
			return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, 0.25f * t, (r.y - u.x) / t);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v + 2w(u x v) + 2 u x (u x v), with u the vector part.
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public override bool Equals(object other) { return other is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w); }
		public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
		public override string ToString() { return "(" + Vector3.Fmt(x, "F1") + ", " + Vector3.Fmt(y, "F1") + ", " + Vector3.Fmt(z, "F1") + ", " + Vector3.Fmt(w, "F1") + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}

		public static bool operator ==(Color x, Color y) { return new Vector4(x.r, x.g, x.b, x.a) == new Vector4(y.r, y.g, y.b, y.a); }
		public static bool operator !=(Color x, Color y) { return !(x == y); }

		public override bool Equals(object other) { return other is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a); }
		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
		public override string ToString() { return "RGBA(" + Vector3.Fmt(r, "F3") + ", " + Vector3.Fmt(g, "F3") + ", " + Vector3.Fmt(b, "F3") + ", " + Vector3.Fmt(a, "F3") + ")"; }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color32(Color c)
		{
			return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
		}
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

		static byte ToByte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		Vector3 mCenter, mExtents;

		public Bounds(Vector3 center, Vector3 size) { mCenter = center; mExtents = size * 0.5f; }

		public Vector3 center { get { return mCenter; } set { mCenter = value; } }
		public Vector3 size { get { return mExtents * 2f; } set { mExtents = value * 0.5f; } }
		public Vector3 min { get { return mCenter - mExtents; } }
		public Vector3 max { get { return mCenter + mExtents; } }

		public void Encapsulate(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
			hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
			mCenter = (lo + hi) * 0.5f;
			mExtents = (hi - lo) * 0.5f;
		}

		public bool Intersects(Bounds b)
		{
			Vector3 lo = min, hi = max, blo = b.min, bhi = b.max;
			return lo.x <= bhi.x && hi.x >= blo.x && lo.y <= bhi.y && hi.y >= blo.y && lo.z <= bhi.z && hi.z >= blo.z;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float PingPong(float t, float length)
		{
			float r = t - (float)Math.Floor(t / (length * 2f)) * length * 2f;
			return length - Math.Abs(r - length);
		}
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		// Upper bound excluded for ints; floats lie in [min, max].
		public static int Range(int min, int max) { return max > min ? min + rng.Next(max - min) : min; }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public enum WrapMode
	{
		Default = 0,
		Loop = 2,
		PingPong = 4,
	}

	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezePosition = 14,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
	}
}
