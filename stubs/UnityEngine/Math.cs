// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the start call.
using System;

namespace UnityEngine
{
	/// <summary>2D vector (touch positions, reference resolution).</summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float iX, float iY)
		{
			x = iX;
			y = iY;
		}

		public static implicit operator Vector3(Vector2 iV) { return new Vector3(iV.x, iV.y, 0.0f); }
		public static implicit operator Vector2(Vector3 iV) { return new Vector2(iV.x, iV.y); }
	}

	/// <summary>3D vector with Unity's conventions (left-handed, y up, z forward).</summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float iX, float iY, float iZ)
		{
			x = iX;
			y = iY;
			z = iZ;
		}

		public static Vector3 zero { get { return new Vector3(0.0f, 0.0f, 0.0f); } }
		public static Vector3 one { get { return new Vector3(1.0f, 1.0f, 1.0f); } }
		public static Vector3 forward { get { return new Vector3(0.0f, 0.0f, 1.0f); } }
		public static Vector3 back { get { return new Vector3(0.0f, 0.0f, -1.0f); } }
		public static Vector3 up { get { return new Vector3(0.0f, 1.0f, 0.0f); } }
		public static Vector3 right { get { return new Vector3(1.0f, 0.0f, 0.0f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		/// <summary>This vector with a length of 1, or zero when it is too short to normalize.</summary>
		public Vector3 normalized
		{
			get
			{
				float length = magnitude;
				return (length > 1e-5f) ? this / length : zero;
			}
		}

		public void Normalize()
		{
			this = normalized;
		}

		public static float Dot(Vector3 iA, Vector3 iB)
		{
			return iA.x * iB.x + iA.y * iB.y + iA.z * iB.z;
		}

		public static Vector3 Cross(Vector3 iA, Vector3 iB)
		{
			return new Vector3(
				iA.y * iB.z - iA.z * iB.y,
				iA.z * iB.x - iA.x * iB.z,
				iA.x * iB.y - iA.y * iB.x);
		}

		/// <summary>Component-wise product.</summary>
		public static Vector3 Scale(Vector3 iA, Vector3 iB)
		{
			return new Vector3(iA.x * iB.x, iA.y * iB.y, iA.z * iB.z);
		}

		/// <summary>Linear interpolation, t clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 iFrom, Vector3 iTo, float iT)
		{
			iT = Mathf.Clamp01(iT);
			return new Vector3(
				iFrom.x + (iTo.x - iFrom.x) * iT,
				iFrom.y + (iTo.y - iFrom.y) * iT,
				iFrom.z + (iTo.z - iFrom.z) * iT);
		}

		/// <summary>Spherical interpolation: the direction turns, the length is interpolated linearly; t clamped to 0..1.</summary>
		public static Vector3 Slerp(Vector3 iFrom, Vector3 iTo, float iT)
		{
			iT = Mathf.Clamp01(iT);
			float fromLength = iFrom.magnitude;
			float toLength = iTo.magnitude;
			if (fromLength < 1e-5f || toLength < 1e-5f) {
				return Lerp(iFrom, iTo, iT);
			}
			Vector3 a = iFrom / fromLength;
			Vector3 b = iTo / toLength;
			double cos = Math.Max(-1.0, Math.Min(1.0, (double)Dot(a, b)));
			double angle = Math.Acos(cos);
			float length = fromLength + (toLength - fromLength) * iT;
			if (angle < 1e-4) {
				return Lerp(a, b, iT).normalized * length;
			}
			// Turn a toward b inside their plane (any perpendicular plane when they are opposite).
			Vector3 ortho = b - a * (float)cos;
			if (ortho.sqrMagnitude < 1e-10f) {
				ortho = Cross(a, Math.Abs(a.x) < 0.9f ? right : up);
			}
			ortho.Normalize();
			double turn = angle * iT;
			Vector3 direction = a * (float)Math.Cos(turn) + ortho * (float)Math.Sin(turn);
			return direction * length;
		}

		public static Vector3 operator +(Vector3 iA, Vector3 iB) { return new Vector3(iA.x + iB.x, iA.y + iB.y, iA.z + iB.z); }
		public static Vector3 operator -(Vector3 iA, Vector3 iB) { return new Vector3(iA.x - iB.x, iA.y - iB.y, iA.z - iB.z); }
		public static Vector3 operator *(Vector3 iA, float iD) { return new Vector3(iA.x * iD, iA.y * iD, iA.z * iD); }
		public static Vector3 operator /(Vector3 iA, float iD) { return new Vector3(iA.x / iD, iA.y / iD, iA.z / iD); }

		/// <summary>Approximate equality, as in Unity (difference shorter than 1e-5).</summary>
		public static bool operator ==(Vector3 iA, Vector3 iB) { return (iA - iB).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 iA, Vector3 iB) { return !(iA == iB); }

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	/// <summary>Rotation quaternion. Euler angles are in degrees, applied z, then x, then y (Unity's order).</summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float iX, float iY, float iZ, float iW)
		{
			x = iX;
			y = iY;
			z = iZ;
			w = iW;
		}

		public static Quaternion identity { get { return new Quaternion(0.0f, 0.0f, 0.0f, 1.0f); } }

		public static Quaternion Euler(float iX, float iY, float iZ)
		{
			const double toHalfRadians = Math.PI / 360.0;
			double hx = iX * toHalfRadians, hy = iY * toHalfRadians, hz = iZ * toHalfRadians;
			double sx = Math.Sin(hx), cx = Math.Cos(hx);
			double sy = Math.Sin(hy), cy = Math.Cos(hy);
			double sz = Math.Sin(hz), cz = Math.Cos(hz);
			// qy * qx * qz
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 iEuler)
		{
			return Euler(iEuler.x, iEuler.y, iEuler.z);
		}

		/// <summary>Euler angles in degrees, each in 0..360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double qx = x, qy = y, qz = z, qw = w;
				double norm = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
				if (norm < 1e-12) {
					return Vector3.zero;
				}
				qx /= norm; qy /= norm; qz /= norm; qw /= norm;
				// Rotation matrix elements used by the Y * X * Z decomposition.
				double m00 = 1.0 - 2.0 * (qy * qy + qz * qz);
				double m02 = 2.0 * (qx * qz + qw * qy);
				double m10 = 2.0 * (qx * qy + qw * qz);
				double m11 = 1.0 - 2.0 * (qx * qx + qz * qz);
				double m12 = 2.0 * (qy * qz - qw * qx);
				double m20 = 2.0 * (qx * qz - qw * qy);
				double m22 = 1.0 - 2.0 * (qx * qx + qy * qy);
				double sinX = Math.Max(-1.0, Math.Min(1.0, -m12));
				double ex, ey, ez;
				ex = Math.Asin(sinX);
				if (Math.Abs(sinX) < 0.9999999) {
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				} else {
					ey = Math.Atan2(-m20, m00);
					ez = 0.0;
				}
				return new Vector3(ToDegrees360(ex), ToDegrees360(ey), ToDegrees360(ez));
			}
		}

		private static float ToDegrees360(double iRadians)
		{
			double degrees = iRadians * (180.0 / Math.PI);
			degrees %= 360.0;
			if (degrees <= 0.0) {
				degrees += 360.0;	// also turns -0 into 0 (via 360)
			}
			float result = (float)degrees;
			return (result >= 360.0f) ? 0.0f : result;
		}

		public static Quaternion Inverse(Quaternion iQ)
		{
			return new Quaternion(-iQ.x, -iQ.y, -iQ.z, iQ.w);
		}

		/// <summary>Rotation whose z axis looks along forward and whose y axis is as close to up as possible (identity for a zero forward).</summary>
		public static Quaternion LookRotation(Vector3 iForward, Vector3 iUp)
		{
			Vector3 f = iForward.normalized;
			if (f == Vector3.zero) {
				return identity;
			}
			Vector3 r = Vector3.Cross(iUp, f);
			if (r.sqrMagnitude < 1e-10f) {
				// up parallel to forward: any side will do
				r = Vector3.Cross(Math.Abs(f.y) < 0.9f ? Vector3.up : Vector3.forward, f);
			}
			r.Normalize();
			Vector3 u = Vector3.Cross(f, r);
			return FromAxes(r, u, f);
		}

		/// <summary>Quaternion from the columns (right, up, forward) of an orthonormal rotation matrix.</summary>
		private static Quaternion FromAxes(Vector3 iR, Vector3 iU, Vector3 iF)
		{
			double m00 = iR.x, m01 = iU.x, m02 = iF.x;
			double m10 = iR.y, m11 = iU.y, m12 = iF.y;
			double m20 = iR.z, m21 = iU.z, m22 = iF.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0.0) {
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			} else if (m00 > m11 && m00 > m22) {
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			} else if (m11 > m22) {
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			} else {
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			return new Quaternion((float)qx, (float)qy, (float)qz, (float)qw);
		}

		/// <summary>Combined rotation: rotate by rhs first, then by lhs.</summary>
		public static Quaternion operator *(Quaternion iL, Quaternion iR)
		{
			return new Quaternion(
				iL.w * iR.x + iL.x * iR.w + iL.y * iR.z - iL.z * iR.y,
				iL.w * iR.y + iL.y * iR.w + iL.z * iR.x - iL.x * iR.z,
				iL.w * iR.z + iL.z * iR.w + iL.x * iR.y - iL.y * iR.x,
				iL.w * iR.w - iL.x * iR.x - iL.y * iR.y - iL.z * iR.z);
		}

		/// <summary>The point rotated by the quaternion.</summary>
		public static Vector3 operator *(Quaternion iQ, Vector3 iV)
		{
			float xx = iQ.x * iQ.x, yy = iQ.y * iQ.y, zz = iQ.z * iQ.z;
			float xy = iQ.x * iQ.y, xz = iQ.x * iQ.z, yz = iQ.y * iQ.z;
			float wx = iQ.w * iQ.x, wy = iQ.w * iQ.y, wz = iQ.w * iQ.z;
			return new Vector3(
				(1.0f - 2.0f * (yy + zz)) * iV.x + 2.0f * (xy - wz) * iV.y + 2.0f * (xz + wy) * iV.z,
				2.0f * (xy + wz) * iV.x + (1.0f - 2.0f * (xx + zz)) * iV.y + 2.0f * (yz - wx) * iV.z,
				2.0f * (xz - wy) * iV.x + 2.0f * (yz + wx) * iV.y + (1.0f - 2.0f * (xx + yy)) * iV.z);
		}
	}

	/// <summary>RGBA colour, components 0..1.</summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float iR, float iG, float iB, float iA)
		{
			r = iR;
			g = iG;
			b = iB;
			a = iA;
		}

		public Color(float iR, float iG, float iB) : this(iR, iG, iB, 1.0f)
		{
		}

		public static Color white { get { return new Color(1.0f, 1.0f, 1.0f, 1.0f); } }
		public static Color red { get { return new Color(1.0f, 0.0f, 0.0f, 1.0f); } }
		public static Color clear { get { return new Color(0.0f, 0.0f, 0.0f, 0.0f); } }
	}

	/// <summary>2D rectangle: position (x, y) and size.</summary>
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float iLeft, float iTop, float iWidth, float iHeight)
		{
			x = iLeft;
			y = iTop;
			width = iWidth;
			height = iHeight;
		}
	}

	/// <summary>Float maths helpers.</summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;

		public static float Min(float iA, float iB) { return (iA < iB) ? iA : iB; }
		public static float Max(float iA, float iB) { return (iA > iB) ? iA : iB; }
		public static int Max(int iA, int iB) { return (iA > iB) ? iA : iB; }

		public static float Clamp(float iValue, float iMin, float iMax)
		{
			if (iValue < iMin) return iMin;
			if (iValue > iMax) return iMax;
			return iValue;
		}

		public static int Clamp(int iValue, int iMin, int iMax)
		{
			if (iValue < iMin) return iMin;
			if (iValue > iMax) return iMax;
			return iValue;
		}

		public static float Clamp01(float iValue) { return Clamp(iValue, 0.0f, 1.0f); }

		public static float Sin(float iRadians) { return (float)Math.Sin(iRadians); }
		public static float Cos(float iRadians) { return (float)Math.Cos(iRadians); }
		public static int FloorToInt(float iValue) { return (int)Math.Floor(iValue); }
	}

	/// <summary>Random numbers (System.Random underneath; set seed for a repeatable run).</summary>
	public static class Random
	{
		private static int sSeed = Environment.TickCount;
		private static System.Random sRandom = new System.Random(sSeed);

		public static int seed
		{
			get { return sSeed; }
			set
			{
				sSeed = value;
				sRandom = new System.Random(value);
			}
		}

		/// <summary>Integer in [min, max); min when max &lt;= min.</summary>
		public static int Range(int iMin, int iMax)
		{
			return (iMax > iMin) ? sRandom.Next(iMin, iMax) : iMin;
		}

		/// <summary>Float in [min, max] (both ends included).</summary>
		public static float Range(float iMin, float iMax)
		{
			return iMin + (iMax - iMin) * value;
		}

		/// <summary>Float in [0, 1] (both ends included).</summary>
		public static float value
		{
			get { return (float)(sRandom.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)); }
		}
	}

	/// <summary>Half line: origin and a normalized direction.</summary>
	public struct Ray
	{
		private Vector3 mOrigin;
		private Vector3 mDirection;

		public Ray(Vector3 iOrigin, Vector3 iDirection)
		{
			mOrigin = iOrigin;
			mDirection = iDirection.normalized;
		}

		public Vector3 origin
		{
			get { return mOrigin; }
			set { mOrigin = value; }
		}

		public Vector3 direction
		{
			get { return mDirection; }
			set { mDirection = value.normalized; }
		}

		public Vector3 GetPoint(float iDistance)
		{
			return mOrigin + mDirection * iDistance;
		}
	}

	/// <summary>What Physics.Raycast hit.</summary>
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return (collider != null) ? collider.transform : null; } }
	}

	/// <summary>Bit mask of layers; converts to and from int.</summary>
	public struct LayerMask
	{
		private int mMask;

		public static implicit operator int(LayerMask iMask) { return iMask.mMask; }
		public static implicit operator LayerMask(int iMask) { return new LayerMask { mMask = iMask }; }

		/// <summary>The layer index of the game's layer names (Game.Layer), -1 for an unknown name.</summary>
		public static int NameToLayer(string iName)
		{
			switch (iName) {
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "Ground": return 8;
				case "Wall": return 9;
				case "Player": return 10;
				case "Enemy": return 11;
				case "Bullet": return 12;
				case "Attack": return 13;
				case "RayReceiver": return 14;
				case "UI": return 15;
				default: return -1;
			}
		}
	}
}
