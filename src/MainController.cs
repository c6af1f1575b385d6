/*
 * A persistent singleton MonoBehaviour holds state that crosses scenes: the chosen mission and
 * mode, the chosen gun's stats, gold, XP and rank, and star progress, much of it stored in
 * PlayerPrefs. Awake keeps the first instance alive across scene loads and loads stars, gold and
 * best kill records. Start then reloads gold, rebuilds the rank from stored lifetime XP and grants
 * a one-time starting sum. On each scene load, OnLevelWasLoaded spawns the gun where the scene has
 * a "GunBorn" object, toggles the gun, top-bar and XP panels, and records the rank so
 * EndfGameState can spot a new one. LateUpdate writes the gold total to its label every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainController : MonoBehaviour
{
	
	
	/// <summary>
	/// Set in Awake by the first instance. Start reaches gold through it, and EndfGameState reads
	/// the mission lists through it.
	/// </summary>
	public static MainController Instance;
	/// <summary>
	/// Indexed by CurentLevel while additional is false. Stars persist under "Level{i}hasStars"
	/// here and under "LevelAd{i}hasStars" for AdditionalMissionInfos.
	/// </summary>
	public List<MissionBase> MissionInfos =  new List<MissionBase>();
	public List<MissionBase> AdditionalMissionInfos = new List<MissionBase>();
	
	public enum StoreFrom
	{
		fromMap,
		fromMainMenu
	}
	public int CurentLevel;
	public string LevelName;
	public StoreFrom CurrentStoreFrom;
	/// <summary>
	/// Selects which of the two mission lists CurentLevel indexes into, for stars and for kill
	/// records.
	/// </summary>
	public bool additional;
	
	public enum Regimes
	{
	    askRegime,
		CountDown,
		SurvivalEndLess,
		FixedCount
	}
	
	public Regimes CurrentRegime;
	
	public string GunShopScene;
	public string MainMenuScene;
	public string MapScene;
	public string LoadinScreen = "LoadingScreen";
	public int playerRank = 1;

	public int GunIndex;
	
	public int Damage;
	public float Zoom;
	public int Capacity;
	public int itemIndex;
	public int currentItemCount;
	public GameObject[] gunPrefabs;
	public GameObject GunBorn;
	/// <summary>
	/// XP needed for each rank, indexed by playerRank, which starts at 1. The array therefore needs
	/// at least two entries.
	/// </summary>
	public int[] rangExpNeed;
	/// <summary>
	/// AllXP is lifetime XP and is what gets saved. rangXP is the XP left over inside the current
	/// rank after RankCalculate.
	/// </summary>
	public int AllXP;
	public int rangXP;
	public int xplostforRank;
	public int percentRang;
	public string percentLastText;
	public int loadedLevel;
	/// <summary>
	/// Count of unlocked main missions. CurentLevel == AviableLevel - 1 marks the newest unlocked
	/// mission.
	/// </summary>
	public int AviableLevel = 1;

	public int allgold;

	
	
	public dfPanel XPGamePanel;
	public dfPanel GameGUNGUI;

	public float TimeScale;
	public float currentTimeScale;
	
	public dfPanel RewardRankPanel;
	public int startRang;
	public dfLabel NewRankIs;
	public bool IsGame;

	public dfSprite[] StarsSprite;

	public int CurrentPlayedLevelIndex;
	
	public dfPanel GoldPanel;
	
	public dfPanel ToBarPanel;
	
	public dfSlider ZoomSlider;
	
	public Camera ZoomCamera;
	public float ZoomCameraMax;
	
	void Start()
	{
	
		GetSavedGold();
		GetRang();
		// LateUpdate writes to this label every frame, so the lookup must succeed in the scene
		// where Start runs.
		GoldValue = GameObject.Find("GoldValueLabel").GetComponent<dfLabel>();
		
		
		 


		// Captured once here and restored by LoadMainMenuLevel.
		currentTimeScale = Time.timeScale;
		
		GoldPanelIsDeActivate();
		
		// The flag is missing on a first run, so GetBool returns false. AddGold then stores 500,
		// and setting the flag makes later starts skip this branch.
		if(PlayerPrefs2.GetBool("StartMoney"))
		{
			Debug.Log("500 баксов уже дадено...");
		}else if(!PlayerPrefs2.GetBool("StartMoney"))
		{
			Instance.AddGold(500);
			PlayerPrefs2.SetBool("StartMoney", true);
			Debug.Log("500 баксов даем");
		}
		
		GetBestHeadshotKills();	

	}

	/// <summary>
	/// Asks every mission in both lists to load its own best kill and headshot records.
	/// </summary>
	public void GetBestHeadshotKills()
	{
	   foreach (var level in MissionInfos)
	   {
	     level.GetBestKillsAndHeadshots();
	   }
	   
		foreach (var level in AdditionalMissionInfos)
	   {
	     level.GetBestKillsAndHeadshots();
	   }
	}

	/// <summary>
	/// Records go to the mission chosen by additional and CurentLevel.
	/// </summary>
	public void SetCurrentHeadShotKills(int allkills, int headshots)
	{
	  if(!additional)
	  MissionInfos[CurentLevel].SetBestKillsAndHeadshots(allkills, headshots);
	  else
	  AdditionalMissionInfos[CurentLevel].SetBestKillsAndHeadshots(allkills,headshots);
	}
	
	public void FindZoomCamera()
	{
	 ZoomCamera = GameObject.Find("Camera").GetComponent<Camera>();
	 // The camera's starting field of view becomes the base for ZoomSliderWork, so this must run
	 // before the slider is used.
	 ZoomCameraMax = ZoomCamera.fieldOfView;
	}
    
    void DeletePlayerPrefsIfBundleVersionNewestThenCurrent()
	{
		
	}

	public void ZoomChangeSound()
	{
	 GUISoundManager.Instance.PlayDoClick("change_part05");
	}

	public void ZoomSliderActivate(bool active)
	{
	ZoomSlider.IsEnabled = active;
	ZoomSlider.IsVisible = active;
	}

	public void ZoomSliderWork()
	{
	// With ZoomCameraMax 60, a slider value of 4 gives 60, 2 gives 90 and 0 gives 120, so higher
	// values narrow the view.
	ZoomCamera.fieldOfView =  ZoomCameraMax + ZoomCameraMax * (1 -ZoomSlider.Value  / 4);
	}
	
	public void GoldPanelIsActivate()
	{
		// Both panel toggles check visibility first, so the click sound plays only on a real
		// change.
		if(!GoldPanel.IsVisible)
		{
		 GoldPanel.IsVisible = true;
		 GoldPanel.IsEnabled = true;
		 GUISoundManager.Instance.PlaySoundOnce("Click");
		 }
		

	}
	
	public void GoldPanelIsDeActivate()
	{
		if(GoldPanel.IsVisible)
		{
	 GUISoundManager.Instance.PlaySoundOnce("Click");
		GoldPanel.IsVisible = false;
		GoldPanel.IsEnabled = false;
		}


	}
	
	void LoadLevelsStars()
	{
	  // GetInt returns 0 for a missing key, so a fresh save falls back to one unlocked mission.
	  if(PlayerPrefs.GetInt("_aviablelevel") > 0)
	  {
	   AviableLevel = PlayerPrefs.GetInt("_aviablelevel");
	  }else
	  {
	   AviableLevel = 1; 	
	  }
	
		for (int i = 0; i < MissionInfos.Count; i++)
		{
		    // Missions with no saved key load 0 stars.
		    MissionInfos[i].LevelStar = PlayerPrefs.GetInt("Level" + i + "hasStars");
		}
		
		for (int i = 0; i < AdditionalMissionInfos.Count; i++)
		{
		    AdditionalMissionInfos[i].LevelStar = PlayerPrefs.GetInt("LevelAd" + i + "hasStars");
		}
	}

	

	
	private dfLabel GoldValue;

	public bool GetSetIngame
	{
	get {return IsGame;}
	set {IsGame = value;}}
	
	//Player Gold
	#region SET Gold
	public void GetSavedGold()
	{
		allgold = PlayerPrefs.GetInt("Gold");
		Debug.Log("Get Player Gold: " + allgold);
	}
	
	public void SetSaveGold()
	{
	    // The key is deleted and rewritten, so the stored value always ends up equal to allgold.
	    PlayerPrefs.DeleteKey("Gold");
		PlayerPrefs.SetInt("Gold" , allgold);
	}
	#endregion
	
	//Player Level
	#region RANK set
	void GetRang() // for get save rang when game started
	{
	  AllXP = PlayerPrefs.GetInt("AllXP");
	  Debug.Log("XP Loaded " + AllXP);
	  // rangXP starts at the full lifetime total. RankCalculate then reduces it to the remainder
	  // inside the reached rank.
	  rangXP = AllXP;
	  RankCalculate(rangXP);
	}
	
	#endregion
	
	public void SetCurrentWeaponToPlay(int damage, float zoom, int capacity)
	{
		Damage = damage;
		Zoom = zoom;
		Capacity = capacity;
	}
	
	public int Gold
	{
		set
		{
			allgold = value;
		}
		get
		{
			return allgold;
		}
	}
	
	public void SetStars(int stars)
	{
		if(!additional)
		{

 		// A mission unlocks only when at least one star is earned on the newest unlocked mission.
 		// For example, AviableLevel 3, CurentLevel 2, 2 stars and a record of 0 gives AviableLevel
 		// 4, which is saved. The increment is written only when the stars beat the stored record.
 		if( stars > 0 && CurentLevel == AviableLevel - 1)
		  {
		   // если пришли мы с того левела которого уже проходили то возможно мы только что прошли и новый левел разблокируем... а на этом месте уже есть количество звезд за ранний проход
		    AviableLevel = AviableLevel + 1; 
		    //сохряняем самый последний левел
		    if(stars > MissionInfos[CurentLevel].LevelStar)
		    PlayerPrefs.SetInt("_aviablelevel" ,AviableLevel);
  
		  }

		      
		 // The record only ever rises. Replaying with fewer stars still repaints the sprites from
		 // the higher stored count.
		 if(stars > MissionInfos[CurentLevel].LevelStar )
		   {
		    MissionInfos[CurentLevel].LevelStar = stars;
		    PlayerPrefs.SetInt("Level" + CurentLevel + "hasStars", stars);
		    }
		 
		   
		 // Sprites up to the mission's best star count turn yellow, the rest grey.
		 for (int i = 0; i < StarsSprite.Length; i++)
		 {
		     if(i < MissionInfos[CurentLevel].LevelStar)
		     {
		         
		         StarsSprite[i].SpriteName = "star-big-yellow";

		       }
             else
		       StarsSprite[i].SpriteName = "star-big-grey";
			 }
		
		}else
		{
		    if( stars > 0 && CurentLevel == AviableLevel - 1)
			  {
			   
			  }
		    
		      // Additional missions keep their own star records but never change AviableLevel.
		      if(stars > AdditionalMissionInfos[CurentLevel].LevelStar)
		         {
 		   		  AdditionalMissionInfos[CurentLevel].LevelStar = stars;
		      	  PlayerPrefs.SetInt("LevelAd" + CurentLevel + "hasStars", stars);
		         }
		           for (int i = 0; i < StarsSprite.Length; i++)
			 {
			     if(i < AdditionalMissionInfos[CurentLevel].LevelStar)
			     {
			         
			         StarsSprite[i].SpriteName = "star-big-yellow";

			       }
	             else
			       StarsSprite[i].SpriteName = "star-big-grey";
				 }
		}
	}

	
	
	public void EndfGameState(bool win)
	{
	   string needToSave = null;
	   
	   if(Instance.additional)  
	   {
		needToSave = string.Empty + Instance.AdditionalMissionInfos[Instance.CurentLevel].IndexLevel;
	   }else
		needToSave = string.Empty + Instance.MissionInfos[Instance.CurentLevel].IndexLevel;

	
	   // startRang is captured on every scene load, so this fires only when a rank was gained
	   // since then.
	   if(playerRank > startRang)
	   {
	    Debug.Log("New rang Rewarded!");
	    NewRankIs.Text = "New rank achieved: " + playerRank;
	    RewardRankPanelActivate(true);
	   }
	}
	
	#region RankReward

	void RewardRankPanelActivate(bool on)
	{
	  RewardRankPanel.IsEnabled = on;
	  RewardRankPanel.IsVisible = on;
	}

	#endregion
    
	/// <summary>
	/// In a scene with a "GunBorn" object, the gun GUI is shown and gunPrefabs[GunIndex] is spawned
	/// as its child at its position and rotation. Elsewhere the gun GUI is hidden.
	/// </summary>
	public void GunBornInit()
	{
	  GunBorn = GameObject.Find("GunBorn");
	  
	  if(GunBorn != null)
	  {  
	  HideGamePanel(false);
	  GameObject gunPoint = Instantiate(gunPrefabs[GunIndex], GunBorn.transform.position, GunBorn.transform.rotation) as GameObject;
	  gunPoint.transform.parent = GunBorn.transform;
		
	  }else
	  HideGamePanel(true);
	}
	
	void VisibleXPPanel(bool vis)
	{
	 XPGamePanel.IsEnabled = vis;
	 XPGamePanel.IsVisible = vis;
	}

	void TopBarActivate(bool active)
	{
	 ToBarPanel.IsEnabled = active;
	 ToBarPanel.IsVisible = active;
	}

	void HideGamePanel(bool hide)
	{
	  if(hide)
	  {
	   GameGUNGUI.IsEnabled = false;
	   GameGUNGUI.IsVisible = false;
	  }else
	  {
	   GameGUNGUI.IsEnabled = true;
	   GameGUNGUI.IsVisible = true;
	  }

	}
	
	#region ExperienceWork
	
	public int XP
	{
	  get{return rangXP;}
	  set{rangXP = value;}
	}
	
	/// <summary>
	/// Both XP totals grow together. The rank is recalculated from rangXP, the in-game GUI is told
	/// the gain, and the lifetime total is saved.
	/// </summary>
	public void AddExp(int exp)
	{
	   AllXP += exp;
	   rangXP += exp;	
	   RankCalculate(rangXP);
	   MainGuiController.Instance.SetXPInGame(exp);
	   SaveRang();
	}
	
	public void GetGoldFromKillForGame(int exp)
	{
	 // Integer division with a floor of 1: exp 12 gives 2 gold, and exp 4 gives 0, raised to 1.
	 if(exp / 5 >= 1)
	   AddGold(exp / 5);
	  else
	  AddGold(1);
	 
	 SetSaveGold();
	}
	
	public void AddGold(int gold)
	{
	  allgold = allgold + gold;
	  // Every gold gain through this method is saved at once.
	  SetSaveGold();
	}
	
	/// <summary>
	/// Subtracts each rank's requirement from xpall while xpall still covers it, then leaves the
	/// remainder in rangXP; the rank stops at the last one that rangExpNeed holds, where XP goes on
	/// adding up.
	/// </summary>
	public void RankCalculate(int xpall)
	{
	 // When xpall is below the requirement, rangXP is left as the caller set it. AddExp passes
	 // rangXP, so XP keeps accruing within the rank. Trace with needs [0,100,200,300], rank 1 and
	 // 250 XP: 100 is paid, rank 2 is reached with 150 left, 150 < 200 stops the loop,
	 // xplostforRank is 50 and the result is 75 %.
	 if(xpall >= rangExpNeed[playerRank])
	 {
	  // The length check stops the rank at the last index, so rangExpNeed[playerRank] stays in
	  // range.
	  while(xpall >= rangExpNeed[playerRank] && playerRank < rangExpNeed.Length - 1)
	  {
	    xpall = xpall - rangExpNeed[playerRank];
	    if(rangExpNeed[playerRank] > 0)
		  { 
	       xplostforRank = rangExpNeed[playerRank] - xpall;
		  }
	    
	    rangXP = xpall;
	    playerRank = playerRank + 1;
	  }
	 }
	 xplostforRank = rangExpNeed[playerRank] - xpall;

	 // One percent of the requirement, in float, so a requirement of 250 gives onePercent = 2.5.
	 float onePercent = rangExpNeed[playerRank] / 100f;
	 float percentLeft = xplostforRank / onePercent;
	 
	 	
	 // Worked example: a requirement of 300 with 60 XP earned in the rank gives xplostforRank 240,
	 // onePercent 3, percentLeft 80 and so 20 %.
	 percentRang = 100 - Mathf.FloorToInt(percentLeft);
	 percentLastText = percentRang + " %";
	}
	#endregion
	
	void DeleteOldPlayers()
	{
	 // Every object tagged "Player" is destroyed immediately instead of at the end of the frame.
	 GameObject[] player = GameObject.FindGameObjectsWithTag("Player");
	 
	 for (int i = 0; i < player.Length; i++)
	 {
	 DestroyImmediate(player[i]);	
	 }
	}
	
	void SaveRang()
	{
	  
  	 // Saves lifetime XP, which GetRang rebuilds the rank from; writes only when the stored value
  	 // differs, which skips redundant PlayerPrefs writes.
  	 if( PlayerPrefs.GetInt("AllXP") !=  AllXP)
	 {
	  PlayerPrefs.SetInt("AllXP", AllXP);
	 }
	}
	void Awake() {
        // A second instance created by reloading a scene destroys itself, and the one from the
        // first scene stays.
        if (Instance) {
            Destroy(gameObject);
        } else {
            Instance = this;
        }
		DontDestroyOnLoad(transform.gameObject);
		
		// Awake runs before any Start, so stars, gold and records are loaded before other scripts'
		// Start methods read them.
		LoadLevelsStars();
		GetSavedGold();
		GetBestHeadshotKills();
    }

	 
	void LateUpdate()
	{
	GoldValue.Text = "$ " + allgold; 
	}
	
	void OnLevelWasLoaded(int level)
	{
	
	 GunBornInit();
 
	 loadedLevel = level;
	 // The rank is captured on each scene load, so EndfGameState can tell whether a rank was
	 // gained during this scene; until then no new rank is shown.
	 startRang = playerRank;
	 RewardRankPanelActivate(false);
	 
	 // Build index 0 never shows the top bar. Other scenes show it only when GunBornInit found no
	 // "GunBorn" object.
	 if(level == 0)
	 {
	  TopBarActivate(false);
	  }else
	  {
	   if(GunBorn == null)
	  {
	   TopBarActivate(true);
	  }else
	  TopBarActivate(false);
	  }
	  
	  GunBorn = GameObject.Find("GunBorn");  
	  
	  // The XP panel is hidden at build indices 0 and 7 and in any scene that has a gun spawn
	  // point.
	  if(level == 0 || level == 7 || GunBorn != null)
	   VisibleXPPanel(false);
	   else
	   VisibleXPPanel(true);
	}

	// Меняем текущий левел в контроллере
	public void SetNextlevel(int level)
	{
		CurentLevel = level;
	}
	
	public void SetGunIndex(int index)
	{
		GunIndex = index;
		// The chosen index is read by GunBornInit after the loading screen leads into the next
		// scene.
		Application.LoadLevel(LoadinScreen);
		
	}
	
	public void SetAdditionalItems(int index, int cout)
	{
		itemIndex = index;
		currentItemCount = cout;
		
	}
	
	// Выйти из игры..
	public void ExitGame()
	{
		Application.Quit();
		Debug.Log("Game Will Exit");
	}
	// Перейти в оружейный магазин
	public void LoadGunShopLevel()
	{
	   	Application.LoadLevel(GunShopScene);
		Debug.Log("Game Loaded The GunShop");
	}
	// Перейти в Главное меню
	public void LoadMainMenuLevel()
	{
	   	Application.LoadLevel(MainMenuScene);
		// Restores the time scale captured in Start.
		Time.timeScale = currentTimeScale;
	}
	
	public void LoadMapScene()
	{
		Application.LoadLevel(MapScene);
	}
	
	public void BuyItem(int price)
	{
	  bool buyed = false;
	   // On success the gold is deducted, saved and the play button enabled. Otherwise the gold
	   // purchase panel opens and a sound plays. ItemStore receives the outcome in both cases.
	   if(allgold - price >= 0)
	   {
	    allgold = allgold - price;
		SetSaveGold();
		buyed = true;
		
		
		GunChoicer.Instance.PlayButtonState(true);
		
		}else if(allgold - price < 0)
 		{
		  buyed = false;
		  GoldPanelIsActivate();
		  Debug.Log("Не хватает денег, открываем панель покупки валюты");
		  GUISoundManager.Instance.PlayDoClick("no_money_to_buy01");
	    }

		ItemStore.Instance.BuyItemCallBack(buyed);
	}

	public void Get1KGold(string name)
	{
		// Each purchase name maps to a fixed amount, and an unknown name only logs. The total is
		// not saved here, and SoomlaItemCallback saves it on success.
		if(name == "Get_10K")
		{
		allgold = allgold + 10000;
		}else if(name == "Get_100K")
		{
		allgold = allgold + 100000;
		}else if(name == "Get_1M")
		{
		allgold = allgold + 1000000;
		}else
		{
		Debug.Log("Purchase name not finded");
		}
	}


	public void Get1kGoldByButton()
	{
		allgold += 1000;
	}


	//SOOOMLA
	
	//RefillSave gold
	public void SoomlaItemCallback(bool sucess)
	{
		if (sucess) 
		{
		 SetSaveGold();    	
		}
	}
	

	
	#region HACKSAVE
	
	
	/// <summary>
	/// Stores bools as the ints 1 and 0. GetBool is true only for exactly 1, so a missing key reads
	/// as false.
	/// </summary>
	public class PlayerPrefs2
{
    public static void SetBool(string key, bool state)
    {
        int temp = state ? 1 : 0;
        PlayerPrefs.SetInt(key, temp);
    }

    public static bool GetBool(string key)
    {
        int temp = PlayerPrefs.GetInt(key);
        if (temp == 1)
            return true;
        else
            return false;
    }
}

		#endregion
		}
