/*
 * Drives one enemy bot through a free phase of walking between tagged waypoints or idling, then an
 * armed phase of running to a hide point and alternating between hiding and firing at the player,
 * and finally death, experience awards and removal. Awake collects and renames the waypoint and
 * hide point objects. Start finds the player camera and schedules three repeating calls that
 * toggle walk and idle, toggle hide and fire, and check the alert distance. Each LateUpdate turns
 * the state fields those calls and SetDamage set into animator parameters, NavMeshAgent
 * destinations and speed. SetDamage reads damageFrom, so DamageFrom must set a hit's source before
 * its damage arrives.
 */
using UnityEngine;


public class EnemyController : MonoBehaviour
{	
	public UnityEngine.NavMeshAgent BotNavAgent;
	/// <summary>
	/// alive runs the LateUpdate state machine; death stops it; bossStay only keeps the bot facing
	/// the player, and the condition in SetDamage kills it on any hit.
	/// </summary>
	public EnemyStates CurrentEnemyState;
	public GeneralStates CurrentGeneralStates;
	public FreeStates CurrentFreeState;
	public ArmedStates CurrentArmedState;
	/// <summary>
	/// With yes the bot never runs to a hide point; it only swaps between hide and fire where it
	/// stands.
	/// </summary>
	public Stationarys CurrentStatyonary;
    public GameObject[] WalkPoints;
    public GameObject CurrentWalkPoint;
    public GameObject[] HidePoints;
    /// <summary>
    /// Rebuilt from HidePoints on every GetFreeHidePoint call, so between calls it holds only the
    /// last snapshot.
    /// </summary>
    public System.Collections.Generic.List<GameObject> FreeHidePoints;
	public GameObject CurrentHidePoint;


	/// <summary>
	/// Scales the random delays and intervals set in Start; with 5, the walk/idle toggle first runs
	/// after 0 to 10 seconds and then repeats every 2 to 27 seconds.
	/// </summary>
	public float switchTick = 5f;
	/// <summary>
	/// Walking speed; running to a hide point uses twice this value.
	/// </summary>
	public float currentSpeed;
	[SerializeField]
	private bool death;
	public Animator BotAnimator;
    public Animator BotDissolveAnimator;
	public float distance;
	public int expiriencePointFromKill = 10;
	private int walkPointIndex;
	private float randX;
	private float randY;
	/// <summary>
	/// Seconds accumulated by Timer during live, non-flinching frames; OnceShot fires only once it
	/// exceeds fireRate, then resets it to 0.
	/// </summary>
	public float timer;
	/// <summary>
	/// Base damage; RandomSpreadShot draws realDamage within a fifth of it using integer division,
	/// so 10 gives Range(8, 12), which yields 8 to 11.
	/// </summary>
	public int toPlayerDamage = 10;
	public int Heals = 5;
	public float randRange = 0.5f;
	public float fireRate = 0.5f;
	public float fireTick = 10f;
	public float force = 10f;
	public GameObject Fire;
	public Transform Emiter;
	public Transform Player;
	public AudioSource EnemiFireAudio;
	public AudioClip FireSound;
	public AudioClip[] EnemyDeathSound;
	/// <summary>
	/// Head-shot XP multiplier: 10 XP times 1.5 floors to 15.
	/// </summary>
	public float BonusXPCoef = 1.5f;
    public float DistanceAlert = 50f;
	public bool EnemyDeath;
	public GameObject DecalsMetal;
	public GameObject metalHit;
	public GameObject bloodHit;
	/// <summary>
	/// Arrival radius used for both waypoints and hide points.
	/// </summary>
	public float distanceToPoint = 1f;
	public int realDamage;
	public string damageFrom;
	
	public enum EnemyStates
	{
		alive,
		death,
		bossStay
	};
	
	public enum GeneralStates
	{
		free,
		armed
	};
	
	public enum FreeStates
	{
		idle,
		walk
	};
	
	public enum ArmedStates
	{
		runToHide,
		hide,
		fire
	};

	public enum Stationarys
	{
		no,
		yes
	};

	public float CurrentAlertDistance;
	public float speed;


    /// <summary>
    /// Saved by SetDamage when a flinch sets the agent speed to zero, and restored by
    /// ResetHitAnimation one second later.
    /// </summary>
    private float speedBeforeHit;

    void Awake()
    {
        BotNavAgent = gameObject.GetComponent<UnityEngine.NavMeshAgent>();

        // The search runs once, so points tagged after Awake are never used; with no waypoints,
        // CurrentWalkPoint stays unassigned.
        WalkPoints = GameObject.FindGameObjectsWithTag("wayPoint");
        for (int i = 0; i < WalkPoints.Length; i++)
        {
            WalkPoints[i].name = "walkPoint_" + i;
        }
        if (WalkPoints.Length > 0)
        {
            CurrentWalkPoint = WalkPoints[Random.Range(0, WalkPoints.Length)];
        }
        HidePoints = GameObject.FindGameObjectsWithTag("hidePoint");
        for (int k = 0; k < HidePoints.Length; k++)
        {
            HidePoints[k].name = "hidePoint_" + k;
        }
    }

	void Start(){
		// The player is the object named "Main Camera"; the alert check and all aiming use its
		// position.
		Player = GameObject.Find("Main Camera").transform;
		BotAnimator.ForceStateNormalizedTime(UnityEngine.Random.Range(0f,1f));   // anim start randomener 
		EnemyDeath = false;
        // Called once directly so a bot that spawns within alert range arms at once, before the
        // repeating check's random delay.
        DistanceToAlert();

        InvokeRepeating("WalkIdleSwither", Random.value * switchTick*2, 2 + Random.value*switchTick*5);
        // With switchTick 5, fire/hide toggles begin after 2 seconds and repeat every 4 to 24
        // seconds.
        InvokeRepeating("FireHideSwitcher", 2f, 4 + Random.value*switchTick*4);
        InvokeRepeating("DistanceToAlert", Random.value *switchTick, Random.value*1);		
	}
	

	/// <summary>
	/// A point counts as free when its HidePoint botInHideCount is 0 or less.
	/// </summary>
	public void GetFreeHidePoint(){
		FreeHidePoints.Clear();
		for(int i=0; i<HidePoints.Length; i++){
			FreeHidePoints.Add(HidePoints[i]);
		}		
		for(int i=0; i<FreeHidePoints.Count; i++){
			if(FreeHidePoints[i].GetComponent<HidePoint>().botInHideCount > 0){
				FreeHidePoints.Remove(FreeHidePoints[i]);
				// Stepping back keeps the loop from skipping the element that shifts into the
				// removed slot.
				i--;
			}
		}
		// With every point taken, the bot shares any hide point.
		CurrentHidePoint = FreeHidePoints.Count > 0 ? FreeHidePoints[UnityEngine.Random.Range(0, FreeHidePoints.Count)] : HidePoints[UnityEngine.Random.Range(0, HidePoints.Length)];
		// A stationary bot hides where it stands; a mobile one runs to the chosen point.
		if(CurrentStatyonary == Stationarys.no){
			CurrentArmedState = ArmedStates.runToHide;
		}else{
			CurrentArmedState = ArmedStates.hide;
		}
	}	


	/// <summary>
	/// 1 makes the bot stationary and 0 makes it mobile; any other value leaves both state fields
	/// unchanged.
	/// </summary>
	public void SetStatyonaryType(int stat)
	{
		if(stat == 1)
		{
			CurrentStatyonary = Stationarys.yes;
			CurrentArmedState = ArmedStates.hide;			
		}
		else if(stat == 0)
		{
			CurrentStatyonary = Stationarys.no;
			CurrentArmedState = ArmedStates.runToHide;
			
		}	
	}

	void RandomDeathAnimations()
	{
		if(death == false)
		{
			// Integer Range excludes 3, so this picks index 0, 1 or 2.
			BotAnimator.SetInteger("other_death_index", UnityEngine.Random.Range(0, 3));
		}
	}
	
		/// <summary>
		/// The offsets fall in [-randRange, randRange]; OnceShot uses them for both the body jitter
		/// and the aim point.
		/// </summary>
		void RandomSpreadShot()
	{
		randX = UnityEngine.Random.Range(-randRange, randRange);
		randY = UnityEngine.Random.Range(-randRange, randRange);
		realDamage = UnityEngine.Random.Range(toPlayerDamage - toPlayerDamage/5,toPlayerDamage+toPlayerDamage/5);
	}
	

	/// <summary>
	/// Only ever arms a free bot; moving out of range never returns it to free, and an armed bot
	/// near the player keeps its own hide and fire cycle.
	/// </summary>
	void DistanceToAlert()
	{
		CurrentAlertDistance = Vector3.Distance(Player.transform.position, transform.position);		
		if(CurrentAlertDistance <= DistanceAlert)
		{
			// A bot armed by distance takes a free hide point to run to, as one armed by a shot does.
			SetToTrueArmoredState();
		}
	}
	

    private void DamageFrom(string from)
    {
        damageFrom = from;
    }

	/// <summary>
	/// Runs 3 seconds after a lethal hit.
	/// </summary>
	void Dissolve()
	{
        death = true;
        BotDissolveAnimator.SetTrigger("Dissolve");
	}

	void SetDamage(int damage)
	{
        if (damageFrom == "explosive")
        {
            // An explosive hit removes all remaining Heals, leaving 0 whatever the damage.
            Heals -= Heals;
        }
        else
        {
		    Heals -= damage;
		}
		// A hit arms a free bot with a free hide point, as the player's shot or the alert distance does.
		SetToTrueArmoredState();
		// A non-lethal hit makes the bot flinch. While hit_body is set, the LateUpdate live
		// branch, WalkIdleSwither and the hide-to-fire switch are paused until ResetHitAnimation.
		if(Heals > 0 && !death){
			speedBeforeHit = BotNavAgent.speed;
			BotAnimator.SetBool("hit_body", true);									
			BotNavAgent.speed = 0f;
			Invoke("ResetHitAnimation", 1f);
		}
		// A bot already in the death state skips this branch, so later hits only subtract Heals
		// and never repeat the kill.
		if((Heals <= 0 && CurrentEnemyState == EnemyStates.alive) || CurrentEnemyState == EnemyStates.bossStay)
		{
			if(EnemiFireAudio.audio.isPlaying)
			{
				EnemiFireAudio.audio.Stop();
			}
            Invoke("Dissolve", 3f);
			// A head shot counts toward both headshot tallies and gets bonus XP; HeadShotUI fires
			// the head death trigger half a second later.
			if(damageFrom == "head") //HEad shot
			{
				EnemyCollector.Instance.headhotCount += 1;
				MainGuiController.Instance.headshotcount++;
				MainController.Instance.AddExp(Mathf.FloorToInt(expiriencePointFromKill * BonusXPCoef));
				Invoke("HeadShotUI", 0.5f);
			}
			else
			{
				RandomDeathAnimations();
				CurrentEnemyState = EnemyStates.death;
				BotAnimator.SetTrigger("OtherDeath");
				MainController.Instance.AddExp(expiriencePointFromKill);
			}
			// After this kill's XP and headshot are in: the last kill ends the mission and rates its stars.
			BotKilled();
			
			// Needs at least one clip. With several clips the first entry is never chosen, because the
			// loop rerolls until the pick's index differs from it; entries holding the same clip end it too.
			int previous = 0;
			int pick = UnityEngine.Random.Range(0,EnemyDeathSound.Length);
			while (pick == previous && EnemyDeathSound.Length > 1)
            {
                pick = UnityEngine.Random.Range(0, EnemyDeathSound.Length);
            }						
			EnemiFireAudio.audio.PlayOneShot(EnemyDeathSound[pick]);
			
			// Stops movement and releases the hide point by decrementing its occupant count.
			BotNavAgent.enabled = false;
			CurrentHidePoint.GetComponent<HidePoint>().botInHideCount--;
			CurrentEnemyState = EnemyStates.death;
			death = true;
		}
	}

    void HeadShotUI()
    {
        GUISoundManager.Instance.PlayDoClick("headshot1");       
        // Needs an object named GUIController in the scene to receive the message.
        GameObject.Find("GUIController").SendMessage("HeadShotBotEmiter");
        BotAnimator.SetTrigger("HeadDeath");
        CurrentEnemyState = EnemyStates.death;
    }

    void ResetHitAnimation()
	{
		BotAnimator.SetBool("hit_body", false);
		BotNavAgent.speed = speedBeforeHit;
	}




	/// <summary>
	/// Wraps EnemyDeath.
	/// </summary>
	public bool enemyState
	{
		get{return this.EnemyDeath;}
		set{this.EnemyDeath = value;}
	}

	/// <summary>
	/// Only a free bot changes, so repeated calls leave an armed bot's hide point alone.
	/// </summary>
	public void SetToTrueArmoredState()
	{
		if(CurrentGeneralStates == GeneralStates.free)
        {
            CurrentGeneralStates = GeneralStates.armed;
            GetFreeHidePoint();
        }
    }

	/// <summary>
	/// WalkIdleSwither flips a mobile free bot between walk and idle by reading the animator's idle
	/// bool, and keeps a stationary bot idle. LateUpdate then resets the speed every frame from
	/// CurrentFreeState, so the 0.05 set here lasts one frame at most.
	/// </summary>
	void WalkIdleSwither()
	{
		if(CurrentEnemyState == EnemyStates.alive && !BotAnimator.GetBool("hit_body")){			
			if(CurrentGeneralStates == GeneralStates.free)
			{
                if (CurrentStatyonary == Stationarys.no)
                {
                    if (BotAnimator.GetBool("idle"))
                    {
                        speed = currentSpeed;
                        BotAnimator.SetBool("idle", false);
                        CurrentFreeState = FreeStates.walk;
                    }
                    else
                    {
                        BotAnimator.SetBool("idle", true);
                        CurrentFreeState = FreeStates.idle;
                        speed = 0.05f;
                    }
                }
                else if (CurrentStatyonary == Stationarys.yes)
                {
                    CurrentFreeState = FreeStates.idle;
                    if (!BotAnimator.GetBool("idle"))
                    {
                        BotAnimator.SetBool("idle", true);
                    }
                }
			}			
		}
	}
	
	/// <summary>
	/// Only swaps between hide and fire, so a bot still running to cover is unaffected until it
	/// arrives there.
	/// </summary>
	void FireHideSwitcher()
	{
		if(CurrentGeneralStates == GeneralStates.armed)
        {
            if (CurrentArmedState == ArmedStates.fire || (CurrentArmedState == ArmedStates.hide && !BotAnimator.GetBool("hit_body")))
            {
                if (CurrentArmedState == ArmedStates.fire)
                {
                    CurrentArmedState = ArmedStates.hide;
                    BotAnimator.SetBool("fire", false);
                    BotAnimator.SetBool("hide", true);
                }
                else if (CurrentArmedState == ArmedStates.hide)
                {
                    CurrentArmedState = ArmedStates.fire;
                    BotAnimator.SetBool("hide", false);
                    BotAnimator.SetBool("fire", true);
                    LookAtPlayerFire();
                }
            }
        }
    }

    void LookAtPlayerFire()
    {
        // LookRotation includes pitch, so the bot tilts toward a player above or below it.
        Vector3 lookDelta = Player.transform.position - transform.position;
        Quaternion toRotation = Quaternion.LookRotation(lookDelta);
        transform.rotation = toRotation;
    }

    void ResetRotationOnDeath()
    {
        if (CurrentEnemyState == EnemyStates.death)
        {
            // Zeroes the pitch so the body lies level. SetDamage(Heals) then subtracts the bot's
            // remaining Heals, leaving it at 0.
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
            SetDamage(Heals);
        }
    }

    void Timer()
    {
        // Adds the frame time in seconds.
        timer = timer + 1 * Time.deltaTime;
    }
	
    void LateUpdate()
    {
		// The animator bools are applied again every frame from the state fields, so the switchers
		// only need to change state.
		if(CurrentEnemyState == EnemyStates.alive && !BotAnimator.GetBool("hit_body"))
		{
			Timer();
			if(CurrentGeneralStates == GeneralStates.free)
			{
				if(CurrentFreeState == FreeStates.walk)
				{
					BotAnimator.SetBool("idle", false);
					BotAnimator.SetBool("walk", true);
					speed = currentSpeed;
					// The destination is set every frame; on arrival a random waypoint is chosen,
					// which may be the same one.
					BotNavAgent.SetDestination(CurrentWalkPoint.transform.position);
					distance = Vector3.Distance (transform.position, CurrentWalkPoint.transform.position);
					if(distance <= distanceToPoint){
						walkPointIndex = UnityEngine.Random.Range(0,WalkPoints.Length);
						if(walkPointIndex > WalkPoints.Length-1){ walkPointIndex=0;}
						CurrentWalkPoint = WalkPoints[walkPointIndex];
						BotNavAgent.SetDestination(CurrentWalkPoint.transform.position);
					}
				}
				else if(CurrentFreeState == FreeStates.idle)
				{
					BotAnimator.SetBool("idle", true);
					BotAnimator.SetBool("walk", false);
					speed = 0f;
				}
			}
			else if(CurrentGeneralStates == GeneralStates.armed)
			{				
				BotAnimator.SetBool("idle", false);
				BotAnimator.SetBool("walk", false);
				if(CurrentStatyonary == Stationarys.no){
					// Hide and fire disable the agent, so runToHide moves the bot only while the
					// agent is still enabled.
					if(CurrentArmedState == ArmedStates.runToHide && BotNavAgent.enabled){
						BotNavAgent.enabled = true;
						BotNavAgent.SetDestination(CurrentHidePoint.transform.position);
						distance = Vector3.Distance (transform.position, CurrentHidePoint.transform.position);
						if(distance > distanceToPoint){
							BotAnimator.SetBool("walk", false);
							BotAnimator.SetBool("hide", false);
							BotAnimator.SetBool("fire", false);
							BotAnimator.SetBool("run", true);
							speed = currentSpeed*2;
						}
						else if(distance <= distanceToPoint){
							// This replaces CurrentHidePoint, but the line below overrides the
							// runToHide state it sets. The bot stays where it arrived while
							// CurrentHidePoint names the new pick, which is the point decremented
							// on death.
							GetFreeHidePoint();
							BotAnimator.SetBool("run", false);
							speed = 0f;
							CurrentArmedState = ArmedStates.hide;
						}
					}
					else if(CurrentArmedState == ArmedStates.hide){							
							BotAnimator.SetBool("run", false);
							BotAnimator.SetBool("fire", false);							
							BotAnimator.SetBool("hide", true);
							speed = 0f;
							BotNavAgent.enabled = false;
							LookAtPlayerFire();
					}
					else if(CurrentArmedState == ArmedStates.fire){
							BotNavAgent.enabled = false;
							LookAtPlayerFire();						
							BotAnimator.SetBool("fire", true);			
							// Called every frame but limited by timer, so a fireRate of 0.5 gives
							// about two shots a second.
							OnceShot();			
							speed = 0f;
					}
				}else if(CurrentStatyonary == Stationarys.yes){					
					if(CurrentArmedState == ArmedStates.hide){							
							BotAnimator.SetBool("fire", false);							
							BotAnimator.SetBool("hide", true);
							speed = 0f;
							BotNavAgent.enabled = false;
							LookAtPlayerFire();	
					}
					else if(CurrentArmedState == ArmedStates.fire){
							BotNavAgent.enabled = false;
							LookAtPlayerFire();	
							BotAnimator.SetBool("hide", false);
							BotAnimator.SetBool("fire", true);			
							OnceShot();			
							speed = 0f;
					}				
				}				
			}
			
			// Speed reaches the animator and the agent only in the live branch.
			BotAnimator.SetFloat("speed",speed);	
			BotNavAgent.speed = speed;
		}else if(CurrentEnemyState == EnemyStates.death && !death){
			if(BotNavAgent.enabled){
				BotNavAgent.enabled = false;
			}
			BotAnimator.SetFloat("speed",0f);
			BotAnimator.SetBool("hide", false);
			BotAnimator.SetBool("fire", false);
			BotAnimator.SetBool("idle", false);
			BotAnimator.SetBool("walk", false);
			BotAnimator.SetBool("run", false);
			ResetRotationOnDeath();
		}else if(CurrentEnemyState == EnemyStates.bossStay){
			BotNavAgent.enabled = false;
			LookAtPlayerFire();
		}
	}

	/// <summary>
	/// The random rotation lasts only until the next LookAtPlayerFire replaces it. The ray aims at
	/// the player's position shifted by (randX, randY, 0). Effects are parented to the hit
	/// transform so they move with it.
	/// </summary>
	public void OnceShot(){	
		if(timer > fireRate)
		{
			RandomSpreadShot();
			Instantiate(Fire, Emiter.position, Emiter.transform.rotation);
			timer = 0f;
			transform.rotation = transform.rotation * Quaternion.Euler(new Vector3(Random.Range(-randX, randX), Random.Range(-randY, randY), 1f));				
			RaycastHit hit;
			Vector3 headTarget = Player.transform.position + new Vector3(randX,randY,0);
			Vector3 fwd = headTarget - Emiter.transform.position;
			if(Physics.Raycast(Emiter.transform.position,fwd,out hit))
			{
				GameObject instBloodMetalHit;
				Quaternion hitRotation = Quaternion.FromToRotation(Vector3.back, hit.normal);
				if(hit.collider.gameObject.tag == "Player")
				{
					instBloodMetalHit = Instantiate(bloodHit,hit.point, hitRotation) as GameObject;
				}
				else
				{
					instBloodMetalHit = Instantiate(metalHit,hit.point, transform.rotation) as GameObject;
					GameObject decalInst = Instantiate(DecalsMetal,hit.point, hitRotation) as GameObject;
					decalInst.transform.parent = hit.transform;
				}	
				instBloodMetalHit.transform.parent = hit.transform;
				// Only objects with a rigidbody receive damage, through SendMessage.
				if(hit.rigidbody)
				{ 
						hit.rigidbody.gameObject.SendMessage("GetDamage", realDamage); // for ui hp minus								
				}
			}
			EnemiFireAudio.audio.PlayOneShot(FireSound);
		}
	}

	/// <summary>
	/// Reports the kill to EnemyCollector and destroys the bot 6 seconds later.
	/// </summary>
	public void BotKilled()
	{
		CurrentEnemyState = EnemyStates.death;
		BotNavAgent.enabled = false;
		EnemyCollector.Instance.BotKilledNow();
		Invoke("DestroyEnemy",6f);		
	}

	public void DestroyEnemy()
	{		
		// Destroy takes effect at the end of the frame, so CancelInvoke still runs.
		Destroy(this.gameObject);
		CancelInvoke("DestroyEnemy");
	}
}
