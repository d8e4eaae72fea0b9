// Stand-in for the Unity engine's math types (UnityEngine): vectors, colours, Mathf and Random,
// with Unity's epsilons, so the game's scripts compute as they do in the engine.
using System;

namespace UnityEngine
{
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public static Vector2 right { get { return new Vector2(1f, 0f); } }
		public static Vector2 operator +(Vector2 a, Vector2 b){ return new Vector2(a.x+b.x, a.y+b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b){ return new Vector2(a.x-b.x, a.y-b.y); }
		public static Vector2 operator -(Vector2 a){ return new Vector2(-a.x, -a.y); }
		public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x, v.y); }
		/// <summary>
		/// Prints each float in full default format, unlike Unity, which rounds every component to
		/// a fixed number of decimals; Vector3 and Color print the same way here.
		/// </summary>
		public override string ToString(){ return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y){ this.x = x; this.y = y; this.z = 0f; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public float sqrMagnitude { get { return x*x + y*y + z*z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		// Zero below magnitude 1e-5, as in Unity.
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t){ t = Mathf.Clamp(t, 0f, 1f); return a + (b - a) * t; }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x+b.x, a.y+b.y, a.z+b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x-b.x, a.y-b.y, a.z-b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x*d, a.y*d, a.z*d); }
		public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x/d, a.y/d, a.z/d); }
		// Equal when the squared distance is under 1e-10, as in Unity.
		public static bool operator ==(Vector3 a, Vector3 b){ return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b){ return !(a == b); }
		/// <summary>
		/// Equals is approximate here like ==, unlike Unity, whose Equals compares the components
		/// exactly.
		/// </summary>
		public override bool Equals(object o){ return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode(){ return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString(){ return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion {
		/// <summary>
		/// Holds no components at all, unlike Unity's, which stores x, y, z and w with identity as
		/// (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size){ this.center = center; this.size = size; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a){ this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) {}
		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color Lerp(Color from, Color to, float t){
			t = Mathf.Clamp(t, 0f, 1f);
			return new Color(from.r + (to.r-from.r)*t, from.g + (to.g-from.g)*t, from.b + (to.b-from.b)*t, from.a + (to.a-from.a)*t);
		}
		public override string ToString(){ return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a){ this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c){ return new Color(c.r/255f, c.g/255f, c.b/255f, c.a/255f); }
	}

	public static class Mathf {
		public static float Clamp(float v, float min, float max){ return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max){ return v < min ? min : v > max ? max : v; }
		public static float Lerp(float a, float b, float t){ return a + (b - a) * Clamp(t, 0f, 1f); }
		public static float Log(float f, float p){ return (float)Math.Log(f, p); }
		public static float Min(float a, float b){ return a < b ? a : b; }
		public static float Max(float a, float b){ return a > b ? a : b; }
		public static float Floor(float f){ return (float)Math.Floor(f); }
		public static bool Approximately(float a, float b){
			return Math.Abs(b - a) < Max(1e-6f * Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
		}
	}

	/// <summary>
	/// A fixed seed, so a run repeats; InitState sets another.
	/// </summary>
	public static class Random {
		static System.Random random = new System.Random(1);
		/// <summary>
		/// Draws come from System.Random, so a seed gives other numbers than Unity's own generator
		/// gives for that seed.
		/// </summary>
		public static void InitState(int seed){ random = new System.Random(seed); }
		public static float value { get { return (float)random.NextDouble(); } }
		public static int Range(int min, int max){ return max <= min ? min : random.Next(min, max); }
	}
}
