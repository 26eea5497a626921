// Stand-in for Unity's math types (vectors, quaternion, matrix, colour, curves, random): not Unity's code.
using M = System.MathF;
using CI = System.Globalization.CultureInfo;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity, Rad2Deg = 57.29578f, Deg2Rad = 0.01745329f;
		public static float Abs(float f) { return M.Abs(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Atan2(float y, float x) { return M.Atan2(y, x); }
		public static float Repeat(float t, float length) { return Clamp(t - M.Floor(t / length) * length, 0f, length); }
		public static float MoveTowards(float c, float target, float maxDelta) { return M.Abs(target - c) <= maxDelta ? target : c + Sign(target - c) * maxDelta; }
	}

	[System.Serializable]
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return M.Sqrt(sqrMagnitude); } }
		public static float SqrMagnitude(Vector2 v) { return v.sqrMagnitude; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public override string ToString() { return string.Format(CI.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	[System.Serializable]
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return M.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode() { return System.HashCode.Combine(x, y, z); }
		public override string ToString() { return string.Format(CI.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public static Vector3 Reflect(Vector3 dir, Vector3 n) { return dir - 2f * Dot(n, dir) * n; }
		public static float Angle(Vector3 a, Vector3 b)
		{
			float d = M.Sqrt(a.sqrMagnitude * b.sqrMagnitude);
			return d < 1e-15f ? 0f : M.Acos(Mathf.Clamp(Dot(a, b) / d, -1f, 1f)) * Mathf.Rad2Deg;
		}
		public static Vector3 MoveTowards(Vector3 c, Vector3 target, float maxDelta)
		{
			Vector3 d = target - c; float m = d.magnitude;
			return m <= maxDelta || m == 0f ? target : c + d / m * maxDelta;
		}
		public static Vector3 RotateTowards(Vector3 c, Vector3 target, float maxRadians, float maxMagnitude)
		{
			float mc = c.magnitude, mt = target.magnitude;
			if (mc < 1e-6f || mt < 1e-6f) return MoveTowards(c, target, maxMagnitude);
			Vector3 a = c / mc, b = target / mt, dir = b;
			float ang = Angle(a, b) * Mathf.Deg2Rad;
			if (ang > maxRadians)
			{
				Vector3 axis = Cross(a, b);
				if (axis.sqrMagnitude < 1e-12f) { axis = Cross(a, right); if (axis.sqrMagnitude < 1e-12f) axis = Cross(a, up); }
				dir = Quaternion.AngleAxis(maxRadians * Mathf.Rad2Deg, axis) * a;
			}
			return dir * Mathf.MoveTowards(mc, mt, maxMagnitude);
		}
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return RotateTowards(a, b, Angle(a, b) * Mathf.Deg2Rad * t, M.Abs(b.magnitude - a.magnitude) * t);
		}
	}

	[System.Serializable]
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z), t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			if (axis.sqrMagnitude < 1e-12f) return identity;
			float h = angle * Mathf.Deg2Rad * 0.5f; Vector3 a = axis.normalized * M.Sin(h);
			return new Quaternion(a.x, a.y, a.z, M.Cos(h));
		}
		public static Quaternion Euler(float x, float y, float z) { return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward); }
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2f * (y * z - w * x), ex, ey, ez;
				if (M.Abs(m12) < 0.99999f)
				{
					ex = M.Asin(-m12); ey = M.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
					ez = M.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
				}
				else { ex = m12 < 0 ? M.PI / 2 : -M.PI / 2; ey = M.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z)); ez = 0f; }
				return new Vector3(Deg(ex), Deg(ey), Deg(ez));
			}
		}
		static float Deg(float r) { float d = Mathf.Repeat(r * Mathf.Rad2Deg, 360f); return d > 359.9995f ? 0f : d; }
		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 a = from.normalized, b = to.normalized; float d = Vector3.Dot(a, b);
			if (d < -0.999999f)
			{
				Vector3 ax = Vector3.Cross(Vector3.right, a);
				return AngleAxis(180f, ax.sqrMagnitude < 1e-6f ? Vector3.Cross(Vector3.up, a) : ax);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Norm(new Quaternion(c.x, c.y, c.z, 1f + d));
		}
		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			// A zero forward gives identity silently here, while Unity also logs that the look
			// rotation viewing vector is zero.
			if (forward.sqrMagnitude < 1e-12f) return identity;
			Vector3 f = forward.normalized, r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-12f) return FromToRotation(Vector3.forward, f);
			r = r.normalized; Vector3 u = Vector3.Cross(f, r);
			float tr = r.x + u.y + f.z, s;
			if (tr > 0f) { s = M.Sqrt(tr + 1f) * 2f; return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4f); }
			if (r.x > u.y && r.x > f.z) { s = M.Sqrt(1f + r.x - u.y - f.z) * 2f; return new Quaternion(s / 4f, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s); }
			if (u.y > f.z) { s = M.Sqrt(1f + u.y - r.x - f.z) * 2f; return new Quaternion((u.x + r.y) / s, s / 4f, (f.y + u.z) / s, (f.x - r.z) / s); }
			s = M.Sqrt(1f + f.z - r.x - u.y) * 2f; return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4f, (r.y - u.x) / s);
		}
		static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		static Quaternion Norm(Quaternion q) { float m = M.Sqrt(Dot(q, q)); return m < 1e-12f ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m); }
		static Quaternion Mix(Quaternion a, Quaternion b, float sa, float sb) { return new Quaternion(a.x * sa + b.x * sb, a.y * sa + b.y * sb, a.z * sa + b.z * sb, a.w * sa + b.w * sb); }
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			return Norm(Mix(a, b, 1f - t, Dot(a, b) < 0f ? -t : t));
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t); float d = Dot(a, b), sg = 1f;
			if (d < 0f) { d = -d; sg = -1f; }
			if (d > 0.9995f) return Lerp(a, b, t);
			float th = M.Acos(d), s = M.Sin(th);
			return Norm(Mix(a, b, M.Sin((1f - t) * th) / s, sg * M.Sin(t * th) / s));
		}
		public override string ToString() { return string.Format(CI.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	[System.Serializable]
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color yellow { get { return new Color(1f, 0.9215686f, 0.01568628f, 1f); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		public override string ToString() { return string.Format(CI.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	[System.Serializable]
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	[System.Serializable]
	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
	}

	[System.Serializable]
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
		public static Matrix4x4 TRS(Vector3 p, Quaternion q, Vector3 s)
		{
			Vector3 cx = q * new Vector3(s.x, 0, 0), cy = q * new Vector3(0, s.y, 0), cz = q * new Vector3(0, 0, s.z);
			return new Matrix4x4 { m00 = cx.x, m10 = cx.y, m20 = cx.z, m01 = cy.x, m11 = cy.y, m21 = cy.z,
				m02 = cz.x, m12 = cz.y, m22 = cz.z, m03 = p.x, m13 = p.y, m23 = p.z, m33 = 1 };
		}
		public Vector3 MultiplyVector(Vector3 v) { return new Vector3(m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z); }
		public Vector3 MultiplyPoint3x4(Vector3 p) { return MultiplyVector(p) + new Vector3(m03, m13, m23); }
		public Vector3 MultiplyPoint(Vector3 p) { return MultiplyPoint3x4(p) / (m30 * p.x + m31 * p.y + m32 * p.z + m33); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static float Range(float min, float max) { return min + (max - min) * (rng.Next(16777217) / 16777216f); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	[System.Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
	}

	[System.Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve() : this(new Keyframe[0]) { }
		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = (Keyframe[])keys.Clone();
			System.Array.Sort(this.keys, (p, q) => p.time.CompareTo(q.time));
		}
		public int length { get { return keys == null ? 0 : keys.Length; } }
		public float Evaluate(float t)
		{
			int n = length;
			if (n == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			if (t >= keys[n - 1].time) return keys[n - 1].value;
			int i = 1;
			while (keys[i].time < t) i++;
			Keyframe a = keys[i - 1], b = keys[i];
			float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return a.value * (2 * s3 - 3 * s2 + 1) + a.outTangent * dt * (s3 - 2 * s2 + s) + b.value * (3 * s2 - 2 * s3) + b.inTangent * dt * (s3 - s2);
		}
	}

	[System.Serializable]
	public struct LayerMask
	{
		int bits;
		public int value { get { return bits; } set { bits = value; } }
		public static implicit operator int(LayerMask m) { return m.bits; }
		public static implicit operator LayerMask(int v) { return new LayerMask { bits = v }; }
	}
}
