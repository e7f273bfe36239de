// Stand-in for UnityEngine's maths types: Vector2/3/4, Quaternion, Color, Bounds, Ray, Plane, Mathf, Random.
// Real maths, Unity conventions: left-handed, Y up, +Z forward; angles in degrees; Euler(x, y, z) turns
// about Z, then X, then Y; vector == is approximate; ToString prints one decimal, like "(1.0, 2.0, 3.0)".
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
		public Vector2 normalized
		{
			get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
		}

		public void Set(float newX, float newY) { x = newX; y = newY; }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

		public override bool Equals(object other) { return other is Vector2 v && x.Equals(v.x) && y.Equals(v.y); }
		public override int GetHashCode() { return System.HashCode.Combine(x, y); }
		public override string ToString() { return "(" + Fmt.F1(x) + ", " + Fmt.F1(y) + ")"; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { return Normalize(this); } }

		public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }
		public void Normalize() { this = Normalize(this); }

		/// <summary>The vector scaled to length 1, or zero when it is too short to have a direction.</summary>
		public static Vector3 Normalize(Vector3 v)
		{
			float m = v.magnitude;
			return m > 1e-5f ? v / m : zero;
		}

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		/// <summary>Straight-line blend, t clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// <summary>Steps from current toward target by at most maxDistanceDelta, never past it.</summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float dist = d.magnitude;
			if (dist <= maxDistanceDelta || dist == 0f) return target;
			return current + d / dist * maxDistanceDelta;
		}

		/// <summary>Unsigned angle between two directions, in degrees.</summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			float denom = Mathf.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (denom < 1e-15f) return 0f;
			return Mathf.Acos(Mathf.Clamp(Dot(from, to) / denom, -1f, 1f)) * Mathf.Rad2Deg;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		/// <summary>Approximate: equal when closer than 1e-5.</summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z); }
		public override int GetHashCode() { return System.HashCode.Combine(x, y, z); }
		public override string ToString() { return "(" + Fmt.F1(x) + ", " + Fmt.F1(y) + ", " + Fmt.F1(z) + ")"; }
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z + w * w; } }

		public static Vector4 operator +(Vector4 a, Vector4 b) { return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w); }
		public static Vector4 operator -(Vector4 a, Vector4 b) { return new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w); }
		public static Vector4 operator *(Vector4 a, float d) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
		public static bool operator ==(Vector4 a, Vector4 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector4 a, Vector4 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector4 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z) && w.Equals(v.w); }
		public override int GetHashCode() { return System.HashCode.Combine(x, y, z, w); }
		public override string ToString() { return "(" + Fmt.F1(x) + ", " + Fmt.F1(y) + ", " + Fmt.F1(z) + ", " + Fmt.F1(w) + ")"; }
	}

	/// <summary>A rotation as a unit quaternion (x, y, z: axis times sin(angle/2); w: cos(angle/2)).</summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>Turns angle degrees about axis (clockwise looking along the axis, Unity's left-handed sense).</summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0f) return identity;
			float half = angle * Mathf.Deg2Rad * 0.5f;
			float s = Mathf.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, Mathf.Cos(half));
		}

		/// <summary>Turns z degrees about Z, then x about X, then y about Y (each about the fixed world axes).</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		/// <summary>The Euler angles (degrees, each 0..360) that Euler turns back into this rotation.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = Normalized(this);
				// Rotation matrix entries needed (row, column): R = Ry * Rx * Rz.
				float m00 = 1f - 2f * (q.y * q.y + q.z * q.z);
				float m02 = 2f * (q.x * q.z + q.w * q.y);
				float m10 = 2f * (q.x * q.y + q.w * q.z);
				float m11 = 1f - 2f * (q.x * q.x + q.z * q.z);
				float m12 = 2f * (q.y * q.z - q.w * q.x);
				float m20 = 2f * (q.x * q.z - q.w * q.y);
				float m22 = 1f - 2f * (q.x * q.x + q.y * q.y);
				// m12 = -sin(x); m02 = sin(y)cos(x), m22 = cos(y)cos(x); m10 = cos(x)sin(z), m11 = cos(x)cos(z).
				float sx = Mathf.Clamp(-m12, -1f, 1f);
				float ex = Mathf.Asin(sx);
				float ey, ez;
				if (Mathf.Abs(sx) < 0.99999f)
				{
					ey = Mathf.Atan2(m02, m22);
					ez = Mathf.Atan2(m10, m11);
				}
				else
				{
					// Looking straight up or down: only y + z (or y - z) is defined; put it all in y.
					ez = 0f;
					ey = Mathf.Atan2(-m20, m00);
				}
				return new Vector3(Wrap360(ex * Mathf.Rad2Deg), Wrap360(ey * Mathf.Rad2Deg), Wrap360(ez * Mathf.Rad2Deg));
			}
			set { this = Euler(value); }
		}

		static float Wrap360(float deg)
		{
			deg %= 360f;
			if (deg < 0f) deg += 360f;
			if (deg >= 360f) deg -= 360f;
			return deg + 0f; // turns -0 into 0
		}

		/// <summary>The rotation whose forward (+Z) is along forward and whose up is as near upwards as it can be.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude == 0f) return identity;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-12f)
			{
				// forward is along upwards: take the world right (or forward) made square to it.
				Vector3 basis = Mathf.Abs(f.x) < 0.9f ? Vector3.right : Vector3.forward;
				r = basis - f * Vector3.Dot(basis, f);
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

		/// <summary>The rotation taking the world axes X, Y, Z onto the orthonormal r, u, f (matrix columns).</summary>
		static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
		{
			float m00 = r.x, m01 = u.x, m02 = f.x;
			float m10 = r.y, m11 = u.y, m12 = f.y;
			float m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				float s = Mathf.Sqrt(trace + 1f) * 2f; // 4w
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = Mathf.Sqrt(1f + m00 - m11 - m22) * 2f; // 4x
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = Mathf.Sqrt(1f + m11 - m00 - m22) * 2f; // 4y
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = Mathf.Sqrt(1f + m22 - m00 - m11) * 2f; // 4z
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalized(q);
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = Dot(q, q);
			if (n < 1e-30f) return identity;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		/// <summary>Angle in degrees between two rotations.</summary>
		public static float Angle(Quaternion a, Quaternion b)
		{
			float d = Mathf.Min(Mathf.Abs(Dot(a, b)), 1f);
			return d > 0.999999f ? 0f : 2f * Mathf.Acos(d) * Mathf.Rad2Deg;
		}

		/// <summary>Blend along the shortest arc at constant angular speed, t clamped to 0..1.</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float cos = Dot(a, b);
			if (cos < 0f) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); cos = -cos; }
			if (cos > 0.9995f) return LerpRaw(a, b, t);
			float theta = Mathf.Acos(Mathf.Min(cos, 1f));
			float sin = Mathf.Sin(theta);
			float wa = Mathf.Sin((1f - t) * theta) / sin;
			float wb = Mathf.Sin(t * theta) / sin;
			return Normalized(new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb));
		}

		/// <summary>Straight blend of the components along the shortest arc, normalised, t clamped to 0..1.</summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return LerpRaw(a, b, t);
		}

		static Quaternion LerpRaw(Quaternion a, Quaternion b, float t)
		{
			return Normalized(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
		}

		static Quaternion Normalized(Quaternion q)
		{
			float m = Mathf.Sqrt(Dot(q, q));
			if (m < 1e-15f) return identity;
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		/// <summary>The rotation b followed by the rotation a.</summary>
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		/// <summary>The point v turned by the rotation q.</summary>
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v + 2w(q x v) + 2 q x (q x v), with q the vector part.
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		/// <summary>Approximate: equal when they are the same rotation to within about 0.1 degree.</summary>
		public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

		public override bool Equals(object other) { return other is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w); }
		public override int GetHashCode() { return System.HashCode.Combine(x, y, z, w); }
		public override string ToString() { return "(" + Fmt.F1(x) + ", " + Fmt.F1(y) + ", " + Fmt.F1(z) + ", " + Fmt.F1(w) + ")"; }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 235f / 255f, 4f / 255f, 1f); } }
		public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

		/// <summary>Blend of every channel, t clamped to 0..1.</summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public static Color operator +(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
		public static Color operator -(Color a, Color b) { return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a); }
		public static Color operator *(Color a, Color b) { return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a); }
		public static Color operator *(Color a, float d) { return new Color(a.r * d, a.g * d, a.b * d, a.a * d); }
		public static Color operator *(float d, Color a) { return new Color(a.r * d, a.g * d, a.b * d, a.a * d); }
		public static Color operator /(Color a, float d) { return new Color(a.r / d, a.g / d, a.b / d, a.a / d); }
		public static bool operator ==(Color a, Color b) { return (Vector4)a == (Vector4)b; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }

		public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }

		public override bool Equals(object other) { return other is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a); }
		public override int GetHashCode() { return System.HashCode.Combine(r, g, b, a); }
		public override string ToString() { return "RGBA(" + Fmt.F3(r) + ", " + Fmt.F3(g) + ", " + Fmt.F3(b) + ", " + Fmt.F3(a) + ")"; }
	}

	/// <summary>An axis-aligned box: a centre and half-sizes.</summary>
	public struct Bounds
	{
		Vector3 center_;
		Vector3 extents_;

		public Bounds(Vector3 center, Vector3 size) { center_ = center; extents_ = size * 0.5f; }

		public Vector3 center { get { return center_; } set { center_ = value; } }
		public Vector3 extents { get { return extents_; } set { extents_ = value; } }
		public Vector3 size { get { return extents_ * 2f; } set { extents_ = value * 0.5f; } }
		public Vector3 min { get { return center_ - extents_; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return center_ + extents_; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			extents_ = (max - min) * 0.5f;
			center_ = min + extents_;
		}

		/// <summary>Grows the box just enough to hold point.</summary>
		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			SetMinMax(new Vector3(Mathf.Min(lo.x, point.x), Mathf.Min(lo.y, point.y), Mathf.Min(lo.z, point.z)),
				new Vector3(Mathf.Max(hi.x, point.x), Mathf.Max(hi.y, point.y), Mathf.Max(hi.z, point.z)));
		}

		public void Encapsulate(Bounds other) { Encapsulate(other.min); Encapsulate(other.max); }

		public bool Contains(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}

		public static bool operator ==(Bounds a, Bounds b) { return a.center_ == b.center_ && a.extents_ == b.extents_; }
		public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }
		public override bool Equals(object other) { return other is Bounds o && center_.Equals(o.center_) && extents_.Equals(o.extents_); }
		public override int GetHashCode() { return System.HashCode.Combine(center_, extents_); }
		public override string ToString() { return "Center: " + center_ + ", Extents: " + extents_; }
	}

	/// <summary>A half-line from origin along a unit direction.</summary>
	public struct Ray
	{
		Vector3 origin_;
		Vector3 direction_;

		public Ray(Vector3 origin, Vector3 direction) { origin_ = origin; direction_ = direction.normalized; }

		public Vector3 origin { get { return origin_; } set { origin_ = value; } }
		public Vector3 direction { get { return direction_; } set { direction_ = value.normalized; } }

		public Vector3 GetPoint(float distance) { return origin_ + direction_ * distance; }

		public override string ToString() { return "Origin: " + origin_ + ", Dir: " + direction_; }
	}

	/// <summary>The plane of points p with Dot(normal, p) + distance == 0.</summary>
	public struct Plane
	{
		Vector3 normal_;
		float distance_;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal_ = inNormal.normalized;
			distance_ = -Vector3.Dot(normal_, inPoint);
		}

		public Plane(Vector3 inNormal, float d)
		{
			normal_ = inNormal.normalized;
			distance_ = d;
		}

		public Vector3 normal { get { return normal_; } set { normal_ = value; } }
		public float distance { get { return distance_; } set { distance_ = value; } }

		/// <summary>
		/// Where the ray meets the plane: true with enter = distance along the ray when it meets it ahead;
		/// false when the ray is parallel (enter = 0) or the plane is behind it (enter negative).
		/// </summary>
		public bool Raycast(Ray ray, out float enter)
		{
			float along = Vector3.Dot(ray.direction, normal_);
			float toPlane = -Vector3.Dot(ray.origin, normal_) - distance_;
			if (Mathf.Approximately(along, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = toPlane / along;
			return enter > 0f;
		}

		public override string ToString() { return "(normal:" + normal_ + ", distance:" + Fmt.F1(distance_) + ")"; }
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Abs(float f) { return System.Math.Abs(f); }
		public static int Abs(int i) { return System.Math.Abs(i); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Sqrt(float f) { return System.MathF.Sqrt(f); }
		public static float Sin(float f) { return System.MathF.Sin(f); }
		public static float Cos(float f) { return System.MathF.Cos(f); }
		public static float Asin(float f) { return System.MathF.Asin(f); }
		public static float Acos(float f) { return System.MathF.Acos(f); }
		public static float Atan2(float y, float x) { return System.MathF.Atan2(y, x); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Floor(float f) { return System.MathF.Floor(f); }
		/// <summary>Rounds to the nearest whole number; a half goes to the even neighbour.</summary>
		public static float Round(float f) { return System.MathF.Round(f); }

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }

		/// <summary>a + (b - a) * t with t clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		/// <summary>True when a and b differ by no more than float rounding at their size.</summary>
		public static bool Approximately(float a, float b)
		{
			return Abs(b - a) < Max(1e-6f * Max(Abs(a), Abs(b)), float.Epsilon * 8f);
		}

		/// <summary>t wrapped into 0..length (like a modulo that is never negative).</summary>
		public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0f, length); }

		/// <summary>t bounced back and forth between 0 and length.</summary>
		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - Abs(t - length);
		}

		/// <summary>Steps from current toward target by at most maxDelta, never past it.</summary>
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Abs(target - current) <= maxDelta) return target;
			return current + Sign(target - current) * maxDelta;
		}

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
		}

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
		}

		/// <summary>
		/// Moves current toward target like a critically damped spring that takes about smoothTime to
		/// arrive, keeping the speed in currentVelocity; never overshoots the target.
		/// </summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			if (deltaTime <= 0f) return current;
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			// e^(-omega*dt), by its Taylor-series approximation of 1/e^x.
			float k = omega * deltaTime;
			float decay = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
			float goal = target;
			float maxChange = maxSpeed * smoothTime;
			float offset = Clamp(current - target, -maxChange, maxChange);
			target = current - offset;
			float temp = (currentVelocity + omega * offset) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			float result = target + (offset + temp) * decay;
			if ((goal - current > 0f) == (result > goal))
			{
				result = goal;
				currentVelocity = 0f;
			}
			return result;
		}
	}

	/// <summary>Random numbers from one shared System.Random.</summary>
	public static class Random
	{
		static readonly System.Random rng_ = new System.Random();
		static readonly object lock_ = new object();

		/// <summary>A whole number from min up to but not including max (min when they are equal).</summary>
		public static int Range(int min, int max)
		{
			lock (lock_)
			{
				if (max > min) return rng_.Next(min, max);
				if (max == min) return min;
				return rng_.Next(max + 1, min + 1);
			}
		}

		/// <summary>A number from min to max, both included.</summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }

		/// <summary>A number from 0 to 1, both included.</summary>
		public static float value
		{
			get { lock (lock_) { return (float)(rng_.Next() / (double)(int.MaxValue - 1)); } }
		}
	}

	static class Fmt
	{
		public static string F1(float f) { return f.ToString("F1", CultureInfo.InvariantCulture); }
		public static string F3(float f) { return f.ToString("F3", CultureInfo.InvariantCulture); }
	}
}
