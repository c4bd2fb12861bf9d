// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the start call.
using System;

namespace UnityEngine
{
	/// <summary>Camera looking along its transform's forward (+z), y up; perspective or orthographic, full screen.
	/// Screen points are in pixels, origin bottom left, Screen.width x Screen.height.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60.0f;		// vertical, degrees
		public bool orthographic;
		public float orthographicSize = 5.0f;	// half the view height, world units
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000.0f;

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		/// <summary>The camera of the first active scene object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				GameObject gameObject = GameObject.FindWithTag("MainCamera");
				return (gameObject != null) ? gameObject.GetComponent<Camera>() : null;
			}
		}

		/// <summary>Half the view's height at distance 1 (perspective) or in world units (orthographic).</summary>
		private float HalfHeight()
		{
			return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0);
		}

		/// <summary>Ray from the near plane through the screen point (z ignored).</summary>
		public Ray ScreenPointToRay(Vector3 iPosition)
		{
			float halfHeight = HalfHeight();
			float u = (iPosition.x / Screen.width * 2.0f - 1.0f) * halfHeight * aspect;
			float v = (iPosition.y / Screen.height * 2.0f - 1.0f) * halfHeight;
			Transform cameraTransform = transform;
			Quaternion rotation = cameraTransform.rotation;
			Vector3 position = cameraTransform.position;
			if (orthographic) {
				return new Ray(position + rotation * new Vector3(u, v, nearClipPlane), rotation * Vector3.forward);
			}
			Vector3 direction = new Vector3(u, v, 1.0f);
			return new Ray(position + rotation * (direction * nearClipPlane), rotation * direction);
		}

		/// <summary>Screen pixel of the world point; z is its distance in front of the camera, in world units.</summary>
		public Vector3 WorldToScreenPoint(Vector3 iPosition)
		{
			Transform cameraTransform = transform;
			Vector3 local = Quaternion.Inverse(cameraTransform.rotation) * (iPosition - cameraTransform.position);
			float halfHeight = HalfHeight();
			float u, v;
			if (orthographic) {
				u = local.x / (halfHeight * aspect);
				v = local.y / halfHeight;
			} else {
				u = local.x / (local.z * halfHeight * aspect);
				v = local.y / (local.z * halfHeight);
			}
			return new Vector3((u + 1.0f) * 0.5f * Screen.width, (v + 1.0f) * 0.5f * Screen.height, local.z);
		}
	}
}
