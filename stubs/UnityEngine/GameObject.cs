// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Unity 3.x GameObject: `active` is the object's own flag; SetActiveRecursively sets the subtree.</summary>
	public sealed class GameObject : Object
	{
		List<Component> mComponents = new List<Component>();
		bool mActive = true;
		internal bool mIsAsset;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string iName)
		{
			name = iName;
			Attach(new Transform());
			PlayerLoop.Register(this);
		}

		public Transform transform { get { return (Transform)mComponents[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool active
		{
			get { return mActive; }
			set
			{
				if (mActive == value) return;
				mActive = value;
				if (value) PlayerLoop.AwakeObject(this);
			}
		}
		internal void SetActiveFlag(bool iActive) { mActive = iActive; }

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.Children()) child.gameObject.SetActiveRecursively(state);
		}

		internal List<Component> GetAllComponents() { return mComponents; }
		internal void Attach(Component iComponent)
		{
			iComponent.mGameObject = this;
			mComponents.Add(iComponent);
			PlayerLoop.RegisterComponent(iComponent);
		}
		internal void Detach(Component iComponent) { mComponents.Remove(iComponent); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent required in componentType.GetCustomAttributes<RequireComponent>(true))
			{
				if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
			}
			Component component = (Component)Activator.CreateInstance(componentType, true);
			Attach(component);
			PlayerLoop.AwakeComponent(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents) if (type.IsInstanceOfType(c) && !c.mDestroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in mComponents) if (c.GetType().Name == type && !c.mDestroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			return mComponents.OfType<T>().Where(c => !c.mDestroyed).ToArray();
		}

		/// <summary>Self first, then the children depth first; only active objects (Unity 3.x).</summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var list = new List<T>();
			CollectInChildren(list);
			return list.ToArray();
		}
		void CollectInChildren<T>(List<T> list) where T : Component
		{
			if (mActive) list.AddRange(GetComponents<T>());
			foreach (Transform child in transform.Children()) child.gameObject.CollectInChildren(list);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		/// <summary>
		/// The options argument is ignored here, so nothing is reported when no component has the
		/// method; Unity logs an error for RequireReceiver when no receiver is found.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (mDestroyed) return;
			foreach (Component c in mComponents.ToArray())
			{
				if (!c.mDestroyed) PlayerLoop.Call(c, methodName, value);
			}
		}
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (mActive) SendMessage(methodName, parameter, options);
			foreach (Transform child in transform.Children().ToArray()) child.gameObject.BroadcastMessage(methodName, parameter, options);
		}

		public static GameObject Find(string name)
		{
			return PlayerLoop.SceneObjects.FirstOrDefault(o => o.mActive && o.name == name);
		}
		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return PlayerLoop.SceneObjects.FirstOrDefault(o => o.mActive && o.tag == tag);
		}

		internal override void DestroyNow()
		{
			if (mDestroyed) return;
			foreach (Transform child in transform.Children().ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in mComponents.ToArray())
			{
				if (!c.mDestroyed) PlayerLoop.Call(c, "OnDestroy", null);
				c.mDestroyed = true;
			}
			transform.SetParentLocal(null);
			base.DestroyNow();
		}
	}
}
