/*
 * Tracks the helicopter's life points. At half life it shows smoke and an explosion once. At zero
 * it crashes: the flight and firing scripts stop, physics takes over, a reward and experience are
 * granted, and six seconds later the parent object is replaced by a burned wreck. When the player
 * dies it stops the flight and firing scripts too.
 */
using UnityEngine;

public class HellyDamage : MonoBehaviour 
{

    [SerializeField]
	private HelyBot HelyBotScript;
	
	[SerializeField]
	private HelicopterController HelicopterControllerScript;

    private int startlife;
	
	
	public HelyBot HelyBot;
	public bool damaged = false;
    private bool destroyed = false;

    public GameObject smoke;

    public AudioClip ExplosionSound;
    public GameObject Explosion;
    AudioSource Asource;
	
	[SerializeField]
	private GameObject Parent;

    [SerializeField]
    private GameObject BurnedItem;

    [SerializeField]
    private int LifePoints = 100;
    [SerializeField]
    private int expiriencePointFromKill = 1500;

    Rigidbody rigid;
    HelicopterController helycontroler;

	void Start () 
	{

        GunController.OnIsDiedPlayer += OnDiedPlayer;
        startlife = LifePoints;
		smoke.SetActive(false);
		
		
		rigid = GetComponent<Rigidbody>();
		helycontroler = Parent.GetComponent<HelicopterController>();
		
		Asource = GetComponent<AudioSource>();
        
    }

    /// <summary>
    /// HelyBot sends a GetDamage message carrying its rolled damage to any rigidbody its ray hits.
    /// </summary>
    void GetDamage(int damage)
    {
        LifePoints -= damage;
        // This uses integer half, so with 100 starting points the smoke appears at 50 or below;
        // one large hit can trigger this and the crash in the same call.
        if (LifePoints <= startlife / 2 && !damaged)
        {
            Instantiate(Explosion, transform.position, Quaternion.identity);
            Asource.PlayOneShot(ExplosionSound);
            damaged = true;
            smoke.SetActive(true);
        }

        // Clamping lets the zero test catch overkill: 30 points left and a 40 hit gives -10, which
        // is clamped to 0.
        LifePoints = Mathf.Max(0, LifePoints);

        if (LifePoints == 0 && !destroyed)
        {
            destroyed = true;
			GetGift.Instance.GetGiftNow();
			GunController.OnIsDiedPlayer -= OnDiedPlayer;
            Instantiate(Explosion,transform.position, Quaternion.identity );
            helycontroler.enabled = false;
            HelyBot.enabled = false;

            rigid.useGravity = true;
            rigid.isKinematic = false;

            // Each component lies between 0 and 1, so the push never points along a negative axis.
            Vector3 direction = new Vector3(Random.value, Random.value, Random.value);
            rigid.AddForce(direction * 250);
            Asource.PlayOneShot(ExplosionSound);
			
			HelyMaster.Instance.Destroyhelly();
			
            Invoke("DestroiHely", 6);
			
			MainController.Instance.AddExp(expiriencePointFromKill);
			
        }
    }
	
	void OnDiedPlayer()
	{
		helycontroler.enabled = false;
		HelyBot.enabled = false;
	}

	// Removed without being downed, as when its mission is left, it stops listening too.
	void OnDestroy()
	{
		GunController.OnIsDiedPlayer -= OnDiedPlayer;
	}
	
    void DestroiHely()
    {
        Asource.PlayOneShot(ExplosionSound);
        Instantiate(Explosion, transform.position, Quaternion.identity);
        Destroy(Parent);
        Instantiate(BurnedItem, transform.position, transform.rotation);
    }



}
