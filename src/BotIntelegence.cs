/*
 * Drives one enemy bot through a two-level state machine. While free, it alternates between
 * standing idle and walking a loop of waypoints. After a fixed delay it turns armed, runs to a
 * randomly chosen hide point, and then trades between firing and hiding. Update moves the bot each
 * frame. Timers started in Start flip the states and the Animator bools that Update reads, so
 * those Animator parameters act as state shared by both.
 */
using UnityEngine;

public class BotIntelegence : MonoBehaviour 
{

	public GeneralStates CurrentGeneralStates;
	public FreeStates CurrentFreeState;
	public ArmedStates CurrentArmedState;
	public GameObject[] WalkPoints;
	public GameObject CurrentWalkPoint;

	public GameObject[] HidePoints;
	public GameObject CurrentHidePoint;


	public float MoveSpeed;
	public float currentSpeed;
	
	public Animator BotAnimator;
	public float distance;
	public int i; // walk point number
	public float speedRotation = 1.0f;
	public float distanceRotation = 0.5f;


	public float tick  = 5.0f;


	//Defolt Bots Activity

	//FreeState
	public Transform Locator;
	public bool idlebool;

	/// <summary>
	/// Distance at which a running bot counts as having arrived at its hide point.
	/// </summary>
	public float distanceHide = 3.5f;


	public enum GeneralStates
	{
		free,
		armed
	}

	public enum FreeStates
	{
		idle,
		walk
	}

	public enum ArmedStates
	{
		hide,
		runToHide,
		fire
	}
	// Use this for initialization
	void Start () 
	{
		CurrentGeneralStates = GeneralStates.free;
		CurrentFreeState = FreeStates.idle;
		CurrentArmedState =ArmedStates.hide;
		// Start needs at least two walk points: the bot is dropped onto point 0's x and z, keeps
		// its own height, and is turned to face point 1.
		CurrentWalkPoint = WalkPoints[0];
		transform.LookAt(WalkPoints[1].transform.position);
		transform.position = new Vector3(CurrentWalkPoint.transform.position.x,transform.position.y,CurrentWalkPoint.transform.position.z);

		// With tick at 5, the idle/walk toggle first fires after 0 to 10 seconds and repeats every
		// 0 to 25 seconds; the random values are drawn once per bot.
		InvokeRepeating("FreeIdleSwither",Random.value * tick * 2, Random.value * tick * 5);
		InvokeRepeating("FireHideSwitcher",Random.value*tick*2,Random.value*tick*2);
		// After 150 seconds the bot leaves the free states, and nothing in this class sets it
		// back.
		Invoke("SetToTrueArmoredState",150);
	}

	private void SetSpeed(float speed)
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	// Update is called once per frame
	void Update () 
	{ 
		if(CurrentGeneralStates == GeneralStates.free)
		{
			if(CurrentFreeState == FreeStates.walk)
			{
					SetSpeed(currentSpeed);
					BotAnimator.SetBool("runToHide",true);
			

					Locator.transform.LookAt(CurrentWalkPoint.transform.position);
					// Both rotations get the same 1-degree yaw offset, and Lerp clamps its factor
					// to 1, so once Time.time times speedRotation reaches 1 the bot takes the
					// Locator's facing outright each frame.
					transform.rotation = Quaternion.Lerp(
					transform.rotation*Quaternion.Euler(new Vector3(0,1,0)), Locator.transform.rotation*Quaternion.Euler(new Vector3(0,1,0)), Time.time*speedRotation);
					distance = Vector3.Distance(CurrentWalkPoint.transform.position, transform.position);
					if(distance <= distanceRotation)
					{
						i++;
						// Waypoints loop: with three points, i goes 0, 1, 2, then wraps to 0.
						if(i >(WalkPoints.Length -1)) 
						{
							i = 0;
						}
						Debug.Log("Bot walkd to point: "+i);
						CurrentWalkPoint = WalkPoints[i];
					}
			}
			else if(CurrentFreeState == FreeStates.idle)
			{
			}
		}
		//Steal intelegence
		else 
		if(CurrentGeneralStates == GeneralStates.armed)
		{
				BotAnimator.SetBool("armedBool",true);
					//Handle checkpointpoiters
					if(CurrentArmedState == ArmedStates.hide)
					{
						if(HidePoints.Length  > 0)
						{
							// CurrentHidePoint is set by SetToTrueArmoredState when it switches to
							// armed.
							distance = Vector3.Distance(CurrentHidePoint.transform.position, transform.position);	
							if(distance >= distanceHide)
							{
								BotAnimator.SetBool("runToHide",true);
								BotAnimator.SetBool("armedHideBool",false);
								BotAnimator.SetBool("idleBool",false);
								SetSpeed(currentSpeed*1.5f);
				
								Locator.transform.LookAt(CurrentHidePoint.transform.position);
								transform.rotation = Quaternion.Lerp(
									transform.rotation*Quaternion.Euler(new Vector3(0,1,0)), Locator.transform.rotation*Quaternion.Euler(new Vector3(0,1,0)), Time.time*speedRotation*3);
							
							}
							else if(distance < distanceHide)
							{
								// Within distanceHide the bot stops and switches to fire; because
								// this check runs every frame in the hide state, a hide set by
								// FireHideSwitcher while the bot is still this close turns back
								// into fire on the next frame.
								BotAnimator.SetBool("runToHide",false);
								BotAnimator.SetBool("armedHideBool",true);
								CurrentArmedState = ArmedStates.fire;
								BotAnimator.SetBool("fireBool",true);
							}
						}
						else
						{
							if(BotAnimator.GetBool("armedHideBool"))
							{
								SetSpeed(0);
							}
						}
					}
						
					
		}

	
	}

	private void SetToTrueArmoredState()
	{
		if(CurrentGeneralStates == GeneralStates.free)
		{
			CurrentGeneralStates = GeneralStates.armed;
			//set new startpoint
			if(HidePoints.Length > 0) CurrentHidePoint = HidePoints[Random.Range(0,HidePoints.Length)];
		}
	}

	public float GetDistance(float dist)
   {
		distance = Vector3.Distance(CurrentWalkPoint.transform.position, transform.position);
		return distance;
   }


	private void FreeIdleSwither()
	{
		if(CurrentGeneralStates == GeneralStates.free)
		{
		 // Whatever idleBool holds, the bot takes the opposite free state, so each call toggles
		 // between idle and walk.
		 idlebool =		BotAnimator.GetBool("idleBool");
		if(idlebool)
		{
			BotAnimator.SetBool("idleBool",false);
			CurrentFreeState = FreeStates.walk;
		}
		if(!idlebool)
		{
			BotAnimator.SetBool("idleBool",true);
			CurrentFreeState = FreeStates.idle;
		}
		}
	}

	private void FireHideSwitcher()
	{
			// With neither bool set this does nothing, so the first swap waits until Update
			// reaches a hide point and sets fireBool.
			if(BotAnimator.GetBool("fireBool"))
			{
				BotAnimator.SetBool("fireBool",false);
				BotAnimator.SetBool("armedHideBool",true);
				CurrentArmedState = ArmedStates.hide;
			}
			else if(BotAnimator.GetBool("armedHideBool"))
			{
				BotAnimator.SetBool("armedHideBool",false);
				BotAnimator.SetBool("fireBool",true);
				CurrentArmedState = ArmedStates.fire;
			}

		
	}
}
