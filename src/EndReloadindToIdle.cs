using UnityEngine;

public class EndReloadindToIdle : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Both methods forward to GunController.Instance, which must exist when they are called.
    /// </summary>
    public void RToIdleAnims()
    {
        GunController.Instance.EndRelodingToIdle();
    }
    public void EndShotingAnimation()
    {
        GunController.Instance.ShotingEndAnimation();
    }
}
