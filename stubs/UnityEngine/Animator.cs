// Stand-in for the Unity engine: Animator (parameters; a host-set table maps them to states, events and enabled flags).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal Animator animator;
		/// <summary>
		/// True here when any mapped state with this name has its parameter set and its delay
		/// passed, so several names can match at once; Unity checks only the one current state of
		/// the layer.
		/// </summary>
		public bool IsName(string name) { return animator != null && animator.InState(name); }
	}

	public class Animator : Behaviour
	{
		[Serializable] public class StateMap { public string parameter, stateName; public float delay; }
		[Serializable] public class EventMap { public string parameter, methodName; public float afterSeconds; }
		[Serializable] public class EnabledMap { public string parameter; public Behaviour target; public bool enabledWhileSet; }

		[SerializeField] List<StateMap> states = new List<StateMap>();
		[SerializeField] List<EventMap> events = new List<EventMap>();
		[SerializeField] List<EnabledMap> enabledMaps = new List<EnabledMap>();
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		readonly HashSet<string> triggers = new HashSet<string>();
		readonly Dictionary<string, float> setSince = new Dictionary<string, float>();

		// ---- host side ----
		public void MapState(string parameter, string stateName, float delay = 0f)
		{
			states.Add(new StateMap { parameter = parameter, stateName = stateName, delay = delay });
		}
		// A null parameter: the default clip's event, after afterSeconds from the animator's enabling.
		public void MapEvent(string parameter, float afterSeconds, string methodName)
		{
			events.Add(new EventMap { parameter = parameter, afterSeconds = afterSeconds, methodName = methodName });
		}
		public void MapEnabled(string parameter, Behaviour target, bool enabledWhileSet)
		{
			enabledMaps.Add(new EnabledMap { parameter = parameter, target = target, enabledWhileSet = enabledWhileSet });
			target.enabled = IsSet(parameter) == enabledWhileSet;
		}

		// ---- game side ----
		public void SetBool(string name, bool value) { Set(name, value); }
		public bool GetBool(string name) { object v; return values.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetInteger(string name, int value) { Set(name, value); }
		public int GetInteger(string name) { object v; return values.TryGetValue(name, out v) && v is int ? (int)v : 0; }
		public void SetFloat(string name, float value) { Set(name, value); }
		public float GetFloat(string name) { object v; return values.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void SetTrigger(string name)
		{
			if (states.Exists(m => m.parameter == name))
				foreach (string t in new List<string>(triggers))
					if (t != name && states.Exists(m => m.parameter == t)) { triggers.Remove(t); Changed(t, true, false); }
			triggers.Add(name);
			Changed(name, false, true);   // a fired trigger always (re)starts its state and events
		}
		public void ResetTrigger(string name)
		{
			if (triggers.Remove(name)) Changed(name, true, false);
		}
		/// <summary>
		/// The layer index is ignored here, while Unity returns the state of the given layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { animator = this }; }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which moves the current state to the given
		/// normalized time.
		/// </summary>
		public void ForceStateNormalizedTime(float normalizedTime) { }

		// ---- inside ----
		void Set(string name, object value)
		{
			bool was = IsSet(name);
			values[name] = value;
			Changed(name, was, IsSet(name));
		}

		bool IsSet(string name)
		{
			if (triggers.Contains(name)) return true;
			object v;
			if (!values.TryGetValue(name, out v)) return false;
			if (v is bool) return (bool)v;
			if (v is int) return (int)v != 0;
			return (float)v != 0f;
		}

		void Changed(string name, bool was, bool now)
		{
			if (was == now) return;
			if (now)
			{
				setSince[name] = Time.time;
				foreach (EventMap e in events)
					if (e.parameter == name) Fire(e);
			}
			foreach (EnabledMap m in enabledMaps)
				if (m.parameter == name && m.target) m.target.enabled = now == m.enabledWhileSet;
		}

		// The default clip plays when the animator is enabled: its events are mapped with no parameter.
		void OnEnable()
		{
			foreach (EventMap e in events)
				if (e.parameter == null) Fire(e);
		}

		void Fire(EventMap e)
		{
			string method = e.methodName;
			Engine.AddTimer(this, null, e.afterSeconds, -1f, () => { if (gameObject.activeInHierarchy) gameObject.SendMessage(method); });
		}

		internal bool InState(string stateName)
		{
			foreach (StateMap m in states)
				if (m.stateName == stateName && IsSet(m.parameter) && Time.time - setSince[m.parameter] >= m.delay - 1e-4f) return true;
			return false;
		}
	}
}
