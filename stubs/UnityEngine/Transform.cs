// Stand-in for the Unity engine's Transform: the parent/child hierarchy with local and world
// position, rotation and scale. Setting parent keeps the world pose.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (ReferenceEquals(parentTransform, value)) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				if ((object)parentTransform != null) parentTransform.children.Remove(this);
				else Host.RemoveRoot(gameObject);
				parentTransform = value;
				if ((object)value != null) value.children.Add(this);
				else Host.AddRoot(gameObject);
				localRotation = (object)value == null ? r : Quaternion.Inverse(value.rotation) * r;
				Vector3 ps = (object)value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Divide(s.x, ps.x), Divide(s.y, ps.y), Divide(s.z, ps.z));
				position = p;
				Host.Changed(gameObject, was);
			}
		}

		// For a copy being built: joins the parent as it is, with no change of pose or activation.
		internal void Attach(Transform p)
		{
			parentTransform = p;
			p.children.Add(this);
		}

		static float Divide(float a, float b) { return b == 0 ? a : a / b; }

		public Transform root { get { return (object)parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			get { return (object)parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = (object)parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			// This stub has a getter only, while Unity's Transform.rotation can also be set.
			get { return (object)parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
		}

		public Vector3 lossyScale
		{
			get { return (object)parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 scaled = Vector3.Scale(lossyScale, p);
			Quaternion r = rotation;
			return position + (r.IsIdentity ? scaled : r * scaled);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 d = p - position;
			Quaternion r = rotation;
			if (!r.IsIdentity) d = Quaternion.Inverse(r) * d;
			Vector3 s = lossyScale;
			return new Vector3(Divide(d.x, s.x), Divide(d.y, s.y), Divide(d.z, s.z));
		}

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list here, while Unity
		/// throws UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		// Direct children only.
		public Transform FindChild(string name)
		{
			foreach (Transform t in children)
			{
				if (t.name == name) return t;
			}
			return null;
		}
	}
}
