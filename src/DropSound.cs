using UnityEngine;

public class DropSound : MonoBehaviour {
    public AudioClip[] dropSound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter(Collision collision)
    {
        // The integer Range excludes its maximum, so every clip can be picked. At least one clip
        // is required.
        int randomize = Random.Range(0, dropSound.Length);
        audio.PlayOneShot(dropSound[randomize]);
    }
}
