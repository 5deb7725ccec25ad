// Stand-in for the Unity 4 engine (UnityEngine), which is not rebuilt here: the value types,
// math and attributes that the scripts use, written from their calls. System.Numerics does the
// vector and quaternion math underneath.
using System;
using System.Globalization;
using N = System.Numerics;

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

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		// Approximate, as in Unity: vectors closer than 1e-5 are equal.
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && v.x == x && v.y == y && v.z == z;
		public override int GetHashCode() => HashCode.Combine(x, y, z);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		/// <summary>The angle between two directions in degrees, 0 to 180.</summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			float lengths = from.magnitude * to.magnitude;
			if (lengths < 1e-15f)
			{
				return 0;
			}
			double cos = Math.Clamp(Dot(from, to) / lengths, -1f, 1f);
			return (float)(Math.Acos(cos) * 180 / Math.PI);
		}

		/// <summary>Linear interpolation with t clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return a + (b - a) * t;
		}

		internal N.Vector3 ToNumerics() => new N.Vector3(x, y, z);
		internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

		public override string ToString() => "(" + Format(x) + ", " + Format(y) + ", " + Format(z) + ")";

		/// <summary>
		/// Rounds to two decimals and drops trailing zeros, so 2.5 prints as 2.5 and -0.001 as 0
		/// (adding 0.0 turns -0 into 0); Unity 4 prints one fixed decimal, as (0.0, 0.0, 2.5). The
		/// sound log lines that the tests match use this format.
		/// </summary>
		static string Format(float value) => (Math.Round(value, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);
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

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>Rotates about Z, then X, then Y, each in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			const float rad = (float)(Math.PI / 180);
			N.Quaternion qx = N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitX, x * rad);
			N.Quaternion qy = N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitY, y * rad);
			N.Quaternion qz = N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitZ, z * rad);
			return From(qy * qx * qz);
		}

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		/// <summary>The rotation whose forward is the given direction and whose up leans to world up.</summary>
		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			// A zero forward normalises to NaN components here; Unity logs a message and returns
			// the identity rotation instead.
			N.Vector3 f = N.Vector3.Normalize(forward.ToNumerics());
			N.Vector3 r = N.Vector3.Cross(up.ToNumerics(), f);
			if (r.LengthSquared() < 1e-12f)
			{
				// Looking straight along up: any right axis at a right angle will do.
				r = N.Vector3.Cross(N.Vector3.UnitZ, f);
				if (r.LengthSquared() < 1e-12f)
				{
					r = N.Vector3.UnitX;
				}
			}
			r = N.Vector3.Normalize(r);
			N.Vector3 u = N.Vector3.Cross(f, r);
			var m = new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return From(N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(m)));
		}

		/// <summary>The Euler angles in degrees, each in 0..360, that Euler turns back into this rotation.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
				double ex, ey, ez;
				if (Math.Abs(f.y) > 0.99999f)
				{
					// Pitched straight up or down: the roll folds into the yaw.
					ex = f.y < 0 ? Math.PI / 2 : -Math.PI / 2;
					ey = Math.Atan2(-r.z, r.x);
					ez = 0;
				}
				else
				{
					ex = Math.Asin(Math.Clamp(-f.y, -1f, 1f));
					ey = Math.Atan2(f.x, f.z);
					ez = Math.Atan2(r.y, u.y);
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
			set
			{
				this = Euler(value);
			}
		}

		static float Degrees(double radians)
		{
			double d = radians * 180 / Math.PI % 360;
			if (d < 0)
			{
				d += 360;
			}
			return d > 359.9995 ? 0 : (float)d;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.ToNumerics() * b.ToNumerics());
		public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(N.Vector3.Transform(v.ToNumerics(), q.ToNumerics()));

		internal static Quaternion Inverse(Quaternion q) => From(N.Quaternion.Inverse(q.ToNumerics()));
		internal N.Quaternion ToNumerics() => new N.Quaternion(x, y, z, w);
		internal static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Min(float a, float b) => a < b ? a : b;
		// Rounds half to even, as Unity's Mathf.Round does.
		public static float Round(float f) => (float)Math.Round(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
	}

	public static class Random
	{
		/// <summary>
		/// Fixed seed 0, so every run draws the same numbers; Unity seeds its generator differently
		/// on each start.
		/// </summary>
		internal static System.Random Generator = new System.Random(0);

		/// <summary>A whole number from min up to, not including, max; min when max is not above it.</summary>
		public static int Range(int min, int max) => max <= min ? min : Generator.Next(min, max);

		/// <summary>A rotation drawn evenly from all rotations.</summary>
		public static Quaternion rotation
		{
			get
			{
				double Normal() => Math.Sqrt(-2 * Math.Log(1 - Generator.NextDouble())) * Math.Cos(2 * Math.PI * Generator.NextDouble());
				var q = new N.Quaternion((float)Normal(), (float)Normal(), (float)Normal(), (float)Normal());
				return Quaternion.From(N.Quaternion.Normalize(q));
			}
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size / 2;
		}

		internal Vector3 min => center - extents;
		internal Vector3 max => center + extents;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		/// <summary>
		/// Always the collider's transform here; Unity gives the transform of the collider's
		/// attached Rigidbody when there is one.
		/// </summary>
		public Transform transform => collider != null ? collider.transform : null;
	}

	public class WaitForSeconds
	{
		internal readonly float Seconds;

		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver
	}

	public enum ForceMode
	{
		Impulse
	}

	public enum Space
	{
		World,
		Self
	}

	/// <summary>
	/// This attribute and the next two drop their argument; Unity's versions keep it in a public
	/// field (header, tooltip, height).
	/// </summary>
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}
}
