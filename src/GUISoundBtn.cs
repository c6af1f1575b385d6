using UnityEngine;

public class GUISoundBtn : MonoBehaviour {
	public string click;
	// Use this for initialization
	void Start () {
		}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Plays the clip named by click; an unmatched name plays nothing.
	/// </summary>
	public void DoClick(){
		GUISoundManager.Instance.PlayDoClick(click);
		}
	
	}
