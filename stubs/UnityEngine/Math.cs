// Stand-in for UnityEngine's math types (Vector2, Vector3, Quaternion, Mathf, Color, Rect): only the
// members the scripts call. System.Numerics does the arithmetic.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero = new Vector2(0, 0);

		public Vector2(float pX, float pY)
		{
			x = pX;
			y = pY;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0);
		public static Vector3 one = new Vector3(1, 1, 1);
		public static Vector3 up = new Vector3(0, 1, 0);
		public static Vector3 forward = new Vector3(0, 0, 1);
		public static Vector3 right = new Vector3(1, 0, 0);

		public Vector3(float pX, float pY, float pZ)
		{
			x = pX;
			y = pY;
			z = pZ;
		}

		public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return (N.Vector3)a + (N.Vector3)b; }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return (N.Vector3)a - (N.Vector3)b; }
		public static Vector3 operator -(Vector3 a) { return -(N.Vector3)a; }
		public static Vector3 operator *(Vector3 a, float d) { return (N.Vector3)a * d; }
		public static Vector3 operator *(float d, Vector3 a) { return (N.Vector3)a * d; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return (N.Vector3)a * (N.Vector3)b; }
		public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a, b); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity = N.Quaternion.Identity;

		public static implicit operator N.Quaternion(Quaternion q) { return new N.Quaternion(q.x, q.y, q.z, q.w); }
		public static implicit operator Quaternion(N.Quaternion q) { return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W }; }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return N.Quaternion.Normalize((N.Quaternion)a * (N.Quaternion)b); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return N.Vector3.Transform(v, q); }
		public static Quaternion Inverse(Quaternion q) { return N.Quaternion.Inverse(q); }

		// Unity turns about z, then x, then y: the order of yaw, pitch and roll.
		public static Quaternion Euler(float pX, float pY, float pZ)
		{
			return N.Quaternion.CreateFromYawPitchRoll(pY * Mathf.Deg2Rad, pX * Mathf.Deg2Rad, pZ * Mathf.Deg2Rad);
		}

		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * Vector3.right;
				Vector3 e = new Vector3(Mathf.Asin(Math.Clamp(-f.y, -1, 1)), Mathf.Atan2(f.x, f.z), Mathf.Atan2(r.y, u.y)) * Mathf.Rad2Deg;
				return new Vector3(Mathf.Repeat(e.x, 360), Mathf.Repeat(e.y, 360), Mathf.Repeat(e.z, 360));
			}
		}
	}

	public static class Mathf
	{
		public const float PI = MathF.PI, Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Clamp01(float v) { return Math.Clamp(v, 0, 1); }
		public static float Abs(float v) { return Math.Abs(v); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Round(float v) { return MathF.Round(v); }
		public static float Floor(float v) { return MathF.Floor(v); }
		public static int FloorToInt(float v) { return (int)MathF.Floor(v); }
		public static int RoundToInt(float v) { return (int)MathF.Round(v); }
		public static float Sin(float v) { return MathF.Sin(v); }
		public static float Cos(float v) { return MathF.Cos(v); }
		public static float Tan(float v) { return MathF.Tan(v); }
		public static float Asin(float v) { return MathF.Asin(v); }
		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
		public static float Repeat(float t, float l) { return t - MathF.Floor(t / l) * l; }

		public static float DeltaAngle(float pCurrent, float pTarget)
		{
			float pDelta = Repeat(pTarget - pCurrent, 360);
			return pDelta > 180 ? pDelta - 360 : pDelta;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white = new Color(1, 1, 1, 1);
		public static Color red = new Color(1, 0, 0, 1);
		public static Color black = new Color(0, 0, 0, 1);

		public Color(float pR, float pG, float pB, float pA)
		{
			r = pR;
			g = pG;
			b = pB;
			a = pA;
		}

		public static Color Lerp(Color c, Color d, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t, c.a + (d.a - c.a) * t);
		}

		public override string ToString() { return string.Format("RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float pX, float pY, float pWidth, float pHeight)
		{
			x = pX;
			y = pY;
			width = pWidth;
			height = pHeight;
		}

		public override string ToString() { return string.Format("(x:{0:0.00}, y:{1:0.00}, width:{2:0.00}, height:{3:0.00})", x, y, width, height); }
	}
}
