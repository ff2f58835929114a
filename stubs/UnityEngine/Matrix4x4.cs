// Stand-in for Unity's Matrix4x4 (column vectors, as Unity); the inverse is handed on to System.Numerics.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

		public static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 }; } }

		public Vector4 GetColumn(int i)
		{
			switch (i)
			{
				case 0: return new Vector4(m00, m10, m20, m30);
				case 1: return new Vector4(m01, m11, m21, m31);
				case 2: return new Vector4(m02, m12, m22, m32);
				// An index above 2 or below 0 gives the last column here, where Unity throws
				// IndexOutOfRangeException.
				default: return new Vector4(m03, m13, m23, m33);
			}
		}

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 x = q * new Vector3(s.x, 0, 0), y = q * new Vector3(0, s.y, 0), z = q * new Vector3(0, 0, s.z);
			return new Matrix4x4
			{
				m00 = x.x, m10 = x.y, m20 = x.z,
				m01 = y.x, m11 = y.y, m21 = y.z,
				m02 = z.x, m12 = z.y, m22 = z.z,
				m03 = pos.x, m13 = pos.y, m23 = pos.z, m33 = 1
			};
		}

		// System.Numerics keeps row vectors, so it holds the transpose of this matrix.
		System.Numerics.Matrix4x4 ToNumerics()
		{
			return new System.Numerics.Matrix4x4(m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33);
		}

		static Matrix4x4 FromNumerics(System.Numerics.Matrix4x4 n)
		{
			return new Matrix4x4
			{
				m00 = n.M11, m10 = n.M12, m20 = n.M13, m30 = n.M14,
				m01 = n.M21, m11 = n.M22, m21 = n.M23, m31 = n.M24,
				m02 = n.M31, m12 = n.M32, m22 = n.M33, m32 = n.M34,
				m03 = n.M41, m13 = n.M42, m23 = n.M43, m33 = n.M44
			};
		}

		public Matrix4x4 inverse
		{
			get
			{
				System.Numerics.Matrix4x4.Invert(ToNumerics(), out System.Numerics.Matrix4x4 inv);
				return FromNumerics(inv);
			}
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			return FromNumerics(b.ToNumerics() * a.ToNumerics());
		}

		public Vector3 MultiplyPoint3x4(Vector3 p)
		{
			return new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03, m10 * p.x + m11 * p.y + m12 * p.z + m13, m20 * p.x + m21 * p.y + m22 * p.z + m23);
		}
	}
}
