using UnityEngine;

public class ButtonLevelIs : MonoBehaviour 
{
    GameObject Co;
    public string Level;
	// Use this for initialization
	void Start () 
    {
	
	}

    
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    /// <summary>
    /// Requires a scene object named "MainController". SetNextlevel receives Level as a number.
    /// </summary>
    private void OnMouseDown()
    {
        Co = GameObject.Find("MainController");
        Co.SendMessage("SetNextlevel", int.Parse(Level)); 
        }
}
