/*
 * Destructible scene object: damage lowers its health, and when health reaches zero it spawns
 * debris, an optional explosion and sound, then removes itself.
 */
using UnityEngine;

public class BlastedObject : MonoBehaviour
{
    public GameObject DestructionSoundPrefab;
    public GameObject DebrissParticle;
    public GameObject RigidDebriss;
    public Transform emiter;
    public GameObject explosion;
    public int heals;
    public bool explosive;
    public bool isSound;
    public bool isRigid = true;
	// Use this for initialization
    void Start()
    {
        // The spawn point falls back to the object's own transform when none is assigned.
        if (emiter == null)
        {
            emiter = transform;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {

	}
    void GetDamage(int damage)
    {
        // A broken object takes no more hits during the 0.1 s before its removal.
        if (heals <= 0) return;
        heals -= damage;
        // Example: heals 10 with hits of 4 goes to 6, then 2, then -2, and the break happens on
        // the third hit.
        if (heals <= 0)
        {
            if (isRigid)
            {
              
                Instantiate(RigidDebriss, emiter.transform.position, Quaternion.identity);
            }

            if (explosive)
            {
                Instantiate(explosion, emiter.transform.position, emiter.transform.rotation);
            }
            Instantiate(DebrissParticle, emiter.transform.position , emiter.transform.rotation);
            if (isSound)
            {
                Instantiate(DestructionSoundPrefab);
            }
            Destroy(this.gameObject, 0.1f);
        }
    }
    void OnDetonatorForceHit()
    {
    }
}
