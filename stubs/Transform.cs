// Stand-in for Unity 3's Transform (UnityEngine is not available here): hierarchy, local/world position,
// rotation (kept as a quaternion, shown as Z-X-Y Euler angles in degrees), scale, Rotate, Translate and LookAt.
using System.Collections.Generic;
using NQuaternion = System.Numerics.Quaternion;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}

	public class Transform : Component
	{
		internal Vector3 localPos;
		internal NQuaternion localRot = NQuaternion.Identity;
		internal Vector3 localScl = Vector3.one;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 position
		{
			get { return (object)parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = (object)parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		internal NQuaternion rotation
		{
			get { return (object)parentTransform == null ? localRot : NQuaternion.Normalize(parentTransform.rotation * localRot); }
			set
			{
				localRot = (object)parentTransform == null ? value : NQuaternion.Inverse(parentTransform.rotation) * value;
				localRot = NQuaternion.Normalize(localRot);
			}
		}

		// World rotation in degrees, each angle read back in [0, 360).
		public Vector3 eulerAngles
		{
			get { return ToEuler(rotation); }
			set { rotation = FromEuler(value.x, value.y, value.z); }
		}

		// Setting the parent keeps the world position, rotation and (as far as possible) scale, as in Unity 3.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if ((object)value == (object)parentTransform) return;
				for (Transform t = value; (object)t != null; t = t.parentTransform)
					if ((object)t == (object)this) return;
				Vector3 worldPos = position;
				NQuaternion worldRot = rotation;
				Vector3 worldScale = lossyScale;
				SetParentRaw(value);
				position = worldPos;
				rotation = worldRot;
				localScl = (object)value == null ? worldScale : Divide(worldScale, value.lossyScale);
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if ((object)parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if ((object)value != null) value.children.Add(this);
		}

		/// <summary>
		/// The product is taken axis by axis and ignores the parents' rotations, so it equals
		/// Unity's lossyScale only when no parent rotation mixes the axes.
		/// </summary>
		internal Vector3 lossyScale
		{
			get
			{
				if ((object)parentTransform == null) return localScl;
				Vector3 p = parentTransform.lossyScale;
				return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(xAngle, yAngle, zAngle, Space.Self); }

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			NQuaternion q = FromEuler(xAngle, yAngle, zAngle);
			if (relativeTo == Space.Self) localRot = NQuaternion.Normalize(localRot * q);
			else rotation = q * rotation;
		}

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.Self) position = position + TransformDirection(translation);
			else position = position + translation;
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		// Rotates a direction from local to world space (scale does not apply).
		public Vector3 TransformDirection(Vector3 direction) { return Rotate(rotation, direction); }

		// Turns the forward (+z) axis towards the target, keeping world up as up.
		public void LookAt(Transform target)
		{
			if (target == null) return;
			Vector3 f = (target.position - position).normalized;
			if (f.sqrMagnitude < 1e-10f) return;
			Vector3 r = Vector3.Cross(Vector3.up, f);
			if (r.sqrMagnitude < 1e-10f) r = Vector3.Cross(new Vector3(0f, 0f, -f.y), f);
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			rotation = FromBasis(r, u, f);
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = Rotate(localRot, new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z)) + localPos;
			return (object)parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = (object)parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			return Divide(Rotate(NQuaternion.Inverse(localRot), q - localPos), localScl);
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		internal static Vector3 Rotate(NQuaternion q, Vector3 v)
		{
			return Vector3.FromNumerics(System.Numerics.Vector3.Transform(v.ToNumerics(), q));
		}

		// Unity's order: z first, then x, then y (q = qy * qx * qz), angles in degrees.
		internal static NQuaternion FromEuler(float x, float y, float z)
		{
			const float rad = (float)(System.Math.PI / 180.0);
			NQuaternion qx = NQuaternion.CreateFromAxisAngle(System.Numerics.Vector3.UnitX, x * rad);
			NQuaternion qy = NQuaternion.CreateFromAxisAngle(System.Numerics.Vector3.UnitY, y * rad);
			NQuaternion qz = NQuaternion.CreateFromAxisAngle(System.Numerics.Vector3.UnitZ, z * rad);
			return NQuaternion.Normalize(qy * qx * qz);
		}

		internal static Vector3 ToEuler(NQuaternion q)
		{
			double x = q.X, y = q.Y, z = q.Z, w = q.W;
			double r00 = 1 - 2 * (y * y + z * z), r02 = 2 * (x * z + y * w);
			double r10 = 2 * (x * y + z * w), r11 = 1 - 2 * (x * x + z * z), r12 = 2 * (y * z - x * w);
			double r20 = 2 * (x * z - y * w), r22 = 1 - 2 * (x * x + y * y);
			double sx = System.Math.Clamp(-r12, -1.0, 1.0);
			double ex = System.Math.Asin(sx), ey, ez;
			if (System.Math.Abs(sx) < 0.999999)
			{
				ey = System.Math.Atan2(r02, r22);
				ez = System.Math.Atan2(r10, r11);
			}
			else
			{
				ey = System.Math.Atan2(-r20, r00);
				ez = 0;
			}
			return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
		}

		static float Degrees(double radians)
		{
			double d = radians * (180.0 / System.Math.PI) % 360.0 + 0.0;
			if (d < 0) d += 360.0;
			float f = (float)d;
			return f >= 360f ? 0f : f;
		}

		// The rotation whose local x, y, z axes are r, u, f.
		static NQuaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
		{
			double m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			double trace = m00 + m11 + m22, qx, qy, qz, qw;
			if (trace > 0)
			{
				double s = System.Math.Sqrt(trace + 1.0) * 2;
				qw = 0.25 * s; qx = (m21 - m12) / s; qy = (m02 - m20) / s; qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = System.Math.Sqrt(1.0 + m00 - m11 - m22) * 2;
				qw = (m21 - m12) / s; qx = 0.25 * s; qy = (m01 + m10) / s; qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = System.Math.Sqrt(1.0 + m11 - m00 - m22) * 2;
				qw = (m02 - m20) / s; qx = (m01 + m10) / s; qy = 0.25 * s; qz = (m12 + m21) / s;
			}
			else
			{
				double s = System.Math.Sqrt(1.0 + m22 - m00 - m11) * 2;
				qw = (m10 - m01) / s; qx = (m02 + m20) / s; qy = (m12 + m21) / s; qz = 0.25 * s;
			}
			return NQuaternion.Normalize(new NQuaternion((float)qx, (float)qy, (float)qz, (float)qw));
		}
	}
}
