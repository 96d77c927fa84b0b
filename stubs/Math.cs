// Stand-in for UnityEngine's math types: Vector2, Vector3, Quaternion (Euler angles in Unity's
// Z, then X, then Y order), Color, Bounds, Ray, Mathf.PerlinNoise and Random.Range, with real math.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 right { get { return new Vector2 (1, 0); } }
		public static Vector2 up { get { return new Vector2 (0, 1); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) {
			return new Vector2 (a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator * (float d, Vector2 a) {
			return new Vector2 (a.x * d, a.y * d);
		}
	}

	/// <summary>
	/// Unity's Vector3 has an approximate == operator; this struct has none, so only the exact
	/// field-by-field Equals of a struct applies.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a) {
			return new Vector3 (-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}

		public override string ToString () {
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			double half = angle * Math.PI / 360;
			var v = axis * (float)(Math.Sin (half) / axis.magnitude);
			return new Quaternion (v.x, v.y, v.z, (float)Math.Cos (half));
		}

		public static Quaternion Euler (Vector3 euler) {
			return AngleAxis (euler.y, Vector3.up) * AngleAxis (euler.x, Vector3.right) * AngleAxis (euler.z, Vector3.forward);
		}

		/// <summary>
		/// The inverse of Euler, read off the rotation matrix; each angle in 0 to 360.
		/// </summary>
		public Vector3 eulerAngles {
			get {
				double m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y), m12 = 2 * (y * z - w * x);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				return new Vector3 (Degrees (Math.Asin (Math.Clamp (-m12, -1, 1))), Degrees (Math.Atan2 (m02, m22)), Degrees (Math.Atan2 (m10, m11)));
			}
		}

		static float Degrees (double radians) {
			return (float)((radians * 180 / Math.PI + 360) % 360);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var u = new Vector3 (q.x, q.y, q.z);
			var t = Cross (u, v) * 2;
			return v + t * q.w + Cross (u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color (0, 0, 0); } }
		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f); } }
		public static Color red { get { return new Color (1, 0, 0); } }
	}

	public struct Bounds {
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction / direction.magnitude;
		}
	}

	public static class Mathf {
		/// <summary>
		/// Gradient noise: smooth, 0.5 at whole coordinates, within 0 to 1.
		/// </summary>
		public static float PerlinNoise (float x, float y) {
			int xi = (int)Math.Floor (x), yi = (int)Math.Floor (y);
			float fx = x - xi, fy = y - yi;
			float u = Fade (fx), v = Fade (fy);
			float a = Lerp (Gradient (xi, yi, fx, fy), Gradient (xi + 1, yi, fx - 1, fy), u);
			float b = Lerp (Gradient (xi, yi + 1, fx, fy - 1), Gradient (xi + 1, yi + 1, fx - 1, fy - 1), u);
			// The clamp keeps results within 0 to 1, whereas Unity's noise can come out slightly
			// outside that range; values also differ from Unity's at the same coordinates.
			return Math.Clamp (Lerp (a, b, v) * 0.7071f + 0.5f, 0, 1);
		}

		static float Fade (float t) {
			return t * t * t * (t * (t * 6 - 15) + 10);
		}

		static float Lerp (float a, float b, float t) {
			return a + (b - a) * t;
		}

		static float Gradient (int xi, int yi, float dx, float dy) {
			double angle = (uint)(xi * 73856093 ^ yi * 19349663) * 2654435761u % 1024 * Math.PI / 512;
			return (float)(Math.Cos (angle) * dx + Math.Sin (angle) * dy);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, whereas Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}
	}
}
