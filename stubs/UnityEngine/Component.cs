// Unity engine stand-in: UnityEngine.Component and Behaviour (the parts attached to a GameObject).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.transform; } }

		public override string name { get { return go.name; } set { go.name = value; } }

		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Animation animation { get { return GetComponent<Animation>(); } }

		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		public Component GetComponent(Type type) { return go.GetComponent(type); }

		public Component GetComponent(string type) { return go.GetComponent(type); }

		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }

		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }

		/// <summary>
		/// There is no SendMessageOptions overload here; Unity's Component also has one, along with
		/// SendMessageUpwards and BroadcastMessage.
		/// </summary>
		public void SendMessage(string methodName) { go.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		// Per-frame engine work of the engine's own component kinds; called after LateUpdate on enabled
		// components of active objects.
		internal virtual void EngineUpdate(float deltaTime) { }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (value == enabledFlag)
					return;
				enabledFlag = value;
				if (!destroyed && go != null && go.activeInHierarchy && awoken)
					Engine.EnabledChanged(this);
			}
		}
	}
}
