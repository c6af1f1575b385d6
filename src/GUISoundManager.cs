/*
 * Keeps one audio manager that survives scene loads. It switches between menu and game music by
 * muting one source, and plays clips from the sounds array by name. Callers such as GUISoundBtn
 * reach it through the static Instance. A lookup plays every clip whose name matches, and plays
 * nothing for an unknown name. The music choice is read again from the musicBool preference after
 * each level load.
 */
using UnityEngine;
using System.Collections; 

public class GUISoundManager : MonoBehaviour {
	public static GUISoundManager Instance;
	public AudioClip[] sounds;
	public AudioSource MenuMusicSource;
	public AudioSource GameMusicSource;
	public AudioSource voiceSource;
	
	public AudioSource GUISoundSource;

	public bool played = false;
	
	void Awake() { 
		
		// A later copy destroys itself so that Instance keeps pointing at the first manager.
		if (Instance){
			Destroy(gameObject);
			}
		else{
			Instance = this; 
			}
		
		DontDestroyOnLoad(transform.gameObject);
		}
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	public void PlayMusic(){
		// A musicBool of 2 plays music and 1 mutes both sources; any other value leaves the mute
		// states as they are. A GunBorn object in the scene selects game music over menu music.
		if(PlayerPrefs.GetInt("musicBool") == 2){
			if(GameObject.Find("GunBorn")){
				if(GameMusicSource.audio.mute){
				MenuMusicSource.audio.mute = true;
				GameMusicSource.audio.mute = false;
				}
			}
			else{
				if(MenuMusicSource.audio.mute){
				GameMusicSource.audio.mute = true;
				MenuMusicSource.audio.mute = false;
				}
			}
		}
		else if(PlayerPrefs.GetInt("musicBool") == 1){
			GameMusicSource.audio.mute = true;
			MenuMusicSource.audio.mute = true;
			}
		}
	
	void OnLevelWasLoaded(int level) {
		PlayMusic();
		}
	
	public void PlayDoClick(string name){
	
		for(int i = 0; i<sounds.Length; i++){
			if(sounds[i].name == name){
				GUISoundSource.audio.PlayOneShot(sounds[i]);

				
				
				}
			
			}
		
		}
	
	public void DoVoice(string name){
	
		for(int i = 0; i<sounds.Length; i++){
			if(sounds[i].name == name){
				// If the voice source is busy, a coroutine plays the clip after waiting for the
				// length of the source's assigned clip.
				if(!voiceSource.audio.isPlaying)
				voiceSource.audio.PlayOneShot(sounds[i]);
				else
				StartCoroutine(PlayVoice(i));
				
				
				
				
				}
			
			}
		
		}
	
	public void PlaySoundOnce(string name){
	
		for(int i=0; i<sounds.Length; i++){
			if(sounds[i].name == name){
				GUISoundSource.audio.PlayOneShot(sounds[i]);
				
				
				
				
				}
		
			}
		}
	
	public IEnumerator PlayVoice(int ind){
	
		yield return new WaitForSeconds(voiceSource.audio.clip.length);
		voiceSource.audio.PlayOneShot(sounds[ind]);
		
		}
	
	public IEnumerator Play(int ind){
	
		yield return new WaitForSeconds(GUISoundSource.audio.clip.length);
		GUISoundSource.audio.PlayOneShot(sounds[ind]);
		}
	
	public void DoSoundZerroVolume(){
	
		GameMusicSource.audio.mute = true;
		}

	
	// Update is called once per frame
	void Update () {
		}
	
	
}
