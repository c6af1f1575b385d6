/*
 * Runs the player's weapon and player state: raycast firing with random spread and damage, ammo
 * and reload, aim zoom, grenades, medkits, health and game end, plus sideways movement of a pivot.
 * Awake registers the singleton, copies damage and capacity from MainController and pushes ammo
 * and health to the GUI by SendMessage. A press calls MakeShot, which fires once through OnceShot,
 * starts a Semi burst of repeated OnceShot calls, or in Auto leaves Update to call OnceShot every
 * frame while the button is held. OnceShot always checks the timer against fireRate, so fireRate
 * limits every regime. Spread grows with SpreadMutyPlayer and drops back to 1 in Update once 80%
 * of fireRate passes without a drag.
 */
using UnityEngine;
using System.Collections;

public class GunController : MonoBehaviour {
	
	/// <summary>
	/// GunType picks per-weapon branches: Sniper drives the scope panel and low look sensitivity,
	/// and MachineGun ties auto fire to the rotator animation and spawns a sound object instead of
	/// playing a clip.
	/// </summary>
	public enum GunType{HandWaepon,Sniper,MachineGun}
	public enum FireRegime{Semi,Auto,Once}
	public enum GameState{go,end,pause}
	public enum SilenceType{Standart,Silence}
		
	public static GunController Instance;
	private GameObject GrenadePrefab;
	public float smoothTime=0.3f;
	private Transform rotPoint;
	private float yVelocity;
	private float rotPointX;
	/// <summary>
	/// Only x is used: it is the target that Update eases rotPoint toward.
	/// </summary>
	Vector3 toPoint;
	/// <summary>
	/// Lateral slot, kept in -1..1 by the move methods.
	/// </summary>
	private int movepoint=0;
	
	private Rigidbody grenade;
	private bool getGrenade=false;

	private float CurrentZoom=0;
	
	public GunType TypeOfGun;
	/// <summary>
	/// OnceShot refuses to fire while this is Silence.
	/// </summary>
	private SilenceType CurrentSilenceType;
	
	public int toEnemydamage=60;
	public int ShellsInPack=30;
	public int PlayerHealth=15;
	public int MaxShellsInPack=30;
	public float randRange=0.02f;
	
	public float aimSpreadCoef=0.1f;
	public float notAimSpreadCoef=0.3f;
	/// <summary>
	/// Multiplies how far SpreadMutyPlayer widens the spread; MakeZoom switches it between
	/// aimSpreadCoef and notAimSpreadCoef.
	/// </summary>
	public float SpreadCoef;
	
	private float randX;
	private float randY;
		 
	public GameObject Fire;
	public Rigidbody Projectile;
	public Transform Emiter;
	public GameObject metalHit;
	public GameObject brickHit;
	public GameObject woodHit;
	public GameObject paperHit;
	public GameObject glassHit;
	public GameObject bloodHit;
	public AudioSource GunFired;
	public AudioSource ReloadSoundEmiter;
	
	public Transform ShellDropEmiter;
	public GameObject FireSoundPrefab;
	
	public AudioClip FireGun;
	public AudioClip ReloadindSound;
	public AudioClip DropShels;
	public AudioClip MisFire;
	
	public GameObject DecalsMetal;
	public GameObject DecalsConcrete;
	public GameObject DecalsPaper;
	public GameObject DecalsBlood;
	private GameObject bulett;
	
	/// <summary>
	/// Used as a divisor: damage varies by ±toEnemydamage/DamageRandomPercent with integer
	/// division, e.g. 60/10 = 6.
	/// </summary>
	public int DamageRandomPercent=10;

	/// <summary>
	/// True while the shoot button is held: set by MakeShot, cleared on release and when the pack
	/// empties.
	/// </summary>
	public bool NotReleaseShootBtn;
	
	public bool AutomaticEnable=false;
	public bool SemiEnable=false;
	
	/// <summary>
	/// Shots left in a Semi burst.
	/// </summary>
	public int semiCounter=0;
	
	
	public FireRegime Regime;
	
	/// <summary>
	/// Active minimum seconds between shots, copied from autoTime, semiTime or onceTime by
	/// FireRateCalculate.
	/// </summary>
	public float fireRate;
	public float Firerate=0.5f;
	public float autoTime=0.3f;
	public float semiTime=1.0f;
	public float onceTime=1.5f;
	
	public Animator GunAnimator;
	public Animator CameraAnimator;
	public dfPanel CrossFire;
	
	public Camera MainCamera;
	public Rigidbody DropShellPrefab;
	
	public float force=10;
	/// <summary>
	/// Seconds since the last shot; OnceShot resets it to 0.
	/// </summary>
	private float timer;
	private Rigidbody dropShell;
	
	/// <summary>
	/// Spread multiplier: +1 per shot and per moving drag update, reset to 1 when idle; it also
	/// sizes the crosshair.
	/// </summary>
	public float SpreadMutyPlayer;
	
	public dfPanel DemagePanel;
	
	public dfPanel SniperAim;
	
	public bool GameEnded=false;
	public bool winis=true;
	public bool fromAimToreload;
	
	public int realDamage;
	
	public delegate void OnDiedPlayer();
	public static event OnDiedPlayer OnIsDiedPlayer;
	
	public int dragFingerIndex = -1;
	
	public string GameTime;
	float detailTime;
	
	public GameState CurrentGameState;
	public GameObject MetallImpactSoundGO;
	
	
	public bool move=false;
	public float moveD=0;
	
	[Header ("Only for Machine Gun For Now")]
	
	public Animator MachineGunRotator;
	public AudioClip RotateMinigun;
	public AudioSource RotateEmiter;
	
	private static int workState;
	private GameObject HelyHit;
	
	void Awake()
	{
		if(Instance)
		{
			Destroy(gameObject);
		}else{
			Instance=this;
		}
		// Weapon data is loaded before the GUI push so the ammo shown matches MainController's
		// capacity.
		GetCurrenWeaponInfo();
		SetVariablesToGUI();
		
		CrossFire=GameObject.Find("CrossFirePanel").GetComponent<dfPanel>();
		CrossFire.Opacity=1;
		DemagePanel=GameObject.Find("DamagePanel").GetComponent<dfPanel>();
		SniperAim=GameObject.Find("SniperAimPanel").GetComponent<dfPanel>();
		GunTypeSetup();
		NotReleaseShootBtn=false;
		DemagePanelActivate(false);
		SniperPanelOnOff(false);

		// Starting at fireRate makes timer > fireRate true after the first frame, so the first
		// shot isn't delayed.
		timer=fireRate;	
		CurrentGameState=GameState.go;
		
		
		if(Regime==FireRegime.Auto)
		{
			MainGuiController.Instance.HasRegime(true);
		}else{
			MainGuiController.Instance.HasRegime(false);
		}
}
	void GetCurrenWeaponInfo()
	{
		//Current Modern Weapon data
		toEnemydamage=MainController.Instance.Damage;
		ShellsInPack=MainController.Instance.Capacity;
		MaxShellsInPack=ShellsInPack;
		//Current Modern Weapon data
	}
	
	void Start () 
	{
		HelyHit=Resources.Load("particle_metal_Hely",typeof(GameObject))as GameObject;
		GrenadePrefab=Resources.Load("Grenade",typeof(GameObject))as GameObject;
		//Current Modern Weapon data
		GetCurrenWeaponInfo();
		SetVariablesToGUI();	
		if(TypeOfGun==GunType.Sniper)
		{
			MainController.Instance.FindZoomCamera();
		}
		rotPoint=GameObject.Find("RotPoint").transform;
		// Remembers the starting x as the centre that MoveCurrent offsets from.
		rotPointX=rotPoint.position.x;
		toPoint.x=rotPointX;
	}
	void OnLevelWasLoaded(int level)
	{
		SetVariablesToGUI();
		MainGuiController.Instance.GrenadeState();
	}
	void SetVariablesToGUI()
	{
		GameObject.Find("GUIController").SendMessage("SetShelsInPack",ShellsInPack);
		GameObject.Find("GUIController").SendMessage("SetPlayersHealth",PlayerHealth);
	}
	public void EndGame()
	{
		CurrentGameState=GameState.end;
		GameStateEndPanel();
	}
	public void PauseGame()
	{
		CurrentGameState=GameState.pause;
	}
	void SniperPanelOnOff(bool on)
	{
		if(TypeOfGun==GunType.Sniper)
		{
			if(on)
			{
				SniperAim.IsEnabled=true;
				SniperAim.IsVisible=true;
				MainController.Instance.ZoomSliderActivate(true);
			}else{
				SniperAim.IsEnabled=false;
				SniperAim.IsVisible=false;
				MainController.Instance.ZoomSliderActivate(false);
			}
		}
	}

	void GunTypeSetup()
	{
	
		if(TypeOfGun==GunType.Sniper)
			{	
				Debug.Log("This is a sniper gun");
							
			}else if(TypeOfGun==GunType.HandWaepon)
				{
					Debug.Log("This is a hand weapon");	
				}
	}
//Player state part
	public void DemagePanelActivate(bool active)
	{
		DemagePanel.IsEnabled=active;
		DemagePanel.IsVisible=active;
	}
	
	public void PlayerStateLable(bool win)
	{
			winis=win;
	}
	
	public void GameStateEndPanel()
	{
		MainGuiController.Instance.EndGameState(winis);
		MainController.Instance.EndfGameState(winis);
	}
//end state	
	void Update () 
	{
		//Smooth Change of Rotpoint
		float newX =Mathf.SmoothDamp(rotPoint.transform.position.x,toPoint.x,ref yVelocity,smoothTime); 
       	 // Only x is eased; y and z keep their current values, and yVelocity carries SmoothDamp's
       	 // velocity between frames.
       	 rotPoint.transform.position = new Vector3 (newX, rotPoint.position.y, rotPoint.position.z);  
       	//Smooth Change of Rotpoint
		
		if (CurrentGameState==GameState.go)
		{
		// Timer only runs in the go state, so pause and end freeze the cooldown.
		timer += 1*Time.deltaTime;
			
		// Auto fire is driven here each frame; OnceShot's own timer check keeps it to one shot per
		// fireRate.
		if(AutomaticEnable)
		{
			if(NotReleaseShootBtn)
			{	if(TypeOfGun==GunType.MachineGun)
				{
					if(MachineGunRotator.GetCurrentAnimatorStateInfo(0).IsName("work"))
					{
					OnceShot();	
					}
				}else{
					OnceShot();					
				}
				
			}
		}else if(!NotReleaseShootBtn)
			{
			}
		
			// E.g. fireRate 0.3: 0.24 s after the last shot, with no drag under way, spread resets
			// to 1 and stays there each frame.
			if(timer>fireRate*0.8f&&!move)
			{
				SpreadShotNormalize();	
			}
		}
	}
	void LateUpdate()
	{
		CrossFireScale();
		
		// The sniper overlay is shown exactly while the main camera is disabled; SniperPanelOnOff
		// does nothing for other guns.
		if(MainCamera.enabled)
		{	
		SniperPanelOnOff(false);
		}else if(!MainCamera.enabled){ 
		SniperPanelOnOff(true);
		}
	}
	
	public void FireRateCalculate(int value)
	{
		// 0 selects Once, 1 selects Auto; any other value keeps the current Regime, which the
		// second block then applies, so Semi is only applied if Regime already holds it.
		if(value==0)
		{
			Regime=FireRegime.Once;
		}else if(value==1)
		{
			Regime=FireRegime.Auto;
		}
		if(Regime==FireRegime.Auto)
		{
			fireRate=autoTime;
			AutomaticEnable=true;
			SemiEnable=false;
		}else if(Regime==FireRegime.Semi)
		{
			fireRate=semiTime;
			AutomaticEnable=false;
			SemiEnable=true;
		}else if(Regime==FireRegime.Once)
		{
			fireRate=onceTime;
			AutomaticEnable=false;
			SemiEnable=false;
		}
	}
	
	void RandomSpreadShot()
	{
	
	// Random.Range on ints excludes the top, so 60 damage with divisor 10 gives 54..65.
	realDamage=Random.Range(toEnemydamage-(toEnemydamage/DamageRandomPercent),(toEnemydamage+(toEnemydamage/DamageRandomPercent)));

	GunAnimator.SetBool("ShotingBool",true);
	// Half-width is randRange·(1 + SpreadMutyPlayer·SpreadCoef), using the multiplier before this
	// shot's increment: 0.02, 1 and 0.3 give ±0.026.
	randX=Random.Range(-(randRange+randRange*SpreadMutyPlayer*SpreadCoef),randRange+randRange*SpreadMutyPlayer*SpreadCoef);
	randY=Random.Range(-(randRange+randRange*SpreadMutyPlayer*SpreadCoef),randRange+randRange*SpreadMutyPlayer*SpreadCoef);
	//Spread ++
			SpreadMutyPlayer+=1;
	}
	void CrossFireScale()
	{
		// Side is 32 + 2·(int)multiplier, e.g. multiplier 5 gives 42.
		CrossFire.Height=32+((int)SpreadMutyPlayer*2);
		CrossFire.Width=32+((int)SpreadMutyPlayer*2);
	}
	void OnDrag( DragGesture gesture )
	{
	FingerGestures.Finger finger = gesture.Fingers[ 0 ];
		if(gesture.Phase==ContinuousGesturePhase.Started)
		{
		moveD=gesture.DeltaMove.magnitude;
		move=true;
		dragFingerIndex=finger.Index;
		}
		if( gesture.Phase == ContinuousGesturePhase.Updated )
		{
			// The clamp comes before the ±1, so the value can sit at 0 or 33 until the next update
			// clamps it again.
			SpreadMutyPlayer=Mathf.Clamp(SpreadMutyPlayer,1f,32f);
			if(finger.IsMoving)
			{
			SpreadMutyPlayer+=1; 	
			}else{
			SpreadMutyPlayer-=1;
			}
			
		}
		
		 // Clearing move lets Update's idle spread reset work again.
		 if( gesture.Phase == ContinuousGesturePhase.Ended|| gesture.Phase == ContinuousGesturePhase.None )
		{
			move=false;
			dragFingerIndex=-1;
		}
	}
	void SpreadShotNormalize()
	{
	SpreadMutyPlayer=1;
	}
	
	public void MakeShot()
	{
		//This is for Minigun for MashineGun stupid animation made
		if(TypeOfGun==GunType.MachineGun)
		{
			MachineGunRotator.SetTrigger("On");
			StartCoroutine("FadeOut");
		}
		//This is for Minigun for MashineGun stupid animation made
		ShotingEndAnimation();
		NotReleaseShootBtn=true;
		//play misfire effect sound
		if(ShellsInPack==0&&!ReloadSoundEmiter.isPlaying)
		{
			ReloadSoundEmiter.audio.PlayOneShot(MisFire);		
		}
		
		
		//shot regime choose
		
		if(Regime==FireRegime.Once)
		{
		OnceShot();
		}else if(Regime==FireRegime.Semi)
		{
			SemiShot();
		}else if(Regime==FireRegime.Auto)
		{}
	}
	public void ShotingEndAnimation()
    	{
    		GunAnimator.SetBool("ShotingBool",false);
    	}
    	public void OnceShot()
		{
		
		// Fires only when fireRate has passed, ammo remains, the game hasn't ended and the gun
		// isn't Silence; any other call does nothing, including a Semi repeat that arrives too
		// early, which also doesn't count toward the burst.
		if ((timer > fireRate)&&ShellsInPack > 0&&!GameEnded&&CurrentSilenceType!=SilenceType.Silence)
		{
				EnemyCollector.Instance.AlertForEnemy();
				RandomSpreadShot();
				//muzzle flash
				Instantiate(Fire,Emiter.position,Emiter.transform.rotation);
				timer = 0;
				RaycastHit hit;
				var fwd = transform.TransformDirection(Vector3.forward);
				GameObject decClone,decalClone;			
				// The spread offset is added in world x/y to the ray origin; the direction stays
				// the gun's forward.
				Vector3 ray=new Vector3(randX,randY,0);
				if(Physics.Raycast(transform.position+ray,fwd, out hit))
				{	
					// Turns effects so their back axis lies along the surface normal.
					Quaternion hitrot = Quaternion.FromToRotation(Vector3.back, hit.normal);
					// The collider's tag picks the impact particles and decal; body parts, Terror
					// and Hely get no decal.
					if(hit.collider.gameObject.tag=="metal")
					{
						decClone=Instantiate(metalHit,hit.point,hitrot)as GameObject;
						decalClone=Instantiate(DecalsMetal,hit.point,hitrot)as GameObject;
						//Make Impact Sound
						Instantiate(MetallImpactSoundGO,hit.point,transform.rotation);
					}else if(hit.collider.gameObject.tag=="wood")
					{
						decClone=Instantiate(woodHit,hit.point,hitrot)as GameObject;
						decalClone=Instantiate(DecalsMetal,hit.point,hitrot)as GameObject;
					}else if(hit.collider.gameObject.tag=="concrete")
					{
						decClone=Instantiate(brickHit,hit.point,hitrot)as GameObject;
						decalClone=Instantiate(DecalsConcrete,hit.point,hitrot)as GameObject;
					}else if(hit.collider.gameObject.tag=="glass")
					{
						decClone=Instantiate(glassHit,hit.point,hitrot)as GameObject;
						decalClone=Instantiate(DecalsMetal,hit.point,hitrot)as GameObject;
					}else if(hit.collider.gameObject.tag=="paper")
					{
						decClone=Instantiate(paperHit,hit.point,hitrot)as GameObject;
						decalClone=Instantiate(DecalsPaper,hit.point,hitrot)as GameObject;
					}else if(hit.collider.gameObject.tag=="Terror")
					{
						decClone=Instantiate(bloodHit,hit.point,hitrot)as GameObject;
						decalClone=null;
					}else if(hit.collider.gameObject.tag=="Hely")
					{
						decClone=Instantiate(HelyHit,hit.point,hitrot)as GameObject;
						decalClone=null;
						//Make Impact Sound
						Instantiate(MetallImpactSoundGO,hit.point,transform.rotation);
					
					}else if(hit.collider.gameObject.tag=="head")
					{
					// A sniper head shot hides the game GUI panels and spawns a bullet told its
					// distance to the hit object.
					if(TypeOfGun==GunType.Sniper)
					{
					
					BulletCamera(false);
					bulett=Resources.Load("Bulett")as GameObject;
					GameObject clone=Instantiate(bulett,Emiter.position,Emiter.transform.rotation)as GameObject;
					
					float distance=Vector3.Distance(Emiter.position,hit.collider.gameObject.transform.position);
					
					clone.GetComponent<TestBulettTimeShift>().SetDistance(distance);
					}
					decClone=Instantiate(bloodHit,hit.point,hitrot)as GameObject;
					decalClone=null;
					}else if(hit.collider.gameObject.tag=="torso")
					{
						decClone=Instantiate(bloodHit,hit.point,hitrot)as GameObject;
						decalClone=null;
					}else if(hit.collider.gameObject.tag=="Target")
					{
						decClone=Instantiate(metalHit,hit.point,hitrot)as GameObject;
						decalClone=Instantiate(DecalsMetal,hit.point,hitrot)as GameObject;
						//Make Impact Sound
						Instantiate(MetallImpactSoundGO,hit.point,transform.rotation);
					}else{
						decClone=Instantiate(metalHit,hit.point,transform.rotation)as GameObject;
						decalClone=Instantiate(DecalsMetal,hit.point,hitrot)as GameObject;
					}
					// Parenting to the hit transform makes the effects follow a moving target.
					decClone.transform.parent=hit.transform;
					if(decalClone!=null)
					{
						decalClone.transform.parent=hit.transform;
					}

					// Damage goes only to a hit rigidbody whose own tag is in this list; a
					// collider with no rigidbody gets effects only.
					if(hit.rigidbody!=null)
					{
						if(hit.rigidbody.tag=="Destructable"||hit.rigidbody.tag=="head"||hit.rigidbody.tag=="torso"||hit.rigidbody.tag=="Target"||hit.rigidbody.tag=="Hely")
						{
					
					hit.rigidbody.gameObject.SendMessage("GetDamage",realDamage);
						}
						
					}
				
				}
				// Ammo is spent whether or not the ray hit anything.
				ShellsInPack -= 1;
				GameObject.Find("GUIController").SendMessage("SetShelsInPack",ShellsInPack);
				dropShell=Instantiate(DropShellPrefab,ShellDropEmiter.position,transform.rotation)as Rigidbody;
				dropShell.rigidbody.AddForce(Vector3.right*100);
		
				// An empty pack releases the held button so Auto stops; ReloadingQuestion only
				// re-rolls spread and bumps the multiplier.
				if(ShellsInPack==0)
				{
						ReloadingQuestion();
						NotReleaseShootBtn=false;
					
				}	
				if(TypeOfGun==GunType.MachineGun)
				{
					Instantiate(FireSoundPrefab,Emiter.position,Emiter.rotation);
					
				}
				else if(TypeOfGun!=GunType.MachineGun)
				{
					GunFired.audio.PlayOneShot(FireGun);
				}
				
			// SemiShot sets 3 and repeats every 0.4 s; each shot that fires counts down, and at 0
			// the repeating invoke is cancelled.
			if(semiCounter>0)
			{
			semiCounter--;
			}
			if(semiCounter==0)
			{ 
			CancelInvoke("OnceShot");
			
			}
			if(semiCounter<0)
			{
			semiCounter=0;
			}
		}
		
	}
	public void BulletCamera(bool enable)
	{
			// Shows or hides both the weapon GUI and the game panel together.
			dfPanel gamePanel=GameObject.Find("GamePanel").GetComponent<dfPanel>();
			MainController.Instance.GameGUNGUI.IsEnabled=enable;
			MainController.Instance.GameGUNGUI.IsVisible=enable;
			gamePanel.IsEnabled=enable;
			gamePanel.IsVisible=enable;
			
	}
	public void SemiShot()
	{
		semiCounter=3;
	Debug.Log("User Make a Semi Shots");
		InvokeRepeating("OnceShot",0,0.4f);
	}
	

//shot regime choose
	public void RealiseShootButton()
	{
	//Additional function for MachineGun animatio	
	NotReleaseShootBtn=false;
		// The machine gun spins down its rotator and fades its rotation sound.
		if(TypeOfGun==GunType.MachineGun)
		{
			MachineGunRotator.SetTrigger("Off");
		StartCoroutine("FadeIn");	
		}
	
		//Additional function for MachineGun animatio	
	}	
	
	void RotateFadeOut(bool outF)
	{
		if(outF)
		{
			// With t = 1 Lerp returns its end value, so the volume jumps straight to 0 or 1.
			RotateEmiter.volume=Mathf.Lerp(1,0,1);
		}else{
			{
				RotateEmiter.volume=Mathf.Lerp(0,1,1);
			}
		}
	}
	IEnumerator FadeIn()
	{
	// Lowers volume by 0.15 each frame: 1, 0.85 … 0.1, then stops, leaving about 0.1.
	float volume=1;
		while(volume>=0)
		{ 
		RotateEmiter.volume=volume;
		yield return null;
		volume-=0.15f;
		}
	}
	IEnumerator FadeOut()
	{
	// Raises volume by 0.15 each frame: 0, 0.15 … 0.9, then stops at 0.9.
	float volume=0;
		while(volume<1)
		{ 
		RotateEmiter.volume=volume;
		yield return null;
		volume+=0.15f;
		}
	}
	void ReloadingQuestion()
	{
		RandomSpreadShot();
	}
		
	public void ReloadGun()
    {	
    	// Only starts a reload when the pack isn't full; the refill itself happens in
    	// EndRelodingToIdle.
    	if(ShellsInPack<MaxShellsInPack)
    	{	
    		ReloadSoundEmiter.PlayOneShot(ReloadindSound);
    		CameraAnimator.SetBool("Camerazoom",false);
    		GunAnimator.SetBool("ReloadingBool",true);
    		//semi regime clear
    		semiCounter=0;
			// Stops any Semi burst that is still running so it can't fire during the reload.
			CancelInvoke("OnceShot");
		}
    }
	public void EndRelodingToIdle()
    {
    	GunAnimator.SetBool("ReloadingBool",false);
    	// Moves timer back by one fireRate, which only blocks the next shot if no more than
    	// 2·fireRate has passed since the last one.
    	timer-=fireRate;
    	CrossFire.Opacity=1f;
    	ShellsInPack=MaxShellsInPack;
    	SetVariablesToGUI();
    	// ReloadGun turned zoom off, so MakeZoom turns it back on here for a player who was
    	// aiming.
    	if(fromAimToreload)
    	{
    		MakeZoom();
    	}
    }
    public void MakeZoom()
    {
    	// The animator's Camerazoom bool is the source of truth for toggling aim on or off.
    	if(!CameraAnimator.GetBool("Camerazoom"))
    	{	CrossFire.Opacity=0f;
    		CameraAnimator.SetBool("Camerazoom",true);
			SpreadCoef=aimSpreadCoef;
			if(TypeOfGun==GunType.Sniper)
			{
			TBOrbit.Instance.pitchSensitivity=0.5f;
			TBOrbit.Instance.yawSensitivity=0.5f;
			}else if(TypeOfGun!=GunType.Sniper)
			{
			TBOrbit.Instance.pitchSensitivity=5f;
			TBOrbit.Instance.yawSensitivity=5f;
			}
    		fromAimToreload=true;
    	}else{
    		CrossFire.Opacity=1f;
    		CameraAnimator.SetBool("Camerazoom",false);
    		fromAimToreload=false;
    		SpreadCoef=notAimSpreadCoef;
    		TBOrbit.Instance.pitchSensitivity=5f;
    		TBOrbit.Instance.yawSensitivity=5f;
    	}
    }
    public void MakeGrenadeDrop()
    {
		// Slot 0 holds grenades; its count is saved and the GUI updated after each throw.
		if(ItemStore.Instance.AdditionalItem[0].Capacity>0)
		{
	
		Instantiate(GrenadePrefab,transform.position,MainCamera.transform.rotation);	
		ItemStore.Instance.AdditionalItem[0].Capacity--;	
		GUISoundManager.Instance.PlayDoClick("throw_granade");
		ItemStore.Instance.SaveItemsParameters();
		MainGuiController.Instance.GrenadeState();
		}
    }
    public void UseFirsAidMedKitPack()
		{	
		// Slot 1 holds medkits, and its Damage field is the heal amount; at full health nothing is
		// used, but the GUI state still refreshes.
		if(ItemStore.Instance.AdditionalItem[1].Capacity>0)
		{
		
		if(Instance.PlayerHealth!=100)
			{
		ItemStore.Instance.AdditionalItem[1].Capacity--;
		GUISoundManager.Instance.PlayDoClick("medikit01");
		Instance.PlayerHealth+=ItemStore.Instance.AdditionalItem[1].Damage;
		// E.g. 80 + 30 = 110 is capped to 100.
		if(Instance.PlayerHealth>100)Instance.PlayerHealth=100;
		ItemStore.Instance.SaveItemsParameters();
		MainGuiController.Instance.SetPlayersHealth(Instance.PlayerHealth);
		}
		MainGuiController.Instance.MedKitState();
		}
		}
	
	public void GetDamage(int damage)
	{
		
		DemagePanelActivate(true);
		PlayerHealth-=damage;
		GUISoundManager.Instance.DoVoice("hit_to_armor01");
		// Clamp with the value as its own top only floors it at 0: 10 − 15 = −5 becomes 0.
		PlayerHealth=Mathf.Clamp(PlayerHealth,0,PlayerHealth);
		
		// Death freezes firing, marks a loss, stops the enemies and shows the end screen.
		if(PlayerHealth<=0)
		{
		GameEnded=true;
		Debug.Log("Player Died");	
		PlayerStateLable(false);
		StopAllEnemy();
		CurrentGameState=GameState.end;
		GameStateEndPanel();
		}
	SetVariablesToGUI();			
	// The damage overlay hides 2 seconds after the last hit: each hit drops the hide still pending.
	CancelInvoke("OffDamegePanel");
	Invoke("OffDamegePanel",2);
	}
	public void StopAllEnemy()
		{
		// The null check skips the event when nothing is subscribed.
		if(OnIsDiedPlayer!=null)
		{
		OnIsDiedPlayer();
		}
		EnemyCollector.Instance.SetEnemyDie();
		//Stop All Bots
	}
	void OffDamegePanel()
	{
		DemagePanelActivate(false);
		CancelInvoke("OffDamegePanel");
	}
	public void PlayerMoveLeft()
	{
	movepoint-=1;
	// Clamped to -1..1, so repeated presses past the edge do nothing.
	movepoint=Mathf.Clamp(movepoint,-1,1);
	MoveCurrent();
	}
	public void PlayerMoveRight()
	{
	movepoint+=1;
	movepoint=Mathf.Clamp(movepoint,-1,1);
	MoveCurrent();
	}
	
	public void MoveCurrent()
	{
		// Slots −1, 0 and 1 map to x offsets of −2, 0 and +2 from the start; Update eases rotPoint
		// to the new x.
		if(movepoint==0)
		{
			MainGuiController.Instance.UnHideLeftRight();
			toPoint.x=rotPointX;
		
		}else if(movepoint==1)
		{
			MainGuiController.Instance.HideRight();
			toPoint.x=rotPointX+2;
		}else if(movepoint==-1)
		{
			MainGuiController.Instance.HideLeft();
			toPoint.x=rotPointX-2;
		}
	
	}
}
