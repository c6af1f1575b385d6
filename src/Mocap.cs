/*
 * Intro effect that keeps spawning holes at random spots, with sound, sparks and camera shake, up
 * to MaxCount. After that it shows a label once and loads a named level two seconds later.
 */
using UnityEngine;

public class Mocap : MonoBehaviour
{
    public GameObject holePref;
    public float[] LmaxRminAncor;

    public GameObject soundPref;
    public GameObject sparkles;

    public Transform root;

    public int count;

    private int appearCount;

    public Animator CameraAnimator;

    public string LevelName;

    public dfLabel apear;
    public float tick = 1f;

    public int MaxCount = 5;

	void Start () 
    {
        // The first call comes after a random delay under one second, then repeats at Random.value
        // × tick, drawn once, for example 0.4 s with tick 1.
        InvokeRepeating("HoleApear", Random.value, Random.value * tick);
      
	}
	
	// Update is called once per frame
	void Update () 
    {

	}
    void HoleApear()
    {
        if (MaxCount > count)
        {
            // Entries 0 and 1 are the half-width and half-height of the spawn area, so the array
            // needs at least two.
            Vector3 pos = new Vector3(Random.Range(-LmaxRminAncor[0], LmaxRminAncor[0]), Random.Range(-LmaxRminAncor[1], LmaxRminAncor[1]), 0);
            Vector3 rot = new Vector3(0, 0, Random.Range(-80, 80));
            var rotation = Quaternion.Euler(rot);
            GameObject hole = Instantiate(holePref, pos, rotation) as GameObject;
            hole.transform.parent = root;
            hole.GetComponent<dfTextureSprite>().BringToFront();
            Instantiate(soundPref, pos, Quaternion.identity);
            Instantiate(sparkles, pos, rotation);

            CameraAnimator.SetBool("shake", true);
            count++;
        }
        else if (appearCount < 1)
        {
            Apear();
        }

    }


    void LoadLevel()
    {
        Application.LoadLevel(LevelName);
    }
    void Apear()
    {
        appearCount++;
        apear.Opacity = 1;
        Invoke("LoadLevel", 2);
    }
    public void ShakeEnd()
    {
        CameraAnimator.SetBool("shake", false);
    }
    public void Reset()
    {
        GameObject[] holes = GameObject.FindGameObjectsWithTag("metal");
        foreach (GameObject hole in holes)
        {
            DestroyImmediate(hole);
            count = 0;
        }
    }
}
