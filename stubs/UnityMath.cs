// Stand-in for the Unity engine (UnityEngine), part 2: vectors, quaternions, rects and the GUI
// matrix, with only the members that src/ and the example use. Plain math, no rendering.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		/// <summary>
		/// Prints up to three decimals with trailing zeros dropped here, unlike Unity, which prints
		/// a fixed number of decimals.
		/// </summary>
		public override string ToString()
		{
			return "(" + Vector3.Text(x) + ", " + Vector3.Text(y) + ")";
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 fwd { get { return new Vector3(0, 0, 1); } }

		/// <summary>
		/// Any index other than 0 or 1 reads z here, and there is no setter, unlike Unity, which
		/// throws for an index outside 0..2.
		/// </summary>
		public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		/// <summary>
		/// A zero vector gives NaN components here, unlike Unity, which returns a zero vector when
		/// the magnitude is very small.
		/// </summary>
		public Vector3 normalized { get { return this / magnitude; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		internal static string Text(float value)
		{
			// A negative zero reads as 0.
			return (value == 0 ? 0 : value).ToString("0.###", CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return "(" + Text(x) + ", " + Text(y) + ", " + Text(z) + ")";
		}
	}

	public struct Vector4
	{
		/// <summary>
		/// This Vector4 holds no components at all, unlike Unity's, which has x, y, z and w.
		/// </summary>
		public static Vector4 zero { get { return new Vector4(); } }
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion Turn(float degrees, Vector3 axis)
		{
			float sin = (float)Math.Sin(degrees * Math.PI / 360);
			return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, (float)Math.Cos(degrees * Math.PI / 360));
		}

		/// <summary>Turns about z first, then x, then y, as Unity does.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			return Turn(euler.y, Vector3.up) * Turn(euler.x, new Vector3(1, 0, 0)) * Turn(euler.z, new Vector3(0, 0, 1));
		}

		/// <summary>The angles that Euler takes back to this rotation, each in 0..360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double aboutX = Math.Asin(Math.Max(-1, Math.Min(1, 2 * (w * x - y * z))));
				double aboutY = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				double aboutZ = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(aboutX), Degrees(aboutY), Degrees(aboutZ));
			}
		}

		static float Degrees(double radians)
		{
			return (float)((radians * 180 / Math.PI + 360) % 360);
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}

		public override string ToString()
		{
			return "(" + Vector3.Text(x) + ", " + Vector3.Text(y) + ", " + Vector3.Text(z) + ", " + Vector3.Text(w) + ")";
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	/// <summary>Kept as its translation, rotation and scale, which is all that GUI.matrix takes.</summary>
	public struct Matrix4x4
	{
		Vector3 translation;
		Quaternion rotation;
		Vector3 scale;

		public static Matrix4x4 identity { get { return TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1)); } }

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4 { translation = pos, rotation = q, scale = s };
		}

		/// <summary>Takes a point back through the matrix, as the GUI does with the mouse.</summary>
		public Vector2 Undo(Vector2 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * ((Vector3)point - translation);
			return new Vector2(local.x / scale.x, local.y / scale.y);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		/// <summary>The signed angle from current to target, in -180..180.</summary>
		public static float DeltaAngle(float current, float target)
		{
			float delta = ((target - current) % 360 + 360) % 360;
			return delta > 180 ? delta - 360 : delta;
		}

		public static float Clamp01(float value)
		{
			return Math.Max(0, Math.Min(1, value));
		}
	}

	public static class Random
	{
		static System.Random numbers = new System.Random();

		public static int Range(int min, int max)
		{
			return numbers.Next(min, max);
		}
	}
}
