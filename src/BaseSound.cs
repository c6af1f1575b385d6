/*
 * Plays the supplied clip as a one-shot on this object's audio source, but only when the supplied
 * name matches this object's name.
 */
using UnityEngine;


public class BaseSound : MonoBehaviour {

    public BaseSound()
    {
        Sound = null;
        Namesound = "someseng";
    }


    public BaseSound(AudioClip sound, string namesound)
    {
        this.Sound = sound;
        this.Namesound = sound.name;
    }

    protected AudioClip Sound { set; get; }
    protected string Namesound { set; get; }

    public void PlaySound(AudioClip ownclip, string ownname)
    {
        if(ownname == name)
            audio.PlayOneShot(ownclip);
        // Logs on every call, whether or not the names matched.
        Debug.Log("playoneshot");
    }
    public void Destructor()
    { }
}
