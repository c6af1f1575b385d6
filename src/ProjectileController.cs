using UnityEngine;

public class ProjectileController : MonoBehaviour 
{

    public GameObject sparkle;
	public AudioClip sound;
	// Use this for initialization
	void Start () 
    {
	}
	
	void Awake()
	{
		// Set in Awake so the shot is already moving at 1000 units/s along its forward axis in its
		// first physics step.
		rigidbody.velocity = transform.TransformDirection(Vector3.forward * 1000) ;
	}

	// Update is called once per frame
	void Update () 
    {
	
	}

	void OnCollisionEnter(Collision collision)
	{
		
		foreach (ContactPoint contact in collision.contacts)
		{
			Debug.DrawLine (contact.point, contact.point + contact.normal, Color.green, 2.0f);
			// The spark always uses the first contact point, and the projectile is destroyed in
			// the first pass of the loop, which ends there, so one spark spawns per hit.
			Instantiate (sparkle, collision.contacts [0].point, Quaternion.identity);
			Destroy (gameObject);
			break;
		}
	}
}
