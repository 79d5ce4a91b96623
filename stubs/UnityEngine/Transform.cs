// Stand-in for the Unity engine: position, rotation and scale under an optional parent.
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent => parentTransform;

		public Matrix4x4 localToWorldMatrix {
			get {
				N.Matrix4x4 local = N.Matrix4x4.CreateScale(localScale) * N.Matrix4x4.CreateFromQuaternion(localRotation) * N.Matrix4x4.CreateTranslation(localPosition);
				return new Matrix4x4 { m = parent == null ? local : local * parent.localToWorldMatrix.m };
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.localToWorldMatrix.MultiplyPoint(localPosition);
			set => localPosition = parent == null ? value : parent.localToWorldMatrix.inverse.MultiplyPoint(value);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : N.Quaternion.Multiply(N.Quaternion.Inverse(parent.rotation), value);
		}

		// Moves along the object's own axes.
		public void Translate(Vector3 translation) => position += rotation * translation;

		// Turns the forward (z) axis towards the target, keeping the up axis towards world up.
		public void LookAt(Transform target) {
			N.Vector3 forward = N.Vector3.Normalize(target.position - position);
			N.Vector3 right = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, forward));
			N.Vector3 up = N.Vector3.Cross(forward, right);
			rotation = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(right.X, right.Y, right.Z, 0f, up.X, up.Y, up.Z, 0f, forward.X, forward.Y, forward.Z, 0f, 0f, 0f, 0f, 1f));
		}

		// Keeps the world position and rotation.
		public void SetParent(Transform newParent) {
			// Unlike Unity, the local scale is left as it was, so the world scale can change with
			// the new parent.
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			parent?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = worldPosition;
			rotation = worldRotation;
		}
	}

	public class RectTransform : Transform {
		public enum Axis { Horizontal, Vertical }

		public Vector2 sizeDelta;

		public void SetSizeWithCurrentAnchors(Axis axis, float size) {
			// Sets sizeDelta directly, ignoring the anchors, which Unity accounts for.
			if (axis == Axis.Horizontal)
				sizeDelta.x = size;
			else
				sizeDelta.y = size;
		}
	}
}
