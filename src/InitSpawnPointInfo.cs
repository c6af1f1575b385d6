/*
 * Carries three public integer fields and no behaviour of its own.
 */
using UnityEngine;



	public class InitSpawnPointInfo : MonoBehaviour
	{

	    public int Stationarys;
		public int full;
		public int primacy;
		
			
		void Start()
		{
		}
		void Update ()
		{
		}
	}
