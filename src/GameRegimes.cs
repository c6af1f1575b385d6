/*
 * Holds the scene's play mode and runs its timed mode. When a scene starts in askRegime, Awake
 * freezes time and shows the mode menu. ChoisePassive or ChoiseActive then set the mode, swap
 * which target set is live, hide the menu and restore the saved time scale. In Active mode, Update
 * counts activCountdown down and ends the game through GunController once the time runs out.
 */
using UnityEngine;

public class GameRegimes : MonoBehaviour {

	public static GameRegimes Instance;
	
	public enum SceneRegimes { askRegime = 0, Active = 1, Passive = 2, CountDown = 3, KilledAll = 4, SurvivalEndLess = 5 };
	
	public SceneRegimes Currentregime;
	public dfPanel Regimemenu;
	
	public GameObject[] Targets;
	public GameObject[] ActiveTargets;
	
	
	public float TimeScale;
	
	public dfLabel CountDownLable;
	
	private float detailTime;
	
	public float activCountdown = 10;
	
	
	private bool init;
	
	
	// Use this for initialization
	void Start () {
	
		}
	
	
	void Awake () {
		// Saved before it may be set to zero, so that the choice methods can restore the original
		// speed.
		TimeScale = Time.timeScale;
		init = false;
		
		if(Currentregime == SceneRegimes.askRegime){
			ActiveChoiseMenu(true);
			Time.timeScale = 0;
			}
		
		Instance = this;
		}
	
	// Update is called once per frame
	void Update () {
		
		if(Currentregime == SceneRegimes.Active ){
			activCountdown -= Time.deltaTime;
			// The label shows whole seconds rounded down, so 3.7 seconds left displays as 3.
			detailTime = Mathf.FloorToInt(activCountdown);
			CountDownLable.Text = "Time Last: " + detailTime;
			
			if(activCountdown < 0 ){
				activCountdown = 0;
				}
			
			// The countdown stays at zero on every later frame, so init lets the end-of-game calls
			// run only once.
			if(activCountdown <= 0 && init == false){
				CountDownLable.IsEnabled = false;
				CountDownLable.IsVisible = false;
				GunController.Instance.PlayerStateLable(true);
				GunController.Instance.EndGame();
				init = true;
				}
			}
		}
	
	public void ActiveChoiseMenu(bool activate){
		if(activate){
			Regimemenu.IsEnabled = true;
			Regimemenu.IsVisible = true;
			}
		else{
			Regimemenu.IsEnabled = false;
			Regimemenu.IsVisible = false;
			}
		
		}
	
	/// <summary>
	/// Passive mode shows the plain Targets and sends Activate(false) to the ActiveTargets; Active
	/// mode does the reverse.
	/// </summary>
	public void ChoisePassive(){
		Currentregime = SceneRegimes.Passive;
		DesableTargets(false);
		DisableActiveTargets(true);
		ActiveChoiseMenu(false);
		Time.timeScale = TimeScale;
		}
	
	public void ChoiseActive(){
		Currentregime = SceneRegimes.Active;
		DesableTargets(true);
		DisableActiveTargets(false);
		ActiveChoiseMenu(false);
		Time.timeScale = TimeScale;
		}
	
	
	void DesableTargets(bool disable){
	
		if(disable){
			for(int i =0;i< Targets.Length;i++ ){
				Targets[i].SetActive(false);
				}
			}
		else {
			for(int i =0;i< Targets.Length;i++ ){
				Targets[i].SetActive(true);
				}
			}
		}
	
	void DisableActiveTargets(bool disable){
		if(disable){
			for(int i =0;i< ActiveTargets.Length;i++ ){
				ActiveTargets[i].SendMessage("Activate",false);
				}
			}
		else {
			for(int i =0;i< ActiveTargets.Length;i++ ){
				ActiveTargets[i].SendMessage("Activate",true);
				}
			}
		}



}
