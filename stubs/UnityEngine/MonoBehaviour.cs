// Stand-in for the Unity engine: MonoBehaviour (print, Invoke, coroutines) and the yield instructions.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
			if (m == null) { Engine.Error("[error] Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."); return; }
			Engine.AddTimer(this, methodName, time, repeatRate < 0f ? -1f : repeatRate, () =>
			{
				object r = Engine.Invoke(this, m, new object[0]);
				if (r is IEnumerator) StartCoroutine((IEnumerator)r);
			});
		}
		public void CancelInvoke() { Engine.timers.RemoveAll(t => ReferenceEquals(t.owner, this) && t.name != null); }
		public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => ReferenceEquals(t.owner, this) && t.name == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = value == null ? Engine.FindMethod(GetType(), methodName, 0) : Engine.FindMethod(GetType(), methodName, 1);
			if (m == null) { Engine.Error("[error] Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator e = Engine.Invoke(this, m, value == null ? new object[0] : new[] { value }) as IEnumerator;
			return e == null ? null : StartCoroutine(e, methodName);
		}
		/// <summary>
		/// Nothing checks whether the owner's GameObject is active, so the routine starts anyway;
		/// Unity refuses, logs that the coroutine couldn't be started because the game object is
		/// inactive, and returns null.
		/// </summary>
		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			Coroutine co = new Coroutine { owner = this, routine = routine, methodName = methodName };
			Engine.coroutines.Add(co);
			Engine.Step(co);
			return co;
		}

		public void StopCoroutine(string methodName) { Stop(co => co.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Stop(co => co.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Stop(co => co == routine); }
		public void StopAllCoroutines() { Stop(co => true); }
		void Stop(System.Predicate<Coroutine> which)
		{
			foreach (Coroutine co in Engine.coroutines.ToArray())
				if (ReferenceEquals(co.owner, this) && which(co)) { co.done = true; Engine.coroutines.Remove(co); }
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waiting;
		internal bool done;
		internal int frame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
