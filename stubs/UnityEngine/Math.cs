// Stand-in for the Unity 4 engine (not the engine): Vector3, Quaternion, Mathf, Random, Color and
// Plane. Angles are in degrees; Euler applies z, then x, then y, as the engine does.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		internal Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		internal static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		// Equal within a small tolerance, as in the engine.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return (x, y, z).GetHashCode(); }
		public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static N.Quaternion Num (Quaternion q) { return new N.Quaternion(q.x, q.y, q.z, q.w); }
		static Quaternion Of (N.Quaternion q) { q = N.Quaternion.Normalize(q); return new Quaternion(q.X, q.Y, q.Z, q.W); }

		internal static Quaternion AngleAxis (float angle, Vector3 axis) {
			Vector3 a = axis.normalized;
			return Of(N.Quaternion.CreateFromAxisAngle(new N.Vector3(a.x, a.y, a.z), angle * Mathf.Deg2Rad));
		}

		internal static Quaternion Inverse (Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion Euler (Vector3 euler) {
			return AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);
		}

		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection) {
			Vector3 f = fromDirection.normalized, t = toDirection.normalized;
			float d = Vector3.Dot(f, t);
			if (d < -0.99999f) {
				Vector3 axis = Vector3.Cross(Vector3.right, f);
				return AngleAxis(180, axis.magnitude > 1e-3f ? axis : Vector3.Cross(Vector3.up, f));
			}
			Vector3 c = Vector3.Cross(f, t);
			return Of(new N.Quaternion(c.x, c.y, c.z, 1 + d));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return Of(N.Quaternion.Slerp(Num(a), Num(b), Math.Clamp(t, 0f, 1f)));
		}

		internal static Quaternion LookRotation (Vector3 forward, Vector3 upwards) {
			Vector3 z = forward.normalized, x = Vector3.Cross(upwards, z).normalized, y = Vector3.Cross(z, x);
			return Of(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), Num(q));
			return new Vector3(r.X, r.Y, r.Z);
		}

		/// <summary>Degrees, each in 0..360.</summary>
		public Vector3 eulerAngles {
			get {
				float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				return new Vector3(Deg((float)Math.Asin(Math.Clamp(-m12, -1f, 1f))), Deg(Mathf.Atan2(m02, m22)), Deg(Mathf.Atan2(m10, m11)));
			}
		}

		static float Deg (float radians) {
			float d = (float)Math.Round(radians * Mathf.Rad2Deg, 4) % 360;
			return d < 0 ? d + 360 : d;
		}
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;
		internal const float Deg2Rad = 0.01745329f;
		public static float Round (float f) { return (float)Math.Round(f); }
		public static int FloorToInt (float f) { return (int)Math.Floor(f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	/// <summary>
	/// Equality here compares the four fields exactly, unlike Unity, where Color == allows a small
	/// tolerance, so a colour made by arithmetic can fail a test against Color.green.
	/// </summary>
	public record struct Color (float r, float g, float b, float a) {
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	/// <summary>The scripts only make one.</summary>
	public struct Plane {
		/// <summary>
		/// This stub ignores both arguments and keeps nothing, unlike Unity, whose Plane stores the
		/// normalized normal and the distance.
		/// </summary>
		public Plane (Vector3 inNormal, float d) { }
	}
}
