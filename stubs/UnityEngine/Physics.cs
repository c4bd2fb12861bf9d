// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>Base of the collision shapes. A disabled collider neither triggers nor is hit by rays.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>Box of the given size around center, in the object's local space.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	/// <summary>Sphere of the given radius around center, in the object's local space.</summary>
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
	}

	/// <summary>Trigger detection (OnTriggerEnter) and ray casts over the colliders of active scene objects.</summary>
	public static class Physics
	{
		/// <summary>A collider placed in world space: a sphere (center, radius) or an oriented box (center, axes, half sizes).</summary>
		private struct Shape
		{
			public Collider Collider;
			public bool IsSphere;
			public Vector3 Center;
			public float Radius;
			public Quaternion Rotation;
			public Vector3 AxisX, AxisY, AxisZ;
			public Vector3 Half;
		}

		/// <summary>Unordered pair of colliders, compared by instance.</summary>
		private struct Pair
		{
			public Collider A;
			public Collider B;
		}

		private sealed class PairComparer : IEqualityComparer<Pair>
		{
			public bool Equals(Pair iL, Pair iR)
			{
				return (ReferenceEquals(iL.A, iR.A) && ReferenceEquals(iL.B, iR.B))
					|| (ReferenceEquals(iL.A, iR.B) && ReferenceEquals(iL.B, iR.A));
			}

			public int GetHashCode(Pair iPair)
			{
				return RuntimeHelpers.GetHashCode(iPair.A) ^ RuntimeHelpers.GetHashCode(iPair.B);
			}
		}

		private static readonly bool[,] sIgnoredLayers = new bool[32, 32];
		private static HashSet<Pair> sOverlaps = new HashSet<Pair>(new PairComparer());

		/// <summary>Makes the two layers ignore (or again detect) each other.</summary>
		public static void IgnoreLayerCollision(int iLayer1, int iLayer2, bool iIgnore = true)
		{
			sIgnoredLayers[iLayer1, iLayer2] = iIgnore;
			sIgnoredLayers[iLayer2, iLayer1] = iIgnore;
		}

		/// <summary>Host only: every layer detects every layer again.</summary>
		public static void ResetLayerCollisions()
		{
			Array.Clear(sIgnoredLayers, 0, sIgnoredLayers.Length);
		}

		/// <summary>Nearest collider of a layer in the mask that the ray enters within maxDistance.
		/// Like Unity, a collider that contains the ray's origin is not hit.</summary>
		public static bool Raycast(Ray iRay, out RaycastHit oHitInfo, float iDistance, int iLayerMask)
		{
			oHitInfo = new RaycastHit();
			Vector3 direction = iRay.direction;
			if (direction == Vector3.zero) {
				return false;
			}
			bool isHit = false;
			float nearest = iDistance;
			foreach (Shape shape in GatherShapes()) {
				if ((iLayerMask & (1 << shape.Collider.gameObject.layer)) == 0) {
					continue;
				}
				float distance;
				bool entered = shape.IsSphere
					? RaySphere(iRay.origin, direction, shape, out distance)
					: RayBox(iRay.origin, direction, shape, out distance);
				if (entered && distance <= nearest) {
					nearest = distance;
					isHit = true;
					oHitInfo.point = iRay.GetPoint(distance);
					oHitInfo.collider = shape.Collider;
				}
			}
			return isHit;
		}

		/// <summary>Host only, once a frame: sends OnTriggerEnter(other) to both objects of every pair that
		/// started to overlap since the previous step (at least one of the two a trigger, layers not ignored).</summary>
		public static void Step()
		{
			List<Shape> shapes = GatherShapes();
			HashSet<Pair> overlaps = new HashSet<Pair>(new PairComparer());
			List<Pair> entered = new List<Pair>();
			for (int i = 0; i < shapes.Count; ++i) {
				Shape a = shapes[i];
				for (int j = i + 1; j < shapes.Count; ++j) {
					Shape b = shapes[j];
					if (!a.Collider.isTrigger && !b.Collider.isTrigger) {
						continue;
					}
					GameObject objectA = a.Collider.gameObject;
					GameObject objectB = b.Collider.gameObject;
					if (ReferenceEquals(objectA, objectB)) {
						continue;
					}
					if (sIgnoredLayers[objectA.layer & 31, objectB.layer & 31]) {
						continue;
					}
					if (!Overlap(a, b)) {
						continue;
					}
					Pair pair = new Pair { A = a.Collider, B = b.Collider };
					overlaps.Add(pair);
					if (!sOverlaps.Contains(pair)) {
						entered.Add(pair);
					}
				}
			}
			// Pairs whose collider was destroyed, disabled or deactivated are not in the new set: forgotten.
			sOverlaps = overlaps;
			foreach (Pair pair in entered) {
				pair.A.gameObject.SendMessage("OnTriggerEnter", pair.B, SendMessageOptions.DontRequireReceiver);
				pair.B.gameObject.SendMessage("OnTriggerEnter", pair.A, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>The enabled colliders of active, live scene objects, placed in world space.</summary>
		private static List<Shape> GatherShapes()
		{
			List<Shape> shapes = new List<Shape>();
			foreach (GameObject gameObject in PlayerLoop.SceneObjects) {
				if (gameObject == null || !gameObject.active) {
					continue;
				}
				foreach (Collider collider in gameObject.GetComponents<Collider>()) {
					if (!collider.enabled) {
						continue;
					}
					Transform transform = collider.transform;
					Vector3 scale = transform.lossyScale;
					scale = new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z));
					Shape shape = new Shape { Collider = collider };
					SphereCollider sphere = collider as SphereCollider;
					BoxCollider box = collider as BoxCollider;
					if (sphere != null) {
						shape.IsSphere = true;
						shape.Center = transform.TransformPoint(sphere.center);
						shape.Radius = Math.Abs(sphere.radius) * Math.Max(scale.x, Math.Max(scale.y, scale.z));
					} else if (box != null) {
						Quaternion rotation = transform.rotation;
						shape.Center = transform.TransformPoint(box.center);
						shape.Rotation = rotation;
						shape.AxisX = rotation * Vector3.right;
						shape.AxisY = rotation * Vector3.up;
						shape.AxisZ = rotation * Vector3.forward;
						shape.Half = new Vector3(
							Math.Abs(box.size.x) * scale.x * 0.5f,
							Math.Abs(box.size.y) * scale.y * 0.5f,
							Math.Abs(box.size.z) * scale.z * 0.5f);
					} else {
						continue;
					}
					shapes.Add(shape);
				}
			}
			return shapes;
		}

		private static bool Overlap(Shape iA, Shape iB)
		{
			if (iA.IsSphere && iB.IsSphere) {
				float radii = iA.Radius + iB.Radius;
				return (iA.Center - iB.Center).sqrMagnitude <= radii * radii;
			}
			if (iA.IsSphere) {
				return SphereBox(iA, iB);
			}
			if (iB.IsSphere) {
				return SphereBox(iB, iA);
			}
			return BoxBox(iA, iB);
		}

		/// <summary>Closest point of the box to the sphere's center, in the box's frame.</summary>
		private static bool SphereBox(Shape iSphere, Shape iBox)
		{
			Vector3 local = Quaternion.Inverse(iBox.Rotation) * (iSphere.Center - iBox.Center);
			Vector3 closest = new Vector3(
				Mathf.Clamp(local.x, -iBox.Half.x, iBox.Half.x),
				Mathf.Clamp(local.y, -iBox.Half.y, iBox.Half.y),
				Mathf.Clamp(local.z, -iBox.Half.z, iBox.Half.z));
			return (local - closest).sqrMagnitude <= iSphere.Radius * iSphere.Radius;
		}

		/// <summary>Separating axis test of two oriented boxes (3 + 3 face axes, 9 edge cross products).</summary>
		private static bool BoxBox(Shape iA, Shape iB)
		{
			Vector3[] axesA = { iA.AxisX, iA.AxisY, iA.AxisZ };
			Vector3[] axesB = { iB.AxisX, iB.AxisY, iB.AxisZ };
			Vector3 offset = iB.Center - iA.Center;
			for (int i = 0; i < 3; ++i) {
				if (IsSeparated(axesA[i], offset, iA, iB)) return false;
				if (IsSeparated(axesB[i], offset, iA, iB)) return false;
			}
			for (int i = 0; i < 3; ++i) {
				for (int j = 0; j < 3; ++j) {
					Vector3 axis = Vector3.Cross(axesA[i], axesB[j]);
					if (axis.sqrMagnitude < 1e-8f) {
						continue;	// parallel edges: covered by the face axes
					}
					if (IsSeparated(axis, offset, iA, iB)) return false;
				}
			}
			return true;
		}

		private static bool IsSeparated(Vector3 iAxis, Vector3 iOffset, Shape iA, Shape iB)
		{
			float distance = Math.Abs(Vector3.Dot(iOffset, iAxis));
			return distance > ProjectedRadius(iAxis, iA) + ProjectedRadius(iAxis, iB);
		}

		private static float ProjectedRadius(Vector3 iAxis, Shape iBox)
		{
			return iBox.Half.x * Math.Abs(Vector3.Dot(iAxis, iBox.AxisX))
				+ iBox.Half.y * Math.Abs(Vector3.Dot(iAxis, iBox.AxisY))
				+ iBox.Half.z * Math.Abs(Vector3.Dot(iAxis, iBox.AxisZ));
		}

		/// <summary>Distance along the (normalized) direction at which the ray enters the sphere.</summary>
		private static bool RaySphere(Vector3 iOrigin, Vector3 iDirection, Shape iSphere, out float oDistance)
		{
			oDistance = 0.0f;
			Vector3 offset = iOrigin - iSphere.Center;
			float b = Vector3.Dot(offset, iDirection);
			float c = offset.sqrMagnitude - iSphere.Radius * iSphere.Radius;
			if (c <= 0.0f) {
				return false;	// origin inside
			}
			float discriminant = b * b - c;
			if (discriminant < 0.0f) {
				return false;
			}
			float t = -b - (float)Math.Sqrt(discriminant);
			if (t < 0.0f) {
				return false;	// behind the origin
			}
			oDistance = t;
			return true;
		}

		/// <summary>Slab test in the box's frame: distance at which the ray enters the box.</summary>
		private static bool RayBox(Vector3 iOrigin, Vector3 iDirection, Shape iBox, out float oDistance)
		{
			oDistance = 0.0f;
			Quaternion toLocal = Quaternion.Inverse(iBox.Rotation);
			Vector3 origin = toLocal * (iOrigin - iBox.Center);
			Vector3 direction = toLocal * iDirection;
			float[] o = { origin.x, origin.y, origin.z };
			float[] d = { direction.x, direction.y, direction.z };
			float[] h = { iBox.Half.x, iBox.Half.y, iBox.Half.z };
			float enter = float.NegativeInfinity;
			float exit = float.PositiveInfinity;
			for (int i = 0; i < 3; ++i) {
				if (Math.Abs(d[i]) < 1e-8f) {
					if (o[i] < -h[i] || o[i] > h[i]) {
						return false;
					}
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i];
				float t2 = (h[i] - o[i]) / d[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			if (enter > exit || enter < 0.0f) {
				return false;	// missed, behind, or origin inside
			}
			oDistance = enter;
			return true;
		}
	}
}
