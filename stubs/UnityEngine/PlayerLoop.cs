// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the start call.
// PlayerLoop is the host side of the stand-in (not Unity API): the start loads the scene and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float FRAME_SECONDS = 1.0f / 60.0f;

		static List<GameObject> sObjects = new List<GameObject>();
		static List<Behaviour> sBehaviours = new List<Behaviour>();
		static List<Coroutine> sCoroutines = new List<Coroutine>();
		static List<(MonoBehaviour target, string method, float time)> sInvokes = new List<(MonoBehaviour, string, float)>();
		static List<(Object target, float time)> sDestroyQueue = new List<(Object, float)>();
		static Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
		static bool sLoading;

		/// <summary>Called every frame after input and physics, before Update.</summary>
		public static event Action BeforeUpdate;

		/// <summary>Exceptions thrown by scripts (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Live scene objects (not prefabs), in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects { get { return sObjects.Where(o => !o.mDestroyed && !o.mIsAsset).ToArray(); } }

		public static void Reset()
		{
			foreach (GameObject o in sObjects.ToArray()) if (o.transform.parent == null) o.DestroyNow();
			sObjects.Clear();
			sBehaviours.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroyQueue.Clear();
			BeforeUpdate = null;
			Errors.Clear();
			sLoading = false;
			Resources.Clear();
			Physics.ResetLayerCollisions();
			Time.Reset();
			Input.Reset();
		}

		/// <summary>While loading, added components are not awakened; EndLoad awakes the active scene in creation order.</summary>
		public static void BeginLoad() { sLoading = true; }
		public static void EndLoad()
		{
			sLoading = false;
			sObjects.RemoveAll(o => o.mIsAsset);
			sBehaviours.RemoveAll(b => b.gameObject.mIsAsset);
			foreach (GameObject o in sObjects.ToArray()) AwakeObject(o);
		}

		internal static void Register(GameObject iObject) { sObjects.Add(iObject); }
		internal static void RegisterComponent(Component iComponent)
		{
			if (iComponent is Behaviour behaviour) sBehaviours.Add(behaviour);
		}

		internal static void MarkAssetTree(GameObject iObject)
		{
			iObject.mIsAsset = true;
			foreach (Transform child in iObject.transform.Children()) MarkAssetTree(child.gameObject);
		}

		static bool CanAwake(GameObject o) { return !sLoading && !o.mIsAsset && !o.mDestroyed && o.active; }

		internal static void AwakeComponent(Component iComponent)
		{
			if (!CanAwake(iComponent.gameObject) || iComponent.mAwoken) return;
			iComponent.mAwoken = true;
			Call(iComponent, "Awake", null);
		}
		internal static void AwakeObject(GameObject iObject)
		{
			if (!CanAwake(iObject)) return;
			foreach (Component c in iObject.GetAllComponents().ToArray()) AwakeComponent(c);
		}
		internal static void AwakeTree(GameObject iRoot)
		{
			AwakeObject(iRoot);
			foreach (Transform child in iRoot.transform.Children().ToArray()) AwakeTree(child.gameObject);
		}

		/// <summary>Calls the most derived method of that name (public or not) on the component, like Unity's messages.</summary>
		internal static void Call(Component iTarget, string iMethod, object iArgument)
		{
			MethodInfo method = Find(iTarget.GetType(), iMethod);
			if (method == null) return;
			try
			{
				method.Invoke(iTarget, method.GetParameters().Length == 0 ? null : new object[] { iArgument });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}
		static void Report(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}
		internal static MethodInfo Find(Type iType, string iName)
		{
			MethodInfo method;
			if (sMethods.TryGetValue((iType, iName), out method)) return method;
			for (Type t = iType; t != null && method == null; t = t.BaseType)
			{
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == iName && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
			}
			sMethods[(iType, iName)] = method;
			return method;
		}

		internal static void QueueDestroy(Object iObject, float iSeconds) { sDestroyQueue.Add((iObject, Time.time + iSeconds)); }
		internal static void AddInvoke(MonoBehaviour iTarget, string iMethod, float iTime) { sInvokes.Add((iTarget, iMethod, iTime)); }
		internal static void AddCoroutine(Coroutine iCoroutine) { sCoroutines.Add(iCoroutine); }

		/// <summary>Runs a coroutine up to its next yield.</summary>
		internal static void Step(Coroutine c)
		{
			try
			{
				if (!c.mRoutine.MoveNext()) { c.mDone = true; return; }
			}
			catch (Exception e)
			{
				c.mDone = true;
				Report(e);
				return;
			}
			object current = c.mRoutine.Current;
			c.mWaitUntil = current is WaitForSeconds wait ? Time.time + wait.mSeconds : 0.0f;
			c.mWaitFor = current as Coroutine;
		}

		static bool Runs(Behaviour b) { return !b.mDestroyed && b.enabled && b.gameObject.active && !b.gameObject.mIsAsset && b.mAwoken; }

		/// <summary>Start on the behaviours that have not had it, before their first physics step and Update.</summary>
		static void StartNew()
		{
			foreach (Behaviour b in sBehaviours.ToArray())
			{
				if (Runs(b) && !b.mStarted) { b.mStarted = true; Call(b, "Start", null); }
			}
		}

		/// <summary>One frame of 1/60 s.</summary>
		public static void Frame()
		{
			Input.BeginFrame();
			StartNew();
			Physics.Step();
			try
			{
				BeforeUpdate?.Invoke();
			}
			catch (Exception e)
			{
				Report(e is TargetInvocationException t ? t.InnerException : e);
			}
			StartNew();
			foreach (Behaviour b in sBehaviours.ToArray())
			{
				if (Runs(b) && b.mStarted) Call(b, "Update", null);
			}
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (c.mOwner.mDestroyed) { c.mDone = true; continue; }
				if (!c.mOwner.gameObject.active || Time.time < c.mWaitUntil || (c.mWaitFor != null && !c.mWaitFor.mDone)) continue;
				Step(c);
			}
			sCoroutines.RemoveAll(c => c.mDone);
			foreach (var invoke in sInvokes.Where(i => i.time <= Time.time).ToArray())
			{
				sInvokes.Remove(invoke);
				if (!invoke.target.mDestroyed) Call(invoke.target, invoke.method, null);
			}
			foreach (Behaviour b in sBehaviours.ToArray())
			{
				if (Runs(b) && b.mStarted) Call(b, "LateUpdate", null);
			}
			GUI.Labels.Clear();
			foreach (Behaviour b in sBehaviours.ToArray())
			{
				if (Runs(b) && b.mStarted) Call(b, "OnGUI", null);
			}
			foreach (var entry in sDestroyQueue.Where(d => d.time <= Time.time).ToArray())
			{
				sDestroyQueue.Remove(entry);
				if (!entry.target.mDestroyed) entry.target.DestroyNow();
			}
			sBehaviours.RemoveAll(b => b.mDestroyed);
			sObjects.RemoveAll(o => o.mDestroyed);
			Time.Advance();
		}

		public static void Run(float iSeconds)
		{
			int frames = (int)Math.Round(iSeconds / FRAME_SECONDS);
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Sends a message to every behaviour of the scene (OnApplicationPause and the like).</summary>
		public static void SendToAll(string iMethod, object iArgument)
		{
			foreach (Behaviour b in sBehaviours.ToArray()) if (Runs(b)) Call(b, iMethod, iArgument);
		}
	}
}
