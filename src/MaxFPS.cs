/*
 * Sets the target frame rate when enabled, then disables itself.
 */
using UnityEngine;


public class MaxFPS : MonoBehaviour
{
	public int maxFPS = 60;

	
	void OnEnable()
	{
		Application.targetFrameRate = maxFPS;
		enabled = false;
	}

}
