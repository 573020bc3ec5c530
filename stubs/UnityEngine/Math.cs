// A plain stand-in for Unity's vector, rotation and colour types, not Unity: the same math,
// done by System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z) {
		}

		internal N.Vector3 Numerics => new N.Vector3 (x, y, z);
		public float magnitude => Numerics.Length ();
		public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : new Vector3 ();

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.Numerics + b.Numerics);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.Numerics - b.Numerics);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.Numerics * d);

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		Quaternion (N.Quaternion q) : this (q.X, q.Y, q.Z, q.W) {
		}

		N.Quaternion Numerics => new N.Quaternion (x, y, z, w);
		public static Quaternion identity => new Quaternion (0f, 0f, 0f, 1f);

		// Turns +Z onto forward with +Y up; a zero forward gives identity.
		public static Quaternion LookRotation (Vector3 forward) {
			// Unity also logs a message when forward is zero before it returns identity; this stub
			// returns identity without any message.
			if (forward.magnitude < 1e-6f)
				return identity;
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (N.Matrix4x4.CreateWorld (N.Vector3.Zero, -forward.Numerics, N.Vector3.UnitY)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) =>
			new Quaternion (N.Quaternion.Normalize (N.Quaternion.Slerp (a.Numerics, b.Numerics, Math.Clamp (t, 0f, 1f))));

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) =>
			new Quaternion (N.Quaternion.Lerp (a.Numerics, b.Numerics, Math.Clamp (t, 0f, 1f)));

		// The angle in degrees between two rotations.
		public static float Angle (Quaternion a, Quaternion b) {
			var dot = Math.Min (Math.Abs (N.Quaternion.Dot (a.Numerics, b.Numerics)), 1f);
			return dot > 1f - 1e-6f ? 0f : (float)(Math.Acos (dot) * 2.0 * 180.0 / Math.PI);
		}

		// Degrees, turned about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) =>
			new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * MathF.PI / 180f, x * MathF.PI / 180f, z * MathF.PI / 180f));

		public static Quaternion Inverse (Quaternion q) => new Quaternion (N.Quaternion.Inverse (q.Numerics));
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (a.Numerics * b.Numerics);
		public static Vector3 operator * (Quaternion q, Vector3 v) => new Vector3 (N.Vector3.Transform (v.Numerics, q.Numerics));
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
}
