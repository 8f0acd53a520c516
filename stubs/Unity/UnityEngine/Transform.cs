// Stand-in for UnityEngine.Transform (headless): the hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Vector3 localScl = Vector3.one;
		Quaternion localRot = Quaternion.identity;

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Vector3 localScale { get => localScl; set => localScl = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value, true);
		}

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentTransform) return;
			for (Transform a = p; a != null; a = a.parentTransform)
				if (a == this) { Debug.LogError("A transform cannot be its own ancestor."); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Scene.RemoveRoot(owner);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			else Scene.AddRoot(owner);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScl = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
			}
			owner.RefreshActive();
		}

		/// <summary>
		/// Scales are multiplied axis by axis and rotation is ignored. Under a rotated parent with
		/// non-uniform scale this can differ from Unity's lossyScale, which approximates the skewed
		/// scale.
		/// </summary>
		public Vector3 lossyScale => parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

		public Quaternion rotation
		{
			get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
			set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
			set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint(p);
		public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint(p);

		public Matrix4x4 localToWorldMatrix => new Matrix4x4 { t = position, q = rotation, s = lossyScale };
		public Matrix4x4 worldToLocalMatrix => new Matrix4x4 { t = position, q = rotation, s = lossyScale, inverse = true };

		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public bool IsChildOf(Transform p)
		{
			for (Transform a = this; a != null; a = a.parentTransform) if (a == p) return true;
			return false;
		}

		public Transform Find(string name)
		{
			Transform cur = this;
			foreach (string part in name.Split('/'))
			{
				cur = cur.children.Find(c => c.owner.name == part);
				if (cur == null) return null;
			}
			return cur;
		}

		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray()) c.parent = null;
		}

		/// <summary>
		/// A root always reports 0 here. Unity gives a root its position among the scene's root
		/// objects.
		/// </summary>
		public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);

		internal void CopyLocal(Transform from)
		{
			localPos = from.localPos;
			localScl = from.localScl;
			localRot = from.localRot;
		}
	}
}
