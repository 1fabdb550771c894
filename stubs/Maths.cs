// Stand-in for Unity's maths types: vectors, quaternions, matrices, colours, rects, bounds and random numbers.
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static bool operator ==(Vector2 a, Vector2 b) => (Vector3) a == (Vector3) b;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public override bool Equals(object o) => o is Vector2 v && this == v;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode();
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		/// <summary>Equal when closer than 1e-5, as in Unity.</summary>
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float) Math.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude > 1E-05f ? this / magnitude : zero;
		public void Normalize() => this = normalized;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0);
		public static Vector4 operator *(Vector4 a, float d) => new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
		public static float Dot(Vector4 a, Vector4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		internal float this[int i] => i == 0 ? x : i == 1 ? y : i == 2 ? z : w;
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>Degrees; turns about z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double h = degrees * Math.PI / 360;
			float s = (float) Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float) Math.Cos(h));
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		/// <summary>The rotation whose forward is the given direction, with y up.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
			if (r.sqrMagnitude < 1E-6f) r = new Vector3(1, 0, 0);
			Vector3 u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0)
			{
				float s = (float) Math.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z)
			{
				float s = (float) Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				float s = (float) Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float q = (float) Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / q, (f.y + u.z) / q, q / 4, (r.y - u.x) / q);
		}
	}

	[InlineArray(16)]
	internal struct Floats16 { float element; }

	/// <summary>Column-major 4x4 matrix: index = row + 4 * column, as in Unity.</summary>
	public struct Matrix4x4
	{
		Floats16 m;

		public float this[int index] { get { return m[index]; } set { m[index] = value; } }
		public float this[int row, int column] { get { return m[row + 4 * column]; } set { m[row + 4 * column] = value; } }

		public static Matrix4x4 identity
		{
			get { var r = new Matrix4x4(); for (int i = 0; i < 4; i++) r[i, i] = 1; return r; }
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			var r = new Matrix4x4();
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++) r[i, j] += a[i, k] * b[k, j];
			return r;
		}

		public static Vector4 operator *(Matrix4x4 a, Vector4 v)
		{
			var r = new float[4];
			for (int i = 0; i < 4; i++) r[i] = a[i, 0] * v.x + a[i, 1] * v.y + a[i, 2] * v.z + a[i, 3] * v.w;
			return new Vector4(r[0], r[1], r[2], r[3]);
		}

		public Vector3 MultiplyPoint(Vector3 p)
		{
			Vector4 r = this * new Vector4(p.x, p.y, p.z, 1);
			return new Vector3(r.x / r.w, r.y / r.w, r.z / r.w);
		}

		public Vector3 MultiplyVector(Vector3 v)
		{
			Vector4 r = this * (Vector4) v;
			return new Vector3(r.x, r.y, r.z);
		}

		/// <summary>Gauss-Jordan elimination with partial pivoting; a singular matrix gives zeros.</summary>
		public Matrix4x4 inverse
		{
			get
			{
				Matrix4x4 a = this, r = identity;
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					for (int i = c + 1; i < 4; i++) if (Math.Abs(a[i, c]) > Math.Abs(a[p, c])) p = i;
					if (Math.Abs(a[p, c]) < 1E-12f) return new Matrix4x4();
					for (int j = 0; j < 4; j++)
					{
						(a[c, j], a[p, j]) = (a[p, j], a[c, j]);
						(r[c, j], r[p, j]) = (r[p, j], r[c, j]);
					}
					float d = a[c, c];
					for (int j = 0; j < 4; j++) { a[c, j] /= d; r[c, j] /= d; }
					for (int i = 0; i < 4; i++)
					{
						if (i == c) continue;
						float f = a[i, c];
						for (int j = 0; j < 4; j++) { a[i, j] -= f * a[c, j]; r[i, j] -= f * r[c, j]; }
					}
				}
				return r;
			}
		}

		internal static Matrix4x4 Perspective(float fov, float aspect, float near, float far)
		{
			float f = 1 / (float) Math.Tan(fov * Math.PI / 360);
			var r = new Matrix4x4();
			r[0, 0] = f / aspect;
			r[1, 1] = f;
			r[2, 2] = -(far + near) / (far - near);
			r[2, 3] = -2 * far * near / (far - near);
			r[3, 2] = -1;
			return r;
		}

		internal static Matrix4x4 TRS(Vector3 p, Quaternion q)
		{
			Matrix4x4 r = identity;
			Vector3[] axes = { q * new Vector3(1, 0, 0), q * Vector3.up, q * Vector3.forward, p };
			for (int j = 0; j < 4; j++) { r[0, j] = axes[j].x; r[1, j] = axes[j].y; r[2, j] = axes[j].z; }
			return r;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
		public static Color red => new Color(1, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		/// <summary>
		/// Prints whole numbers as (x, y, WxH), unlike Unity, whose Rect.ToString labels each field
		/// (x:, y:, width:, height:) and shows two decimals.
		/// </summary>
		public override string ToString() => $"({x:0}, {y:0}, {width:0}x{height:0})";
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size * 0.5f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		internal bool Intersects(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
	}

	public static class Mathf
	{
		/// <summary>t is clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
	}

	public static class Random
	{
		internal static System.Random source = new System.Random();
		public static void InitState(int seed) => source = new System.Random(seed);
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
		/// <summary>Both bounds are included.</summary>
		public static float Range(float min, float max) => min + (float) source.NextDouble() * (max - min);
	}
}
