using UnityEngine;

public class DeleteByAnim : MonoBehaviour {
    public GameObject ObjectDestroy;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Destroys ObjectDestroy, which can be a different object from this one.
    /// </summary>
    public void DestroyGO()
    {
        Destroy(ObjectDestroy);
    }
}
