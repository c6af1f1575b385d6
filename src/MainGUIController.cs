/*
 * Runs the in-mission HUD as a scene singleton. It finds its UI labels and panels by name, counts
 * a mission timer down once per second, pauses by setting Time.timeScale to 0, and forwards button
 * presses to GunController and MainController. When a mission ends, EndGameState fills the result
 * labels and pays gold and stars through MainController. It then chains timed Invokes that show
 * the mission panel, the win/lose panel and an ad. Mission data comes from MainController's
 * MissionInfos or AdditionalMissionInfos, chosen by its additional flag and indexed by
 * CurentLevel. MissionBase holds one mission's settings and keeps its best kills and headshots in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Linq;

public class MainGuiController : MonoBehaviour 
{
	/// <summary>
	/// Set by the first instance to wake; any later copy destroys its own GameObject.
	/// </summary>
	public static MainGuiController Instance;
	//current And Prefoms
	public int CurrentLevel;

	public GameObject headShotPrefab;
	private GameObject headShot;

	//player Statistic;
	public int headshotcount;
	public int ShellsInPack;
	public int PlayerHealth;
	public int XPInGame;
	public string GameTime;
	public GameStates CurrentState;
	public dfLabel xpErned;
	public dfLabel winStateLable;
	public dfLabel winStateLable2;
	public dfPanel MissionState;
	public dfPanel GameStatePanel;
	public dfPanel LevelUpPopUp;
	public bool isLevelUp;
	public dfButton RegimesButton;
	public dfLabel regimesLable;
	public bool Trigger;
	public bool hasRegimes;
	public dfLabel GoldRewardFromRank;
	public dfLabel GoldRewardFromGame;
	public dfLabel KillCountLabel;
	public dfLabel MissionNumber;
	public dfPanel PauseMenu;
	public dfLabel objectives;

	//Pausemenu Controll
	public float timescale;
	public dfLabel MissionNumberPause;



//	Kills And headShots
	public int killcounter;

	public dfLabel TimerContDownLabel;

	//level state
	public float gametimer;
	public bool goTimer;

	public dfButton GrenadeButton;
	public dfLabel GrenadeCount;

	public dfLabel MedKItCount;
	public dfButton MedKitButton;

	public dfPanel MovePanel;
	public dfButton Left;
	public dfButton Right;


	//Gun Shop game over
	public dfLabel Bestkill_info;
	public dfLabel BestHeadshots_info;
	public dfLabel headshots_info;

	public dfLabel KillCountLable;

	private bool countActive;

	void Awake () 
	{
		if(Instance)
		{
			Destroy(this.gameObject);
		}
		else
		{
			Instance = this;
		}


		PrepareResources ();
		killcounter = 0;
		headshotcount = 0;

		KillCountLable.Text = "0";
		 // The startup time scale is kept so that OffPause, MapSceneLoad and RestartCurrentLevel
		 // can restore it after OnPauseScreen set it to 0.
		 timescale =  Time.timeScale;

	}
	
	void Start () 
	{
		// Runs again after the call in Awake, so the references found by name are refreshed before
		// the regime handler is attached to the button found here.
		PrepareResources ();

		RegimesButton.Click+= HandleClick;



		// GameObject.Find only sees active objects, so the grenade button has to be active when
		// Start runs.
		GrenadeButton = GameObject.Find ("GrenadeButton").GetComponent<dfButton>();
		if(!MainController.Instance.additional)
		{
		}
		else
		{
			if(MainController.Instance.additional)
			{
			}
			
		}

		// Ticks every second from the start, but CountDown changes nothing until both goTimer and
		// countActive are true.
		InvokeRepeating("CountDown", 0.0f, 1.0f);
	}

	private void ShowAd()

	{
		ADManager.Instance.OnEndGame ();
	}

	public void CountDownActivate(bool active)
	{
		
		// Besides goTimer, this is the only switch for the countdown; the label's visibility
		// follows it.
		countActive = active;
		TimerContDownLabel.IsEnabled = active;
		TimerContDownLabel.IsVisible = active;
	}
	void CountDown()
	{
		if(goTimer && countActive)
		{
		// The timer is floored after each decrement, so 10.6 becomes 9.6 and then 9, and the label
		// shows whole seconds.
		gametimer--;
		gametimer = Mathf.FloorToInt(gametimer);
		TimerContDownLabel.Text = "Time Last: " + gametimer;
		if(gametimer <0 )
		{
		gametimer = 0;
		}
		// Running out of time ends the mission as a loss, with goTimer cleared so the countdown
		// stops.
		if(gametimer <= 0 )
		{
		goTimer = false;
		Instance.EndGameState(false);
		}
		}
	}

	public void CountDownGame()
	{
	}
		//Pause Menu Activate
	private void PauseMenuActivate(bool active)
	{
		if(!MainController.Instance.additional)
		{
			// The objective text comes from the regular or additional mission list according to
			// MainController's additional flag, both indexed by CurentLevel.
			objectives.Text = "" + MainController.Instance.MissionInfos[MainController.Instance.CurentLevel].Discription;
		}
		else
		{
			objectives.Text = ""+MainController.Instance.AdditionalMissionInfos[MainController.Instance.CurentLevel].Discription;
		}

				  PauseMenu.IsVisible = active;
				  PauseMenu.IsEnabled = active;
	
	}
	//on pause
	public void OnPauseScreen()
	{
		if(!MainController.Instance.additional)
		{
			// Regular missions show a one-based number built from IndexLevel, so index 0 reads as
			// 1; additional missions show their ButtonName instead.
			MissionNumberPause.Text = ""+(MainController.Instance.MissionInfos[MainController.Instance.CurentLevel].IndexLevel +1);
		}
		else
		{
			MissionNumberPause.Text = ""+MainController.Instance.AdditionalMissionInfos[MainController.Instance.CurentLevel].ButtonName;
		}
		PauseMenuActivate(true);
		// Time is frozen after the menu is shown; OffPause puts back the scale saved in Awake
		// rather than 1.
		Time.timeScale = 0;
	}
	public void OffPause()
	{
		PauseMenuActivate(false);
		Time.timeScale = timescale;
	}
		/// <summary>
		/// Every lookup is by GameObject name, so renaming any of these scene objects breaks the
		/// HUD. It also resets CurrentState to go and hides the end and mission-state panels.
		/// </summary>
		private void PrepareResources()
	{
		//fill resources
		xpErned = GameObject.Find("XPLabel").GetComponent<dfLabel >();
		winStateLable = GameObject.Find("WinStateLabel").GetComponent<dfLabel >();
		//finds Popup panel
		LevelUpPopUp = GameObject.Find("LevelUpPopUpPanel").GetComponent<dfPanel >();
		GameStatePanel = GameObject.Find("GameStatePanel").GetComponent<dfPanel >();
  
        RegimesButton = GameObject.Find("FireRegimes").GetComponent<dfButton >();
        regimesLable = GameObject.Find("RegimeLabel").GetComponent<dfLabel >();

		MissionState = GameObject.Find("MissionStatePanel").GetComponent<dfPanel >();
		objectives = GameObject.Find ("MissionObjeText").GetComponent<dfLabel >();

		//KillCount
		KillCountLable = GameObject.Find ("KillCounterLable").GetComponent<dfLabel >();
		//set first 


		CurrentState = GameStates.go;

		GameStateEndPanel (false);
		MissionState.IsEnabled = false;
		MissionState.IsVisible = false;
	}

	//set Regimes
	public void HasRegime(bool has)
	{
		hasRegimes = has;
		if(!has)
		{
			RegimesButton.IsEnabled = false;
			RegimesButton.IsVisible = false;
		}
		else
		{
			// Argument 1 pairs with the FULL AUTO label and 0 with SEMI AUTO, the same pairing
			// HandleClick uses when toggling.
			GunController.Instance.FireRateCalculate (1);
			regimesLable.Text = "FULL AUTO";
			RegimesButton.IsEnabled = true;
			RegimesButton.IsVisible = true;
		}
	}
	//show hide Game panel
	public void GameStateEndPanel(bool activate)
	{
		if(activate)
		{
		// BringToFront puts the end panel above the rest of the HUD before it is shown.
		GameStatePanel.BringToFront ();
			GameStatePanel.IsEnabled = true;
			GameStatePanel.IsVisible = true;
		}
		else
		{
			GameStatePanel.IsEnabled = false;
			GameStatePanel.IsVisible = false;
		}
	}
	#region Actions
	//set XP in Game
	public void SetXPInGame( int xp)
	{
		// XPInGame accumulates through the mission and is zeroed when a mission scene loads and at
		// the end of EndGameState.
		XPInGame +=xp;
				// This refreshes the kill label from killcounter, not from the xp passed in;
				// EnemyCollector.BotKilledNow refreshes it when a kill updates killcounter.
				KillCountLable.Text = ""+killcounter;

	}

	//set Shells
	public void SetShelsInPack( int shells)
	{
		ShellsInPack = shells;
	}

	//set player health
	public void SetPlayersHealth( int Health)
	{
		PlayerHealth = Health;
	}



	#endregion

	private void  OnLevelWasLoaded(int level)
	{
		// Scene indices above 2 are treated as mission scenes; lower indices only get the panel
		// resets below.
		if (level > 2)
		{
			// Every mission starts with no kills, headshots or points, and its cover buttons hidden
			// unless it has shelter.
			killcounter = 0;
			XPInGame = 0;
			headshotcount = 0;
			KillCountLable.Text = "0";
			MovePanel.IsVisible = false;
			MovePanel.IsEnabled = false;
			GrenadeState ();
			MedKitState ();
			if(!MainController.Instance.additional)
			{
			if(MainController.Instance.MissionInfos[MainController.Instance.CurentLevel].HaveShelter)
			{
				MovePanel.IsVisible = true;
				MovePanel.IsEnabled = true;
					Right.IsEnabled = true;
					Right.IsVisible = true;
					Left.IsEnabled = true;
					Left.IsVisible = true;
			}
			}
			else
			{
				if(MainController.Instance.additional)
				{
			if(MainController.Instance.AdditionalMissionInfos[MainController.Instance.CurentLevel].HaveShelter)
			{
				MovePanel.IsVisible = true;
				MovePanel.IsEnabled = true;
					Right.IsEnabled = true;
					Right.IsVisible = true;
					Left.IsEnabled = true;
					Left.IsVisible = true;
			}
				}
			}
		}


		//set controls
		GrenadeButton = GameObject.Find ("GrenadeButton").GetComponent<dfButton>();
		// The grenade controls are looked up again on each scene load, so the references point at
		// the objects present after the load.
		GrenadeCount = GameObject.Find ("GrenadeLabel").GetComponent<dfLabel>();

		MissionState.IsEnabled = false;
		MissionState.IsVisible = false;

		LevelUpPopUp.IsEnabled = false;
		LevelUpPopUp.IsVisible = false;

		GameStatePanel.IsEnabled = false;
		GameStatePanel.IsVisible = false;
		if(level > 2)
		{
			// Item 0 drives the grenade controls and item 1 the medkit controls, as GrenadeState
			// and MedKitState show. With no grenades in stock, the grenade button stays hidden
			// whatever the mission allows.
			if(ItemStore.Instance.AdditionalItem[0].Capacity > 0)
			{
				if(!MainController.Instance.additional)
				{
					MovePanel.IsEnabled = MainController.Instance.MissionInfos[MainController.Instance.CurentLevel].HaveShelter;
					MovePanel.IsVisible = MainController.Instance.MissionInfos[MainController.Instance.CurentLevel].HaveShelter;

					GrenadeButton.IsVisible = MainController.Instance.MissionInfos[MainController.Instance.CurentLevel].HasGrenades;
					GrenadeButton.IsEnabled = MainController.Instance.MissionInfos[MainController.Instance.CurentLevel].HasGrenades;

					// EnemyCollector.Start sets the same countdown for every timed mission, with or
					// without grenades in stock.
					gametimer = MainController.Instance.MissionInfos[MainController.Instance.CurentLevel].timerCountdown;
				}
				else
				{
					if(MainController.Instance.additional)
					{
						MovePanel.IsEnabled = MainController.Instance.AdditionalMissionInfos[MainController.Instance.CurentLevel].HaveShelter;
						MovePanel.IsVisible = MainController.Instance.AdditionalMissionInfos[MainController.Instance.CurentLevel].HaveShelter;
						
						GrenadeButton.IsVisible = MainController.Instance.AdditionalMissionInfos[MainController.Instance.CurentLevel].HasGrenades;
						GrenadeButton.IsEnabled = MainController.Instance.AdditionalMissionInfos[MainController.Instance.CurentLevel].HasGrenades;

						gametimer = MainController.Instance.AdditionalMissionInfos[MainController.Instance.CurentLevel].timerCountdown;
					}
				}
			}
			else
			{
				GrenadeButton.IsVisible=false;
				GrenadeButton.IsEnabled = false;
			}
		}
	}	

	public void GrenadeState()
	{
		// The button is shown exactly when the stored capacity is non-zero; the label shows the
		// count either way.
		GrenadeCount.Text = ""+ItemStore.Instance.AdditionalItem[0].Capacity;
		if(ItemStore.Instance.AdditionalItem[0].Capacity == 0 )
		{
			GrenadeButton.IsVisible = false;
			GrenadeButton.IsEnabled = false;
		}
		else
		{
			GrenadeButton.IsVisible = true;
			GrenadeButton.IsEnabled = true;
		}
	}

	public void MedKitState()
	{
		MedKItCount.Text = ""+ItemStore.Instance.AdditionalItem[1].Capacity;
		if(ItemStore.Instance.AdditionalItem[1].Capacity == 0 )
		{
			MedKitButton.IsVisible = false;
			MedKitButton.IsEnabled = false;
		}
		else
		{
			MedKitButton.IsVisible = true;
			MedKitButton.IsEnabled = true;
		}
	}

	//Update controller
	void Update()
	{
		if(CurrentState == GameStates.go)
		{
			if(goTimer)
				CountDownGame();
		}

	}
	
	#region EndGame Sequance and rewards
	//Panels
	private void WinLosePanelOn()
	{
			GUISoundManager.Instance.DoSoundZerroVolume ();
		    GUISoundManager.Instance.PlayDoClick("mission_done01");
			GameStateEndPanel (true);
			Invoke("ShowAd", 0.5f);
	}
	
	private void EndMissionSequence()
	{
		// Number Level
		if(!MainController.Instance.additional)
		{
		MissionNumber.Text = "MISSION "+ (MainController.Instance.MissionInfos[MainController.Instance.CurentLevel].IndexLevel+1);
		}
		else if(MainController.Instance.additional)
		{
			MissionNumber.Text ="MISSION "+ MainController.Instance.AdditionalMissionInfos[MainController.Instance.CurentLevel].ButtonName;
		}
		MissionState.IsEnabled = true;
		MissionState.IsVisible = true;
		Invoke("WinLosePanelOn",2.0f);
	}

	//GameState
	public void EndGameState(bool win)
	{
		goTimer = false;
		EnemyCollector.Instance.SetEnemyDie ();
		CurrentLevel = MainController.Instance.CurentLevel;
		GoldRewardFromGame = GameObject.Find("RewardlLable").GetComponent<dfLabel >();
		GoldRewardFromRank = GameObject.Find("RankRewardLabel").GetComponent<dfLabel >();

		KillCountLabel = GameObject.Find("kill_info").GetComponent<dfLabel >();

		Bestkill_info = GameObject.Find("Bestkill_info").GetComponent<dfLabel >();
		BestHeadshots_info = GameObject.Find("BestHeadshots_info").GetComponent<dfLabel >();
		headshots_info = GameObject.Find("headshots_info").GetComponent<dfLabel>();

		// The kills shown come from EnemyCollector's enemyDeath, while the gold and saved records
		// below use this class's killcounter.
		KillCountLabel.Text = "" +EnemyCollector.Instance.enemyDeath;
		int rewardFull;
		int bestKill = 0;
		int bestHeadShots= 0;
		int CurrentHeadShots = 0;

		if(MainController.Instance.additional)
		{
			 // The stored best kills and headshots are read here, before SetCurrentHeadShotKills
			 // is called at the end of this method.
			 bestKill = MainController.Instance.AdditionalMissionInfos[CurrentLevel].bestKills;
			 bestHeadShots = MainController.Instance.AdditionalMissionInfos[CurrentLevel].bestHeadShots;
			CurrentHeadShots = headshotcount;
		}
		else
		{
			  bestKill =    MainController.Instance.MissionInfos[CurrentLevel].bestKills;
			  bestHeadShots =    MainController.Instance.MissionInfos[CurrentLevel].bestHeadShots;
			CurrentHeadShots = headshotcount;
		}
		Bestkill_info.Text =  "" + bestKill;
		BestHeadshots_info.Text =  "" + bestHeadShots;;
		headshots_info.Text = "" +CurrentHeadShots;

		CurrentState = GameStates.end;
		// Starts the timed chain: the mission panel at 1.5 seconds, the win/lose panel 2 seconds
		// later at 3.5, and the ad at 4.
		Invoke("EndMissionSequence",1.5f);

		if(MainController.Instance.additional)
		{
			Debug.Log("Game State win "+ win + "Stars "+  MainController.Instance.AdditionalMissionInfos[MainController.Instance.CurentLevel].LevelStar);
		}
		else
		{
			Debug.Log("Game State win "+ win + " Stars "+ MainController.Instance.MissionInfos[MainController.Instance.CurentLevel].LevelStar);
		}
		CurrentState = GameStates.end;
		// Points are shown and turned into gold before XPInGame is zeroed at the end. The gold is
		// Max(1, killcounter/20) * XPInGame / 5 in integer arithmetic: 45 kills and 300 points
		// give 2*300/5 = 120, while 10 kills and 300 points give 1*300/5 = 60.
		xpErned.Text = "Points: " + XPInGame;
		//calculate XP and rewardStars
		int  xpfromkills = Mathf.Max(1,killcounter/20)* XPInGame/5;

		//getGold
		MainController.Instance.AddGold (xpfromkills);

		//winstars

		if(!MainController.Instance.additional)
		{
				// rewardFull is the mission's fixed reward, paid on top of the kill gold already
				// added.
				rewardFull = MainController.Instance.MissionInfos[CurrentLevel].LevelReward;
		}
		else
		{
				rewardFull = MainController.Instance.AdditionalMissionInfos[CurrentLevel].LevelReward;
		}



		print("gold from kills "+ xpfromkills);
		// A win always pays rewardFull. A loss pays it only in an additional mission where
		// killcounter reaches minimumKillsForReward; otherwise only the kill gold is shown.
		if(win)
		{
						GoldRewardFromGame.Text = "" + (rewardFull + xpfromkills);
						MainController.Instance.AddGold (rewardFull);


			print("gold from games "+ xpfromkills);
			StarsCalculator();
			winStateLable.Text = "MISSION COMPLETE!";
			winStateLable2.Text = "MISSION COMPLETE!";

			GUISoundManager.Instance.PlayDoClick("after_screen_music_win");
		}
		else
		{
			winStateLable.Text = "YOU DIED";
			winStateLable2.Text = "YOU DIED";
				if(MainController.Instance.additional && killcounter >= MainController.Instance.AdditionalMissionInfos[CurrentLevel].minimumKillsForReward)
				{
						GoldRewardFromGame.Text = "" + (rewardFull + xpfromkills);
						MainController.Instance.AddGold (rewardFull);
				}
				else
				{
						GoldRewardFromGame.Text = "" + (xpfromkills);
				}
			// A loss shows the mission's best stars without unlocking or saving anything.
			MainController.Instance.SetStars(0);
			GUISoundManager.Instance.PlayDoClick("after_screen_music_death");


		}
		//xp in rank
		isLevelUp = MainController.Instance.playerRank > MainController.Instance.startRang;
		// A rank gained during the mission pays 100 gold times the current rank, so rank 4 pays
		// 400, and opens the level-up popup.
		if(isLevelUp)
		{
			//100*rank
			int rankxp = MainController.Instance.playerRank *100;
			MainController.Instance.AddGold(rankxp);
			GoldRewardFromRank.Text = "" + rankxp;

			//show popup
			LevelUpPopUp.IsVisible = true;
			LevelUpPopUp.IsEnabled = true;
		}
		else
			GoldRewardFromRank.Text = "0";

		//Save Best kills and headshots
		MainController.Instance.SetCurrentHeadShotKills (killcounter,headshotcount);
		
		//to bee sure that setValue XpInGame
		XPInGame = 0;
		// No later shot changes the result of a mission that has ended.
		GunController.Instance.GameEnded = true;
	}
	

	public void StarsCalculator()
	{
		// Stars use GunController's health and EnemyCollector's headshot count. Health of at least
		// 70 with one or more headshots gives 3, lower health with a headshot gives 2, and
		// anything else gives 1. A win with health 90 and no headshots therefore gets 1 star.
		if(GunController.Instance.PlayerHealth >= 70 && EnemyCollector.Instance.headhotCount > 0)
		{
			//3 

			MainController.Instance.SetStars(3);
		}
		else  if(GunController.Instance.PlayerHealth < 70 && EnemyCollector.Instance.headhotCount > 0)
		{
			//2 
			MainController.Instance.SetStars(2);

		}
		else
		{
			MainController.Instance.SetStars(1);
		}


	}

	public void HeadShotBotEmiter()
	{
				//emit heasShotImg
		GameObject guiRoot= GameObject.Find ("Main GUN UI Root");
		// Spawned at the GUI root's position with this object's rotation and parented under the
		// root, so it moves with the HUD.
		headShot = Instantiate(headShotPrefab,guiRoot.transform.position,transform.rotation)as GameObject;
		headShot.transform.parent = guiRoot.transform;
	}

	//Whow Popup panel
	public void ThumsUpLevelUpBtn()
	{
		//Hide popup
		LevelUpPopUp.IsVisible = false;
		LevelUpPopUp.IsEnabled = false;
	
	}

	public void MapSceneLoad()
	{
		// Stopping the countdown and restoring the saved time scale keeps a pause from carrying
		// over to the map scene.
		countActive = false;
		PauseMenuActivate (false);
		MainController.Instance.LoadMapScene ();
		Time.timeScale = timescale;
	}

	public void RestartCurrentLevel()
	{
		countActive = false;
		PauseMenuActivate (false);
		Time.timeScale = timescale;
		// The restart loads the scene named by MainController's LoadinScreen, with the countdown
		// off and the time scale restored first.
		Application.LoadLevel (MainController.Instance.LoadinScreen);
	}

	public void ExitGameByButton ()
	{
		MainController.Instance.ExitGame ();
	}



	//	BTNS

	public void Click()
	{
		GUISoundManager.Instance.PlayDoClick ("Click");
	}

	//gunshop

	public void LoadGunShopLevelBtn ()
	{
		MainController.Instance.CurrentStoreFrom = MainController.StoreFrom.fromMap;
		MainController. Instance.LoadGunShopLevel ();
	}


	//from menu

	public void LoadGunShopLevelBtnFromMenu()
	{
		MainController.Instance.CurrentStoreFrom = MainController.StoreFrom.fromMainMenu;
		MainController. Instance.LoadGunShopLevel ();
	}
	//shoting

	public void ShotByBtn()
	{
		GunController.Instance.MakeShot ();
	}

	public void ReleaseShootBtn()
	{
		GunController.Instance.RealiseShootButton ();
	}
	//zoom
	public void ZoomByBtn()
	{
		GunController.Instance.MakeZoom();
	}

	//grenade
	public void GrenadeDrop()
	{
		GunController.Instance.MakeGrenadeDrop();
	}

	//med
	public void FirstAidToPlayer()
	{
		GunController.Instance.UseFirsAidMedKitPack();
	}


	#endregion
	
	public void GoToMenuScene()
	{
		MainController.Instance.LoadMainMenuLevel();
	}

	public void RealoadingBtn()
	{
			GunController.Instance.ReloadGun ();
	}

	public enum GameStates
	{
		go,
		end
	}
	//!!!!!Set GUN Behavior !!!!!
	private void HandleClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		// Only the regime button is handled, and only after HasRegime enabled regimes; Trigger
		// holds the current mode, with true meaning SEMI AUTO.
		if (RegimesButton == control ) 
		{
						if(hasRegimes)
						{
							if(!Trigger)
							{
								Trigger = true;
								GunController.Instance.FireRateCalculate (0);
								regimesLable.Text = "SEMI AUTO";

			

							}
							else
							{
									Trigger =false;
									GunController.Instance.FireRateCalculate(1);
									regimesLable.Text = "FULL AUTO";
			
							}
							// The dry-fire sound plays on every toggle as feedback.
							GUISoundManager.Instance.PlayDoClick ("gun_karabiner_k98_rifle_dry_fire");
						}
		}

	}
	#region StoreSeImg
	public void SetStoreFromMap()
	{
		MainController.Instance.CurrentStoreFrom = MainController.StoreFrom.fromMap;
	}

	public void SetStoreFromMenu()
	{
		MainController.Instance.CurrentStoreFrom = MainController.StoreFrom.fromMainMenu;
	}
	#endregion

	#region Player Move
	public void MoveLeft()
	{
		GunController.Instance.PlayerMoveLeft();
	}

	/// <summary>
	/// Hiding one side button plays the move sound; UnHideLeftRight shows both again.
	/// </summary>
	public void HideLeft()
	{
		Left.IsEnabled = false;
		Left.IsVisible = false;
		GUISoundManager.Instance.PlayDoClick("move_side");
	}

	public void HideRight()
	{
		Right.IsEnabled = false;
		Right.IsVisible = false;
		GUISoundManager.Instance.PlayDoClick("move_side");
	}

	public void UnHideLeftRight()
	{
		Right.IsEnabled = true;
		Right.IsVisible = true;
		Left.IsEnabled = true;
		Left.IsVisible = true;
		GUISoundManager.Instance.PlayDoClick("move_side");
	}

	public void MoveRight()
	{
		GunController.Instance.PlayerMoveRight();
	}
	#endregion
}

//MISSIONS
[System.Serializable]
public class MissionBase
{
	/// <summary>
	/// MainGuiController reads HaveShelter, HasGrenades, timerCountdown, LevelReward,
	/// minimumKillsForReward and the best scores from these settings.
	/// </summary>
	[Header("MissionAttrubutes")]
	public string LevelName;
	/// <summary>
	/// LevelDiscription forms part of the PlayerPrefs keys for best scores, so two missions with
	/// the same text share records.
	/// </summary>
	public string LevelDiscription ="Name Of Level";
	public Texture2D MissionImage;
	public string ButtonName;
	public int IndexLevel;
	public bool additional;
	public string Discription;
	public int LevelStar;
	public int LevelReward;
	public int  bestKills;
	public int  bestHeadShots;
	public bool HasGrenades;
	public bool HaveShelter;
	
	[Header("Bots Property")]
	public int AdditionalBots;
	public int initialBots;
	public bool HasBoss;
	public int BossCount;
	public Regimes CurrentRegime;
	public RandomRegimes CurrentRandomRegime;

	public HasTimer CurrentTimer;
	/// <summary>
	/// Copied into MainGuiController.gametimer on mission load, as whole seconds for CountDown to
	/// count down.
	/// </summary>
	public float timerCountdown;
	public float BotFireRate=5.0f;
	public int  BotDamageToPlayer =5;
	public float BotFireSpread = 3.0f;
	[Header("HellyCopter Property")]
	public int hellyBybot;
	/// <summary>
	/// Used only for losses in additional missions: reaching this many kills still pays
	/// LevelReward.
	/// </summary>
	public int minimumKillsForReward = 1;
	public HasHellycopter IsHasHely;

	public enum Regimes
	{
		FixedCount,
		askRegime,
		CountDown,
		SurvivalEndLess,
	}

	public enum RandomRegimes
	{
		Rand,
		First,
		Last
	}

	public enum HasTimer
	{
		NOTIME,
		Timer
	}

	public enum HasHellycopter
	{
		no,
		yes
	}


	public void GetBestKillsAndHeadshots()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so an unsaved mission and any
		// non-positive stored value both load as 0. The bestKills key has a space before the level
		// text and the bestHeadShots key does not; SetBestKillsAndHeadshots writes the same keys.
		if(PlayerPrefs.GetInt("bestKills " + LevelDiscription) > 0)
		{
			bestKills = PlayerPrefs.GetInt("bestKills " + LevelDiscription);
		}
		else
		{
			bestKills = 0;
		}
		
		if(PlayerPrefs.GetInt("bestHeadShots"+LevelDiscription) > 0 )
		{
			bestHeadShots = PlayerPrefs.GetInt("bestHeadShots"+LevelDiscription);
		}
		else
		{
			bestHeadShots = 0;
		}
	}
	public void SetBestKillsAndHeadshots(int currentKills,int currentHeadshots)
	{
		// A record is written only when it is strictly beaten; an equal score leaves PlayerPrefs
		// untouched.
		if(bestKills < currentKills)
		{
			bestKills = currentKills;
			PlayerPrefs.SetInt("bestKills "+LevelDiscription,bestKills);
		}
		
		if(bestHeadShots <currentHeadshots)
		{
			bestHeadShots = currentHeadshots;
			PlayerPrefs.SetInt("bestHeadShots"+LevelDiscription,bestHeadShots);
		}
	}
}
