// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Position, rotation and scale in a hierarchy; setting the parent keeps the world placement.</summary>
	public sealed class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform mParent;
		[NonSerialized] List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal List<Transform> Children() { return mChildren; }

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 position = this.position;
				Quaternion rotation = this.rotation;
				Vector3 scale = lossyScale;
				SetParentLocal(value);
				this.position = position;
				this.rotation = rotation;
				Vector3 parentScale = mParent == null ? Vector3.one : mParent.lossyScale;
				localScale = new Vector3(Divide(scale.x, parentScale.x), Divide(scale.y, parentScale.y), Divide(scale.z, parentScale.z));
			}
		}
		static float Divide(float a, float b) { return b == 0.0f ? 0.0f : a / b; }

		/// <summary>Re-parents keeping the local values.</summary>
		internal void SetParentLocal(Transform iParent)
		{
			if (mParent != null) mParent.mChildren.Remove(this);
			mParent = iParent;
			if (mParent != null)
			{
				mParent.mChildren.Add(this);
				if (mParent.gameObject.mIsAsset) PlayerLoop.MarkAssetTree(gameObject);
			}
		}

		public int childCount { get { return mChildren.Count; } }
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform child in current.mChildren) if (child.name == part) { found = child; break; }
				if (found == null) return null;
				current = found;
			}
			return current;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 lossyScale
		{
			get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>
		/// Scales the point by the combined lossyScale, then rotates it and adds the position.
		/// Unity applies each level's matrix in turn, so the results differ when a parent with
		/// uneven scale has a rotated child. The position getter and setter go through this method
		/// and InverseTransformPoint, so they inherit the same difference.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 scale = lossyScale;
			return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
		}
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void Translate(Vector3 translation) { position += TransformDirection(translation); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0.0f) rotation = Quaternion.LookRotation(direction, Vector3.up);
		}
	}
}
