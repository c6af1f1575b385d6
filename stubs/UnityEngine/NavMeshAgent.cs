// Stand-in for the Unity engine: NavMeshAgent, walking straight to its destination each frame.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 destination;
		bool hasDestination;

		/// <summary>
		/// Always true, straight-line walking; Unity plans a navmesh path, may return false.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
			return true;
		}

		internal void Step(float dt)
		{
			if (!hasDestination) return;
			Vector3 to = destination - transform.position;
			float step = speed * dt;
			if (to.magnitude <= step) { transform.position = destination; hasDestination = false; return; }
			Vector3 dir = to.normalized;
			transform.position += dir * step;
			Vector3 flat = new Vector3(dir.x, 0f, dir.z);
			if (flat != Vector3.zero) transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}
