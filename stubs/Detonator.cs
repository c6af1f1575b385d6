// Stand-in for the Detonator explosion package: on Start it hits every body within radius once
// (OnDetonatorForceHit), pushes the loose ones away, plays its sound and is gone after 3 s.
using System.Collections.Generic;
using UnityEngine;

public class Detonator : MonoBehaviour
{
	public float radius = 10f;
	const float Push = 10f;   // impulse at the centre, falling to 0 at the radius

	void Start()
	{
		HashSet<GameObject> hit = new HashSet<GameObject>();
		foreach (Collider c in Physics.OverlapSphere(transform.position, radius))
		{
			Rigidbody body = c.attachedRigidbody;
			GameObject target = body != null ? body.gameObject : c.gameObject;
			if (!hit.Add(target)) continue;
			target.SendMessage("OnDetonatorForceHit", SendMessageOptions.DontRequireReceiver);
			if (body != null && !body.isKinematic)
			{
				Vector3 away = body.transform.position - transform.position;
				float falloff = 1f - Mathf.Clamp01(away.magnitude / radius);
				body.AddForce(away.normalized * Push * falloff, ForceMode.Impulse);
			}
		}
		Engine.Out.WriteLine("[sound] explosion");
		Destroy(gameObject, 3f);
	}
}
