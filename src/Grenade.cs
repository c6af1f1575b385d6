/*
 * Throws itself forward and slightly upward on spawn, then after 2.5 seconds alerts enemies,
 * spawns the detonator effect and removes itself.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {
	
	public GameObject Detonator;
	
	void Start () {
		rigidbody.AddForce(transform.forward*25, ForceMode.Impulse);
		rigidbody.AddForce(transform.up*2, ForceMode.Impulse);
		Invoke("Explosion",2.5f);
	}
	
	void OnCollisionEnter (Collision collision) {
	}
	
	void Explosion () 
	{   
		 EnemyCollector.Instance.AlertForEnemy();
		
		Instantiate(Detonator, transform.position,transform.rotation);
		
		Destroy(gameObject, 0.1f);
	}

}
