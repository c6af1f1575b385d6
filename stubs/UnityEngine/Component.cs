// Stand-in for the Unity engine: Component and Behaviour (shortcuts, enabled, OnEnable/OnDisable).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }

		internal virtual bool IsEnabled() { return true; }
		internal bool Live() { return !destroyed && IsEnabled() && gameObject.activeInHierarchy; }

		internal static void Destroyed(Component c, bool callbacks)
		{
			if (c.destroyed) return;
			if (callbacks && c.awoken)
			{
				if (c.IsEnabled() && c.gameObject.activeInHierarchy) Engine.Call(c, "OnDisable");
				Engine.Call(c, "OnDestroy");
			}
			c.destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (value == enabledField) return;
				enabledField = value;
				if (destroyed || !awoken || !gameObject.activeInHierarchy) return;
				Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		internal override bool IsEnabled() { return enabledField; }
	}
}
