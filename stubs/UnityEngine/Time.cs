// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the start call.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Game time advancing by a fixed 1/60 s a frame (scaled by timeScale).</summary>
	public static class Time
	{
		public static float time { get; private set; }
		public static float timeScale = 1.0f;
		public static float deltaTime { get { return PlayerLoop.FRAME_SECONDS * timeScale; } }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance()
		{
			time += deltaTime;
			realtimeSinceStartup += PlayerLoop.FRAME_SECONDS;
		}
		internal static void Reset()
		{
			time = 0.0f;
			timeScale = 1.0f;
			realtimeSinceStartup = 0.0f;
		}
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public struct Touch { public TouchPhase phase; }

	public enum KeyCode { None = 0, Escape = 27 }

	/// <summary>Mouse and keys as fed by the host (the start): a pressed key lasts one frame.</summary>
	public static class Input
	{
		static bool sHeld, sWasHeld, sDown, sUp;
		static Vector3 sPosition;
		static HashSet<KeyCode> sPending = new HashSet<KeyCode>();
		static HashSet<KeyCode> sKeys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return sPosition; } }
		/// <summary>Fingers come as the mouse: there are no touches to get.</summary>
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new System.ArgumentOutOfRangeException(nameof(index)); }
		public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }
		public static bool GetKey(KeyCode key) { return sKeys.Contains(key); }
		/// <summary>
		/// Same as GetKey here. Unity's GetKey stays true while a key is held, but in this stub a
		/// key only ever lasts one frame.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key); }

		/// <summary>Host: move the pointer (screen pixels, origin bottom-left) and hold or release the button.</summary>
		public static void SetMouse(Vector3 iPosition, bool iHeld)
		{
			sPosition = iPosition;
			sHeld = iHeld;
		}
		/// <summary>Host: press a key for the next frame.</summary>
		public static void PressKey(KeyCode iKey) { sPending.Add(iKey); }

		internal static void BeginFrame()
		{
			sDown = sHeld && !sWasHeld;
			sUp = !sHeld && sWasHeld;
			sWasHeld = sHeld;
			sKeys = sPending;
			sPending = new HashSet<KeyCode>();
		}
		internal static void Reset()
		{
			sHeld = sWasHeld = sDown = sUp = false;
			sPosition = Vector3.zero;
			sPending.Clear();
			sKeys.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 pixels, unlike Unity, which reports the device's screen.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
	}
}
