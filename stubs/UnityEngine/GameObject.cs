// Stand-in for the Unity engine: GameObject (components, active state, tags, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeField = true, persistent, isAsset;
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.sceneObjects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeField; } }
		public bool activeInHierarchy
		{
			get { return activeField && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeField) return;
			List<Component> before = new List<Component>();
			foreach (Component c in Subtree()) if (c.gameObject.activeInHierarchy) before.Add(c);
			activeField = value;
			if (isAsset) return;
			foreach (Component c in Subtree())
			{
				bool now = c.gameObject.activeInHierarchy;
				if (!now && before.Contains(c))
				{
					if (c.awoken && c.IsEnabled()) Engine.Call(c, "OnDisable");
				}
				else if (now && !before.Contains(c))
				{
					if (!c.awoken) { if (!Engine.building) Engine.Awake(c); }
					else if (c.IsEnabled()) Engine.Call(c, "OnEnable");
				}
			}
		}

		internal IEnumerable<Component> Subtree()
		{
			foreach (Component c in components.ToArray()) yield return c;
			foreach (Transform t in transform.children.ToArray())
				foreach (Component c in t.gameObject.Subtree()) yield return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		internal void SetAsset(bool asset)
		{
			if (isAsset == asset) return;
			isAsset = asset;
			if (asset) Engine.sceneObjects.Remove(this); else Engine.sceneObjects.Add(this);
			foreach (Transform t in transform.children) t.gameObject.SetAsset(asset);
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
		}

		// Destroys this object and its children now (OnDestroy for the awoken components when callbacks is set).
		internal void DestroyNow(bool callbacks)
		{
			if (destroyed) return;
			if (transform.parent != null) transform.parent.children.Remove(transform);
			foreach (Transform t in transform.children.ToArray()) t.gameObject.DestroyNow(callbacks);
			foreach (Component c in components.ToArray()) Component.Destroyed(c, callbacks);
			destroyed = true;
			Engine.sceneObjects.Remove(this);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			List<Component> added = new List<Component>();
			Component c = Add(type, added);
			Engine.Added(added);
			return c;
		}
		Component Add(Type type, List<Component> added)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && GetComponent(req) == null) Add(req, added);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			added.Add(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> r = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) r.Add((T)(object)c);
			return r.ToArray();
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform t in transform.children)
			{
				c = t.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(type);
				if (c != null && t.gameObject.activeInHierarchy) return c;
			}
			return null;
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!this || !activeInHierarchy) return;   // as in Unity: inactive objects get no messages
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c.destroyed) continue;
				MethodInfo m0 = Engine.FindMethod(c.GetType(), methodName, 0), m1 = Engine.FindMethod(c.GetType(), methodName, 1);
				MethodInfo m = value == null && m0 != null ? m0 : m1 ?? m0;
				object[] args = new object[0];
				if (m != null && m == m1)
				{
					Type p = m.GetParameters()[0].ParameterType;
					object arg = value == null && p.IsValueType ? Activator.CreateInstance(p) : value;
					if (arg != null && !p.IsInstanceOfType(arg))
					{
						Engine.Error("[error] SendMessage " + methodName + ": argument " + arg.GetType().Name + " does not fit " + p.Name + " on " + name);
						received = true;
						continue;
					}
					args = new[] { arg };
				}
				if (m == null) continue;
				received = true;
				Engine.Invoke(c, m, args);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Engine.Error("[error] SendMessage " + methodName + " has no receiver (" + name + ")");
		}

		// ---- finding ----
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.sceneObjects)
				if (go.activeInHierarchy && (go.name == name || (name.Contains("/") && go.Path() == name.TrimStart('/')))) return go;
			return null;
		}
		string Path() { return transform.parent == null ? name : transform.parent.gameObject.Path() + "/" + name; }

		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws for a tag not
		/// defined in the tag manager; FindGameObjectWithTag then gives null.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in Engine.sceneObjects) if (go.activeInHierarchy && go.tag == tag) r.Add(go);
			return r.ToArray();
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
	}
}
