/*
 * Flies the helicopter at constant speed from its spawn position to the scene object named
 * HellyPoint, while turning it toward the player and wobbling the Helyroll child. A coroutine
 * advances the shared fraction fracJourney, and FixedUpdate reads the same fraction to pick its
 * aim point.
 */
using UnityEngine;
using System.Collections;

public class HelicopterController : MonoBehaviour 
{

    [SerializeField]
	private Transform Helyroll;
	
	private Vector3 startpos;
	private float startTime;
	private float distCovered;
	private float fracJourney;
	
	private GameObject player;
	private Transform topoint;
	
	[SerializeField]
    public float speed = 5f;
	[SerializeField]
    private float journeyLength = 10f;
	
	
	
	// Use this for initialization
	void Start () 
	{
		topoint = GameObject.Find("HellyPoint").transform;
		
		player = GameObject.FindGameObjectWithTag("Player");
        startTime = Time.time;
        startpos = transform.position;
		
		StartCoroutine(MoveHeleic());
	}
	
	
	void FixedUpdate () 
	{
		
		var aimPoint = Vector3.Lerp(startpos,player.transform.position, fracJourney);
		transform.LookAt(aimPoint);

		
		
		
		Helyroll.transform.localPosition = Vector3.one * Mathf.Sin(Time.time);
		Helyroll.transform.localEulerAngles = Vector3.one*Mathf.Cos(Time.time)*7;
	}
	
	IEnumerator MoveHeleic()
	{
		while (transform.position != topoint.position)
		{
			distCovered = (Time.time - startTime) * speed;
		 	// With speed 5 and journeyLength 10 the fraction reaches 1 after two seconds; Lerp
		 	// clamps values above 1, so the position lands on the target and the loop ends.
		 	fracJourney = distCovered / journeyLength;
		    transform.position = Vector3.Lerp(startpos, topoint.transform.position, fracJourney);
			
			yield return null;
			
		}
	}
}
