// Stand-in for the Unity engine: Object (name, Instantiate as a deep clone, Destroy, null semantics, finding objects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Writes the bare type name, as in "Cube (GameObject)"; Unity includes the namespace, as
		/// in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// ---- Instantiate ----
		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> comps = new List<Component>();
			GameObject root = CloneTree(go, null, map, comps);
			root.name = go.name + "(Clone)";
			foreach (var kv in map)
			{
				Component src = kv.Key as Component;
				if (src != null && !(src is Transform)) CopyFields(src, kv.Value, map);
			}
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			Engine.Added(comps);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> comps)
		{
			GameObject c = new GameObject(src.name);
			c.tag = src.tag; c.layer = src.layer;
			c.activeField = src.activeField;
			map[src] = c;
			map[src.transform] = c.transform;
			c.transform.SetLocal(src.transform, parent);
			foreach (Component sc in src.components)
			{
				if (sc is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(sc.GetType(), true);
				Behaviour sb = sc as Behaviour;
				if (sb != null) ((Behaviour)cc).enabledField = sb.enabledField;
				c.Attach(cc);
				map[sc] = cc;
				comps.Add(cc);
			}
			foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, c.transform, map, comps);
			return c;
		}

		// Copies what Unity serializes: public or [SerializeField] fields; references inside the clone are remapped.
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object v;
					if (CopyValue(f.GetValue(src), map, out v)) f.SetValue(dst, v);
				}
		}

		static bool CopyValue(object v, Dictionary<Object, Object> map, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; if (map.TryGetValue(o, out m)) result = m; return true; }
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; if (CopyValue(a.GetValue(i), map, out e)) n.SetValue(e, i); }
				result = n; return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v, n = (IList)Activator.CreateInstance(t);
				foreach (object x in l) { object e; CopyValue(x, map, out e); n.Add(e); }
				result = n; return true;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t))
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, map);
				result = n; return true;
			}
			return false;
		}

		// ---- Destroy ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			Engine.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) go.DestroyNow(true);
			else if (c != null)
			{
				// A Transform takes its whole GameObject with it here; Unity refuses to destroy a
				// Transform component and logs an error saying to destroy the GameObject instead.
				if (c is Transform) { c.gameObject.DestroyNow(true); return; }
				c.gameObject.components.Remove(c);
				Component.Destroyed(c, true);
			}
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component != null ? ((Component)target).gameObject : null);
			// A non-root object silently marks its root as persistent here; Unity logs a warning
			// that DontDestroyOnLoad only works for root GameObjects or components on them.
			if (go != null) go.transform.root.gameObject.persistent = true;
		}

		// ---- finding ----
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in FindObjectsOfType(type)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> r = new List<Object>();
			foreach (Component c in Engine.AllComponents())
				if (type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) r.Add(c);
			if (type == typeof(GameObject))
				foreach (GameObject go in Engine.sceneObjects) if (go.activeInHierarchy) r.Add(go);
			return r.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
	}
}
