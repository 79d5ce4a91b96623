// Stand-in for the Unity engine: vectors, rotations, colours and number helpers, handed on to
// System.Numerics and System.Math.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0f) {}
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
		public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
		public static Vector3 operator *(Vector3 a, float d) => N.Vector3.Multiply(a, d);
		/// <summary>
		/// This test is exact. Unity's == also counts vectors within about 1e-5 of each other as
		/// equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => ((N.Vector3)this).GetHashCode();
		public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a, b, Math.Clamp(t, 0f, 1f));
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Vector4 {
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity => N.Quaternion.Identity;
		public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		// Unity turns about z, then x, then y: the same order as yaw, pitch and roll.
		public static Quaternion Euler(float x, float y, float z) {
			const float toRadians = MathF.PI / 180f;
			return N.Quaternion.CreateFromYawPitchRoll(y * toRadians, x * toRadians, z * toRadians);
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => N.Quaternion.Multiply(a, b);
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation);
	}

	public struct Matrix4x4 {
		internal N.Matrix4x4 m;
		internal Matrix4x4 inverse { get { N.Matrix4x4.Invert(m, out N.Matrix4x4 i); return new Matrix4x4 { m = i }; } }
		public Vector3 MultiplyPoint(Vector3 point) => N.Vector3.Transform(point, m);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) {}
		public float this[int index] {
			set { switch (index) { case 0: r = value; break; case 1: g = value; break; case 2: b = value; break; case 3: a = value; break; default: throw new IndexOutOfRangeException(); } }
		}
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}

	public static class Mathf {
		public const float PI = MathF.PI;
		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Sin(float f) => MathF.Sin(f);
		public static float Cos(float f) => MathF.Cos(f);
		public static float Exp(float power) => MathF.Exp(power);
		public static float Pow(float f, float p) => MathF.Pow(f, p);
		public static float Sqrt(float f) => MathF.Sqrt(f);
		public static float Log(float f, float p) => MathF.Log(f, p);
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();
		/// <summary>
		/// This never gives max, since NextDouble stays below 1. Unity's float Range can return
		/// max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}
}
