/*
 * Component holding a public index; its Start and Update do nothing.
 */
using UnityEngine;

public class GunBornController : MonoBehaviour {

	public int index;
	
	void Start () {
			
	}
	
	void Update () {
	
	}
}
