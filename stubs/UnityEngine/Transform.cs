// Stand-in for the engine's Transform: a parent link, local position, rotation (Euler angles)
// and scale. World position = parent's world position + local position scaled by the parent;
// rotation is not applied to positions.
namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		Vector3 euler;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform == null ? null : parentTransform; }
			set { Vector3 p = position; parentTransform = value; position = p; }
		}

		Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position {
			// Parent rotation plays no part in world position here, unlike Unity, which rotates
			// the local position by it before adding it.
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 s = parent.lossyScale, d = value - parent.position;
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }
		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

		public Vector3 localEulerAngles {
			get { return euler; }
			set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Vector3 eulerAngles {
			get { Vector3 e = parent == null ? euler : euler + parent.eulerAngles; return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)); }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		public Quaternion localRotation {
			get { return Quaternion.Euler(localEulerAngles); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		internal bool IsChildOf(Transform t)
		{
			for (Transform p = parent; p != null; p = p.parent)
				if (p == t) return true;
			return false;
		}
	}
}
