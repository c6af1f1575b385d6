/*
 * Counts bots whose spine bone collider is inside this trigger. A bot that enters a point already
 * holding one is told to find another, but it is still counted. Leaving the trigger or calling
 * BotDeath lowers the count.
 */
using UnityEngine;

public class HidePoint : MonoBehaviour {
	
    public int botInHideCount;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collider)
	{
	    if(collider.gameObject.name == "Bip001 Spine")
	    {
	        if (botInHideCount>0) 
	        {
                collider.GetComponentInParent<EnemyController>().GetFreeHidePoint();
	        }            
	        botInHideCount++;
	    }
	}
	
   void OnTriggerExit(Collider collider)
	{
	    if(collider.gameObject.name == "Bip001 Spine")
	    {
            botInHideCount--;
	    }
	}

    public void BotDeath()
    {
        botInHideCount--;
    }
}
