// Stand-in for Unity's UnityEngine math types (Vector2/3/4, Quaternion, Matrix4x4, Mathf, ...): exact Unity math.
using System;

namespace UnityEngine
{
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

        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    case 3: return w;
                    default: throw new IndexOutOfRangeException("Invalid Quaternion index!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    case 3: w = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Quaternion index!");
                }
            }
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            return MathInternal.EulerRadToQuaternion(new Vector3(x, y, z) * Mathf.Deg2Rad);
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return MathInternal.EulerRadToQuaternion(euler * Mathf.Deg2Rad);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float mag = Vector3.Magnitude(axis);
            if (mag > 0.000001f)
            {
                float halfAngle = angle * Mathf.Deg2Rad * 0.5f;
                float s = MathF.Sin(halfAngle) / mag;
                return new Quaternion(s * axis.x, s * axis.y, s * axis.z, MathF.Cos(halfAngle));
            }
            return identity;
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            return LookRotation(forward, Vector3.up);
        }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            MathInternal.Matrix3 m;
            if (MathInternal.LookRotationToMatrix(forward, upwards, out m))
            {
                return MathInternal.MatrixToQuaternion(m);
            }
            float mag = Vector3.Magnitude(forward);
            if (mag > Vector3.kEpsilon)
            {
                return MathInternal.MatrixToQuaternion(MathInternal.FromToRotation(new Vector3(0f, 0f, 1f), forward / mag));
            }
            return identity;
        }

        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            float fromMag = Vector3.Magnitude(fromDirection);
            float toMag = Vector3.Magnitude(toDirection);
            if (fromMag < Vector3.kEpsilon || toMag < Vector3.kEpsilon)
            {
                return identity;
            }
            return MathInternal.MatrixToQuaternion(MathInternal.FromToRotation(fromDirection / fromMag, toDirection / toMag));
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
        }

        public static float Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        public static float Angle(Quaternion a, Quaternion b)
        {
            float dot = Dot(a, b);
            // Unity returns exactly 0 when the dot product passes its near-equality test, which
            // means greater than 0.999999; this stub always takes the arc cosine, so nearly equal
            // rotations give a small nonzero angle.
            return Mathf.Acos(Mathf.Min(Mathf.Abs(dot), 1f)) * 2f * Mathf.Rad2Deg;
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            return LerpUnclamped(a, b, Mathf.Clamp01(t));
        }

        public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            Quaternion q;
            if (Dot(a, b) < 0f)
            {
                q = new Quaternion(a.x + t * (-b.x - a.x), a.y + t * (-b.y - a.y), a.z + t * (-b.z - a.z), a.w + t * (-b.w - a.w));
            }
            else
            {
                q = new Quaternion(a.x + t * (b.x - a.x), a.y + t * (b.y - a.y), a.z + t * (b.z - a.z), a.w + t * (b.w - a.w));
            }
            float mag = MathF.Sqrt(Dot(q, q));
            return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return SlerpUnclamped(a, b, Mathf.Clamp01(t));
        }

        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            float dot = Dot(a, b);
            Quaternion tmp;
            if (dot < 0f)
            {
                dot = -dot;
                tmp = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            }
            else
            {
                tmp = b;
            }
            if (dot < 0.95f)
            {
                float angle = MathF.Acos(dot);
                float sinadiv = 1f / MathF.Sin(angle);
                float sinat = MathF.Sin(angle * t);
                float sinaomt = MathF.Sin(angle * (1f - t));
                return new Quaternion(
                    (a.x * sinaomt + tmp.x * sinat) * sinadiv,
                    (a.y * sinaomt + tmp.y * sinat) * sinadiv,
                    (a.z * sinaomt + tmp.z * sinat) * sinadiv,
                    (a.w * sinaomt + tmp.w * sinat) * sinadiv);
            }
            return LerpUnclamped(a, tmp, t);
        }

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            float x2 = rotation.x * 2f;
            float y2 = rotation.y * 2f;
            float z2 = rotation.z * 2f;
            float xx = rotation.x * x2;
            float yy = rotation.y * y2;
            float zz = rotation.z * z2;
            float xy = rotation.x * y2;
            float xz = rotation.x * z2;
            float yz = rotation.y * z2;
            float wx = rotation.w * x2;
            float wy = rotation.w * y2;
            float wz = rotation.w * z2;
            Vector3 result;
            result.x = (1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z;
            result.y = (xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z;
            result.z = (xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z;
            return result;
        }

        public static bool operator ==(Quaternion lhs, Quaternion rhs)
        {
            return Dot(lhs, rhs) > 0.999999f;
        }

        public static bool operator !=(Quaternion lhs, Quaternion rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            if (!(other is Quaternion))
            {
                return false;
            }
            Quaternion q = (Quaternion)other;
            return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
        }

        public override string ToString()
        {
            return ToString("F1");
        }

        public string ToString(string format)
        {
            return "(" + MathFormat.F(x, format) + ", " + MathFormat.F(y, format) + ", " + MathFormat.F(z, format) + ", " + MathFormat.F(w, format) + ")";
        }

        /// <summary>
        /// Unity's eulerAngles getter wraps the result of converting to Euler angles through this
        /// step; this stub has no eulerAngles property, so nothing here calls it.
        /// </summary>
        private static Vector3 MakePositive(Vector3 euler)
        {
            const float negativeFlip = -0.0001f * Mathf.Rad2Deg;
            const float positiveFlip = 360f + negativeFlip;
            for (int i = 0; i < 3; i++)
            {
                if (euler[i] < negativeFlip)
                {
                    euler[i] += 360f;
                }
                else if (euler[i] > positiveFlip)
                {
                    euler[i] -= 360f;
                }
            }
            return euler;
        }
    }

    // Ports of the engine's native 3x3 rotation helpers (row/column access m[row, col]).
    internal static class MathInternal
    {
        internal struct Matrix3
        {
            public float m00, m01, m02, m10, m11, m12, m20, m21, m22;

            public Vector3 MultiplyPoint(Vector3 v)
            {
                return new Vector3(
                    m00 * v.x + m01 * v.y + m02 * v.z,
                    m10 * v.x + m11 * v.y + m12 * v.z,
                    m20 * v.x + m21 * v.y + m22 * v.z);
            }
        }

        internal static Quaternion NormalizeSafe(Quaternion q)
        {
            float mag = MathF.Sqrt(Quaternion.Dot(q, q));
            if (mag < Vector3.kEpsilon)
            {
                return Quaternion.identity;
            }
            return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
        }

        internal static Matrix3 AxisAngle(Vector3 axis, float radians)
        {
            float s = MathF.Sin(radians);
            float c = MathF.Cos(radians);
            float xx = axis.x * axis.x;
            float yy = axis.y * axis.y;
            float zz = axis.z * axis.z;
            float xy = axis.x * axis.y;
            float yz = axis.y * axis.z;
            float zx = axis.z * axis.x;
            float xs = axis.x * s;
            float ys = axis.y * s;
            float zs = axis.z * s;
            float oneC = 1f - c;
            Matrix3 m;
            m.m00 = oneC * xx + c;
            m.m01 = oneC * xy - zs;
            m.m02 = oneC * zx + ys;
            m.m10 = oneC * xy + zs;
            m.m11 = oneC * yy + c;
            m.m12 = oneC * yz - xs;
            m.m20 = oneC * zx - ys;
            m.m21 = oneC * yz + xs;
            m.m22 = oneC * zz + c;
            return m;
        }

        internal static Vector3 RotateAxisAngle(Vector3 axis, float radians, Vector3 v)
        {
            return AxisAngle(axis, radians).MultiplyPoint(v);
        }

        internal static Vector3 OrthoNormalVectorFast(Vector3 n)
        {
            if (Math.Abs(n.z) > 0.70710678f)
            {
                float k = 1f / MathF.Sqrt(n.y * n.y + n.z * n.z);
                return new Vector3(0f, -n.z * k, n.y * k);
            }
            else
            {
                float k = 1f / MathF.Sqrt(n.x * n.x + n.y * n.y);
                return new Vector3(-n.y * k, n.x * k, 0f);
            }
        }

        internal static Matrix3 QuaternionToMatrix(Quaternion q)
        {
            float x = q.x * 2f;
            float y = q.y * 2f;
            float z = q.z * 2f;
            float xx = q.x * x;
            float yy = q.y * y;
            float zz = q.z * z;
            float xy = q.x * y;
            float xz = q.x * z;
            float yz = q.y * z;
            float wx = q.w * x;
            float wy = q.w * y;
            float wz = q.w * z;
            Matrix3 m;
            m.m00 = 1f - (yy + zz);
            m.m10 = xy + wz;
            m.m20 = xz - wy;
            m.m01 = xy - wz;
            m.m11 = 1f - (xx + zz);
            m.m21 = yz + wx;
            m.m02 = xz + wy;
            m.m12 = yz - wx;
            m.m22 = 1f - (xx + yy);
            return m;
        }

        internal static Quaternion MatrixToQuaternion(Matrix3 m)
        {
            float trace = m.m00 + m.m11 + m.m22;
            Quaternion q;
            if (trace > 0f)
            {
                float root = MathF.Sqrt(trace + 1f);
                q.w = 0.5f * root;
                root = 0.5f / root;
                q.x = (m.m21 - m.m12) * root;
                q.y = (m.m02 - m.m20) * root;
                q.z = (m.m10 - m.m01) * root;
            }
            else
            {
                float[,] a = new float[3, 3]
                {
                    { m.m00, m.m01, m.m02 },
                    { m.m10, m.m11, m.m12 },
                    { m.m20, m.m21, m.m22 }
                };
                int i = 0;
                if (a[1, 1] > a[0, 0])
                {
                    i = 1;
                }
                if (a[2, 2] > a[i, i])
                {
                    i = 2;
                }
                int j = (i + 1) % 3;
                int k = (j + 1) % 3;
                float root = MathF.Sqrt(a[i, i] - a[j, j] - a[k, k] + 1f);
                float[] v = new float[3];
                v[i] = 0.5f * root;
                root = 0.5f / root;
                q.w = (a[k, j] - a[j, k]) * root;
                v[j] = (a[j, i] + a[i, j]) * root;
                v[k] = (a[k, i] + a[i, k]) * root;
                q.x = v[0];
                q.y = v[1];
                q.z = v[2];
            }
            float mag = MathF.Sqrt(Quaternion.Dot(q, q));
            return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
        }

        internal static Quaternion EulerRadToQuaternion(Vector3 e)
        {
            float cX = MathF.Cos(e.x / 2f);
            float sX = MathF.Sin(e.x / 2f);
            float cY = MathF.Cos(e.y / 2f);
            float sY = MathF.Sin(e.y / 2f);
            float cZ = MathF.Cos(e.z / 2f);
            float sZ = MathF.Sin(e.z / 2f);
            Quaternion qX = new Quaternion(sX, 0f, 0f, cX);
            Quaternion qY = new Quaternion(0f, sY, 0f, cY);
            Quaternion qZ = new Quaternion(0f, 0f, sZ, cZ);
            return (qY * qX) * qZ;
        }

        internal static Vector3 QuaternionToEulerRad(Quaternion q)
        {
            Matrix3 m = QuaternionToMatrix(q);
            Vector3 v;
            if (m.m12 < 0.999f)
            {
                if (m.m12 > -0.999f)
                {
                    v.x = MathF.Asin(-m.m12);
                    v.y = MathF.Atan2(m.m02, m.m22);
                    v.z = MathF.Atan2(m.m10, m.m11);
                }
                else
                {
                    v.x = MathF.PI * 0.5f;
                    v.y = MathF.Atan2(m.m01, m.m00);
                    v.z = 0f;
                }
            }
            else
            {
                v.x = -MathF.PI * 0.5f;
                v.y = MathF.Atan2(-m.m01, m.m00);
                v.z = 0f;
            }
            return v;
        }

        internal static bool LookRotationToMatrix(Vector3 viewVec, Vector3 upVec, out Matrix3 m)
        {
            m = default(Matrix3);
            Vector3 z = viewVec;
            float mag = Vector3.Magnitude(z);
            if (mag < Vector3.kEpsilon)
            {
                return false;
            }
            z /= mag;
            Vector3 x = Vector3.Cross(upVec, z);
            mag = Vector3.Magnitude(x);
            if (mag < Vector3.kEpsilon)
            {
                return false;
            }
            x /= mag;
            Vector3 y = Vector3.Cross(z, x);
            if (Math.Abs(Vector3.SqrMagnitude(y) - 1f) >= 0.000001f)
            {
                return false;
            }
            m.m00 = x.x;
            m.m10 = x.y;
            m.m20 = x.z;
            m.m01 = y.x;
            m.m11 = y.y;
            m.m21 = y.z;
            m.m02 = z.x;
            m.m12 = z.y;
            m.m22 = z.z;
            return true;
        }

        internal static Matrix3 FromToRotation(Vector3 from, Vector3 to)
        {
            const float epsilon = 0.000001f;
            Matrix3 m;
            Vector3 v = Vector3.Cross(from, to);
            float e = Vector3.Dot(from, to);
            if (e > 1f - epsilon)
            {
                m.m00 = 1f; m.m01 = 0f; m.m02 = 0f;
                m.m10 = 0f; m.m11 = 1f; m.m12 = 0f;
                m.m20 = 0f; m.m21 = 0f; m.m22 = 1f;
            }
            else if (e < -1f + epsilon)
            {
                Vector3 left = new Vector3(0f, from.z, -from.y);
                if (Vector3.Dot(left, left) < epsilon)
                {
                    left = new Vector3(-from.z, 0f, from.x);
                }
                float invlen = 1f / MathF.Sqrt(Vector3.Dot(left, left));
                left = new Vector3(left.x * invlen, left.y * invlen, left.z * invlen);
                Vector3 up = Vector3.Cross(left, from);
                float fxx = -from.x * from.x;
                float fyy = -from.y * from.y;
                float fzz = -from.z * from.z;
                float fxy = -from.x * from.y;
                float fxz = -from.x * from.z;
                float fyz = -from.y * from.z;
                float uxx = up.x * up.x;
                float uyy = up.y * up.y;
                float uzz = up.z * up.z;
                float uxy = up.x * up.y;
                float uxz = up.x * up.z;
                float uyz = up.y * up.z;
                float lxx = -left.x * left.x;
                float lyy = -left.y * left.y;
                float lzz = -left.z * left.z;
                float lxy = -left.x * left.y;
                float lxz = -left.x * left.z;
                float lyz = -left.y * left.z;
                m.m00 = fxx + uxx + lxx; m.m01 = fxy + uxy + lxy; m.m02 = fxz + uxz + lxz;
                m.m10 = m.m01; m.m11 = fyy + uyy + lyy; m.m12 = fyz + uyz + lyz;
                m.m20 = m.m02; m.m21 = m.m12; m.m22 = fzz + uzz + lzz;
            }
            else
            {
                float h = (1f - e) / Vector3.Dot(v, v);
                float hvx = h * v.x;
                float hvz = h * v.z;
                float hvxy = hvx * v.y;
                float hvxz = hvx * v.z;
                float hvyz = hvz * v.y;
                m.m00 = e + hvx * v.x; m.m01 = hvxy - v.z; m.m02 = hvxz + v.y;
                m.m10 = hvxy + v.z; m.m11 = e + h * v.y * v.y; m.m12 = hvyz - v.x;
                m.m20 = hvxz - v.y; m.m21 = hvyz + v.x; m.m22 = e + hvz * v.z;
            }
            return m;
        }
    }
}
