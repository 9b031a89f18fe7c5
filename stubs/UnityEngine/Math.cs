// Stand-in for the game engine's script API, not the engine: vectors, rotations and random numbers.
using System;
using N = System.Numerics;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }

	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	/// <summary>
	/// Compares exactly, while Unity's Vector3 == treats vectors closer than about 1e-5 as equal.
	/// </summary>
	public static bool operator == (Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
	public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
	public override bool Equals (object o) { return o is Vector3 v && v == this; }
	public override int GetHashCode () { return HashCode.Combine(x, y, z); }
	public override string ToString () { return $"({x:F1}, {y:F1}, {z:F1})"; }

	public static Vector3 Normalize (Vector3 v) { float m = v.magnitude; return m > 0 ? v / m : zero; }
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
	public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
		Vector3 d = target - current;
		float m = d.magnitude;
		return m <= maxDistanceDelta ? target : current + d / m * maxDistanceDelta;
	}
}

public struct Quaternion {
	N.Quaternion q;
	public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }
	// Degrees, applied about z, then x, then y.
	public static Quaternion Euler (float x, float y, float z) {
		const float r = MathF.PI / 180;
		return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * r, x * r, z * r) };
	}
	public static Vector3 operator * (Quaternion rotation, Vector3 v) {
		N.Vector3 n = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), rotation.q);
		return new Vector3(n.X, n.Y, n.Z);
	}
	// Faces along the direction, with the world up.
	internal static Quaternion LookRotation (Vector3 f) {
		f = Vector3.Normalize(f);
		const float d = 180 / MathF.PI;
		return Euler(-MathF.Asin(f.y) * d, MathF.Atan2(f.x, f.z) * d, 0);
	}
}

public static class Mathf {
	public static float Min (float a, float b) { return Math.Min(a, b); }
}

public static class Random {
	static System.Random random = new System.Random();
	public static int Range (int min, int max) { return random.Next(min, max); }
	/// <summary>
	/// NextDouble stays below 1, so max itself never comes back, while Unity's float Range can
	/// return max.
	/// </summary>
	public static float Range (float min, float max) { return min + (float)random.NextDouble() * (max - min); }
}
}
