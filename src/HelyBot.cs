/*
 * Runs the gun of a helicopter bot. Each frame it advances a shot timer, and while the main camera
 * is within DistanceAlert it fires at most once per fireRate seconds. A shot rolls a spread and a
 * damage value, spawns the muzzle fire and its sound, and raycasts toward the camera. It then
 * places hit decals and sends the damage to any rigidbody it struck. SetDamage lowers health and,
 * on death, grants experience and plays a death sound.
 */
using UnityEngine;

public class HelyBot : MonoBehaviour 
{

    [Tooltip("Particle of shoot")]
    public GameObject Fire;
    [Tooltip("Fire emiter")]
    public Transform Emiter;
    Transform Player;
    [Tooltip("Hely emiter audio source")]
    public AudioSource HelyFireAudio;
    [Tooltip("Fire emiter audio source")]
    public AudioSource EnemiFireAudio;
    [Tooltip("Sound of shoot")]
    public AudioClip FireSound;
    [Tooltip("Array of death sounds of unit")]
    public AudioClip[] EnemyDeathSound;

    [Tooltip("Decal of metal")]
	public GameObject DecalsMetal;
    [Tooltip("Hit Decal of metal")]
	public GameObject metalHit;
    [Tooltip("Blood Hit decal")]
	public GameObject bloodHit;
	
	[Tooltip("Real damage points")]
	public int realDamage;
	[Tooltip("Part of Body, witch unit by killed(head or torso)")]
	public string damageFrom;
	[Tooltip("Current distance from unit to player")]
	public float CurrentAlertDistance;
	
	
	float randX;
	float randY;
	float timer;
	 
	public float  speed;
 	float  speedBeforeHit;
	
	[Tooltip("Expirience from Kill this Unit")]
	public int expiriencePointFromKill = 10;
	
	[Tooltip("Tick For Calling Method")]
    public float switchTick = 5f;
	[Tooltip("Damage to Player from this unit")]
    public int toPlayerDamage = 10;
	[Tooltip("Health of this unit")]
    public int Heals = 5;
	[Tooltip("Spread of shooting")]
    public float randRange = 0.5f;
	[Tooltip("Fire rate")]
    public float fireRate = 0.5f;
	[Tooltip("Tick for call of Fire")]
    public float fireTick = 10f;
	[Tooltip("Points Multyplayer from head kill")]
    public float BonusXPCoef = 1.5f;
	[Tooltip("if Distance less then - unit see player")]
    public float DistanceAlert = 50f;


    void Start()
    {

        // The first call comes after 2 seconds. The repeat interval is fixed once, between 4 and 4
        // + 4*switchTick seconds, which is 4 to 24 with switchTick 5.
        InvokeRepeating("FireHideSwitcher", 2f, 4f + Random.value * switchTick * 4);
        // Shots aim at the main camera's transform, found by object name.
        Player = GameObject.Find("Main Camera").transform;
    }


    void DistanceChecker()
    {
        CurrentAlertDistance = Vector3.Distance(transform.position, Player.position);


        if (CurrentAlertDistance <= DistanceAlert)
        {
            OnceShot();
        }
    }

    void RandomSpreadShot()
    {
        randX = Random.Range(-randRange, randRange);
        randY = Random.Range(-randRange, randRange);
		
		// Integer Random.Range excludes its maximum, so with toPlayerDamage 10 the bounds are 8
		// and 12 and the damage is 8 to 11.
		realDamage = Random.Range(toPlayerDamage - (toPlayerDamage/5), toPlayerDamage + (toPlayerDamage/5));
		
    }


    void SetDamage(int damage)
    {
		// A bot already down takes no more hits, so its kill is paid and heard once.
		if (Heals <= 0) return;
		// An explosive source removes all remaining health, whatever the damage value.
		if(damageFrom == "explosive")
		{
			Heals -=Heals;
		}
		else
		{
       		Heals -= damage;
		}
		
        if (Heals <= 0)
        {
            BotKilled();
            // The firing audio is stopped first, and then the death clip plays as a one-shot on
            // the same audio.
            if (HelyFireAudio.audio.isPlaying)
            {
                HelyFireAudio.audio.Stop();
            }
			
			MainController.Instance.AddExp(expiriencePointFromKill);
			
			// Needs at least one death sound. With more than one, the pick is rerolled until its
			// index differs from the first entry's, so entries holding the same clip end it too.
			var soundDeathFirstIndex = 0;
            var soundDeath = Random.Range(0,EnemyDeathSound.Length);
			
			while(soundDeath == soundDeathFirstIndex && EnemyDeathSound.Length > 1)
			{
				soundDeath = Random.Range(0,EnemyDeathSound.Length);
			}
            HelyFireAudio.audio.PlayOneShot(EnemyDeathSound[soundDeath]);
			
		}  
    }

   
    void OnceShot()
    {
       // The timer grows by deltaTime in LateUpdate, so with fireRate 0.5 a shot goes out once
       // more than half a second has passed since the last one.
       if(timer > fireRate)
		   {
				RandomSpreadShot();
				
				Instantiate(Fire, Emiter.position, Emiter.transform.rotation);
				EnemiFireAudio.PlayOneShot(FireSound);
				
				timer = 0;

				// Each shot also tilts the bot by a random angle within the spread, plus one
				// degree about z, compounding onto its current rotation.
				transform.rotation = transform.rotation * Quaternion.Euler(new Vector3(Random.Range(-randX, randX), Random.Range(-randY, randY), 1));

				
				RaycastHit hit;
			
			    //Вычисляем направление ствола и пускампя луч в указанном направлении
			    var forward = Player.transform.position + new Vector3(randX,randY,0) - Emiter.transform.position;
			
			    if (Physics.Raycast(Emiter.transform.position, forward, out hit))
			    {
				    Debug.DrawLine(Emiter.position, hit.point, Color.red, 2, true);
			
				    GameObject decal;
			
				    //Определяем как именно отобразить последствия выстрела
				    Quaternion decalRotation = Quaternion.FromToRotation(Vector3.back, hit.normal);
		
				    if (hit.collider.gameObject.tag == "Player")
				    {
				       decal = Instantiate (bloodHit, hit.point, decalRotation) as GameObject;
				
				    }
				    else
				    {
				        decal = Instantiate(metalHit, hit.point, transform.rotation) as GameObject;

				        var metalDecalShoot = Instantiate(DecalsMetal, hit.point, decalRotation) as GameObject;
				        metalDecalShoot.transform.parent = hit.transform;
				    }
			
				    // Parenting keeps the decals on the struck object as it moves. The blood decal
				    // faces the surface normal, and the metal hit uses the bot's rotation.
				    decal.transform.parent = hit.transform;

						
				    // call damage on collided rigidbody
				    if (hit.rigidbody)
				    {
				        // Damage goes by message name, so a GetDamage method on the rigidbody's
				        // object receives it, as in HellyDamage.
				        hit.rigidbody.gameObject.SendMessage("GetDamage", realDamage);
				    }
			    }  
       }
   }

   

		
       void FireHideSwitcher()
        {
        }
	
	   void Timer()
	   {
		timer = timer + 1 * Time.deltaTime;
   		}
	
	   void LateUpdate ()
       {
	      Timer();
          DistanceChecker();
      }
	
	public void BotKilled()
    {
    }
}
