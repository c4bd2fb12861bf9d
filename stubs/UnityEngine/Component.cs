// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Component and its subclasses hand lookups and shortcut properties to the owning GameObject;
	/// destroying one sends OnDestroy, detaches it, then destroys the base object, and
	/// StartCoroutine steps the routine once, queueing it only when unfinished.
	/// </summary>
	public class Component : Object
	{
		[NonSerialized] internal GameObject mGameObject;
		[NonSerialized] internal bool mAwoken;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return mGameObject.GetComponentsInChildren<T>(); }

		public Animation animation { get { return mGameObject.animation; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public GUITexture guiTexture { get { return mGameObject.guiTexture; } }
		public ParticleEmitter particleEmitter { get { return mGameObject.particleEmitter; } }

		internal override void DestroyNow()
		{
			if (mDestroyed) return;
			PlayerLoop.Call(this, "OnDestroy", null);
			mGameObject.Detach(this);
			base.DestroyNow();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it calls no OnEnable or OnDisable, unlike Unity's
		/// property.
		/// </summary>
		public bool enabled = true;
		[NonSerialized] internal bool mStarted;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator mRoutine;
		internal MonoBehaviour mOwner;
		internal float mWaitUntil;
		internal Coroutine mWaitFor;
		internal bool mDone;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { mRoutine = routine, mOwner = this };
			PlayerLoop.Step(coroutine);
			if (!coroutine.mDone) PlayerLoop.AddCoroutine(coroutine);
			return coroutine;
		}

		public void Invoke(string methodName, float time)
		{
			PlayerLoop.AddInvoke(this, methodName, Time.time + time);
		}
	}
}
