/*
 * Spawns and tracks a level's enemies from the mission data held by MainController. Start reads
 * the mission's regime, bot pick rule, initial bot count and boss and helicopter flags. It then
 * puts the initial bots on shuffled spawn points and starts a repeating AddBot timer. BotKilledNow
 * counts each kill into death and enemyDeath. Each unit of death lets the timer spawn one
 * reinforcement through BornEnemy, and EndGameState(true) is called once kills reach allBornCount.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyCollector : MonoBehaviour	
{
	/// <summary>
	/// Set in Awake; a later EnemyCollector destroys its own GameObject, so this keeps the first
	/// one.
	/// </summary>
	public static EnemyCollector Instance;
	/// <summary>
	/// Filled from the "Enemy" tag by AlertForEnemy and SetEnemyDie; ChangeBotParam walks whatever
	/// it holds at that moment.
	/// </summary>
	public GameObject[] enemys;
	/// <summary>
	/// Total kills this level, reset to zero in Start, shown in the GUI and compared with
	/// allBornCount to end the level.
	/// </summary>
	public int enemyDeath;
	private EnemyController EnemyState;
	/// <summary>
	/// Found in Start by the "Respown" tag; each reinforcement appears at a random one.
	/// </summary>
	public GameObject[] respowns;
	public GameObject[] BotsPrefab;
	public GameObject BossPrefab;

	/// <summary>
	/// Reinforcement budget for FixedCount; overwritten from Mission.AdditionalBots and lowered
	/// once per reinforcement.
	/// </summary>
	public int maximumBorn = 20;

	private GameObject currentBotPrefab;

	/// <summary>
	/// Kills not yet replaced: BotKilledNow adds one and BornEnemy takes one, so at 0
	/// InstantiateBotByCall spawns nothing.
	/// </summary>
	public int death;
	public int headhotCount;

	public enum Regimes {
		askRegime,
		CountDown,
		SurvivalEndLess,
		FixedCount
	}
	public enum RandomRegimes {
		Rand,
		First,
		Last,
		Boss
	}
	public Regimes CurrentRegime;
	public RandomRegimes CurrentRandomRegime;
	
	public List<GameObject> InitSpawnPointsList;
	
	
	public GameObject[] InitSpawnPoints;
	
	public GameObject[] InitBossSpawnPoints;
	
	public int[] initArray;
	
	int i, oldi;
	/// <summary>
	/// Overwritten from the mission's initialBots before RandomSpawnPoints uses it.
	/// </summary>
	public int InitialBorn =3;

	/// <summary>
	/// Counts every spawned bot and boss, initial ones included.
	/// </summary>
	public int allBornCount = 0;
	bool hasBoss = false;

	public bool hasHely;
	/// <summary>
	/// Initial spawn points picked by RandomSpawnPoints, one bot each.
	/// </summary>
	public List<GameObject> taken;
	
	public bool prim = false;
	/// <summary>
	/// Number of primacy points RandomSpawnPoints moved into taken.
	/// </summary>
	public int pr = 0;

	// The data of the mission being played: an additional mission's when additional is set.
	MissionBase Mission { get { return (MainController.Instance.additional ? MainController.Instance.AdditionalMissionInfos : MainController.Instance.MissionInfos)[MainController.Instance.CurentLevel]; } }

	/// <summary>
	/// Both branches do the same work and differ only in which mission list they read. A mission
	/// askRegime becomes FixedCount here because the first test matches it. A Boss random regime
	/// matches no branch and leaves the inspector value. Must run before the initial spawn, as
	/// Start does, since InitialBorn, hasBoss and the regimes decide it.
	/// </summary>
	void GetParametersFromMain()
	{
		maximumBorn = Mission.AdditionalBots;
		if (!MainController.Instance.additional) 
		{
			hasHely = MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].IsHasHely == MissionBase.HasHellycopter.yes ? true : false;
			if (MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].CurrentRegime == MissionBase.Regimes.askRegime) {
								CurrentRegime = Regimes.FixedCount;
			} else if (MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].CurrentRegime == MissionBase.Regimes.SurvivalEndLess) {
								CurrentRegime = Regimes.SurvivalEndLess;
			} else if (MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].CurrentRegime == MissionBase.Regimes.CountDown) {
								CurrentRegime = Regimes.CountDown;
			} else if (MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].CurrentRegime == MissionBase.Regimes.askRegime) {
								CurrentRegime = Regimes.askRegime;
			}
			
			if (MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].CurrentRandomRegime == MissionBase.RandomRegimes.Rand) {
								CurrentRandomRegime = RandomRegimes.Rand;
			} else if (MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].CurrentRandomRegime == MissionBase.RandomRegimes.First) {
								CurrentRandomRegime = RandomRegimes.First;
			} else if (MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].CurrentRandomRegime == MissionBase.RandomRegimes.Last) {
								CurrentRandomRegime = RandomRegimes.Last;
			}
			
			
			InitialBorn = MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].initialBots;
			hasBoss = MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].HasBoss;
			
			// A timed mission loads its countdown into the GUI and starts it; NOTIME hides the
			// countdown.
			if (MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].CurrentTimer == MissionBase.HasTimer.Timer) {
								MainGuiController.Instance.CountDownActivate (true);
								MainGuiController.Instance.gametimer = MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].timerCountdown;
								MainGuiController.Instance.goTimer = true;
			} else if (MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].CurrentTimer == MissionBase.HasTimer.NOTIME) {
								MainGuiController.Instance.CountDownActivate (false);
			}
		}
		else{
			
			hasHely = MainController.Instance.AdditionalMissionInfos[MainController.Instance.CurentLevel].IsHasHely == MissionBase.HasHellycopter.yes ? true : false;
			if (MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].CurrentRegime == MissionBase.Regimes.askRegime) {
				CurrentRegime = Regimes.FixedCount;
			} else if (MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].CurrentRegime == MissionBase.Regimes.SurvivalEndLess) {
				CurrentRegime = Regimes.SurvivalEndLess;
			} else if (MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].CurrentRegime == MissionBase.Regimes.CountDown) {
				CurrentRegime = Regimes.CountDown;
			} else if (MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].CurrentRegime == MissionBase.Regimes.askRegime) {
				CurrentRegime = Regimes.askRegime;
			}
			
			if (MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].CurrentRandomRegime == MissionBase.RandomRegimes.Rand) {
				CurrentRandomRegime = RandomRegimes.Rand;
			} else if (MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].CurrentRandomRegime == MissionBase.RandomRegimes.First) {
				CurrentRandomRegime = RandomRegimes.First;
			} else if (MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].CurrentRandomRegime == MissionBase.RandomRegimes.Last) {
				CurrentRandomRegime = RandomRegimes.Last;
			}
			
			
			InitialBorn = MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].initialBots;
			hasBoss = MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].HasBoss;
			
			if (MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].CurrentTimer == MissionBase.HasTimer.Timer) {
				MainGuiController.Instance.CountDownActivate (true);
				MainGuiController.Instance.gametimer = MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].timerCountdown;
				MainGuiController.Instance.goTimer = true;
			} else if (MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].CurrentTimer == MissionBase.HasTimer.NOTIME) {
				MainGuiController.Instance.CountDownActivate (false);
			}
		
		}
	}
	
	void HelyCalculator()
	{
		// BotKilledNow raises enemyDeath before this call, so a helicopter comes on kills 30, 60,
		// 90 and so on.
		if(hasHely == true && enemyDeath%30==0){
			HelyMaster.Instance.BornHellycopterNow();
		}
	
	}

	private void Awake()
	{
		if (Instance)
			Destroy (this.gameObject);
		else
			Instance = this;
	}

	void  OnLevelWasLoaded ( int level  ){

		// Deferred one second, then SetGooleParams sends the event for the mission just loaded.
		Invoke ( "SetGooleParams" , 1f);

	}

	 void SetGooleParams()
	{
		string levelNumber = null;
		if (MainController.Instance.additional) {
			MissionBase mission = MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel];
			// Shown one higher than the index, so IndexLevel 0 is sent as "1".
			levelNumber = "" + (mission.IndexLevel+1);
			// Logs the mission description, level number and equipped gun's name with a value of
			// 0.
			GoogleAnalyticsV3.instance.LogEvent( mission.LevelDiscription, levelNumber, ItemStore.Instance.Inventory[MainController.Instance.GunIndex].Name,0L );
			print(mission.LevelDiscription+" "+ levelNumber+" "+ItemStore.Instance.Inventory [MainController.Instance.GunIndex].Name);

		}
		else if (!MainController.Instance.additional){
			MissionBase mission = MainController.Instance.MissionInfos [MainController.Instance.CurentLevel];
			levelNumber = "" + (mission.IndexLevel+1);
			GoogleAnalyticsV3.instance.LogEvent( mission.LevelDiscription, levelNumber, ItemStore.Instance.Inventory[MainController.Instance.GunIndex].Name,0L );
			print(mission.LevelDiscription+" "+ levelNumber+" "+ItemStore.Instance.Inventory [MainController.Instance.GunIndex].Name);	
		}
		Debug.Log("Send Params to Google" );
	}
	
	void Start()
	{
		// Runs first so the regime, InitialBorn and hasBoss are set before anything spawns.
		GetParametersFromMain();
		taken.Clear();
		InitSpawnPointsList.Clear();
		respowns = GameObject.FindGameObjectsWithTag("Respown");
		
		// The interval is drawn once from Random.value, between 0 and 1 second, and kept for the
		// level; AddBot does nothing until a kill gives death credit.
		InvokeRepeating("AddBot", 0,Random.value); 
		
		// Runs on enemys as it stands before the spawn, and again below after it.
		ChangeBotParam();
		if (MainController.Instance.additional) {
						if (MainController.Instance.AdditionalMissionInfos [MainController.Instance.CurentLevel].CurrentTimer == MissionBase.HasTimer.Timer) {
				MainGuiController.Instance.goTimer = true;
						}
				} else {
			if (!MainController.Instance.additional && MainController.Instance.MissionInfos [MainController.Instance.CurentLevel].CurrentTimer == MissionBase.HasTimer.Timer) {
				MainGuiController.Instance.goTimer = true;
			}		
		}
		InitSpawnPoints = GameObject.FindGameObjectsWithTag ( "InitSpawn" );
		
		
		
		// A fresh list replaces the one cleared above; RandomSpawnPoints fills it.
		InitSpawnPointsList = new List<GameObject>();
		
		// Names carry the index in found order, before RandomSpawnPoints shuffles the array.
		for (int i = 0; i < InitSpawnPoints.Length; i++) {
			InitSpawnPoints[i].name = "InitSpawnPoint_# " + i;
		}
		
		InitBossSpawnPoints = GameObject.FindGameObjectsWithTag( "InitBossSpawn");
		
		for (int i = 0; i < InitBossSpawnPoints.Length; i++) {
			InitBossSpawnPoints[i].name = "InitBossSpawnPoint_# " + i;
		}
		
		
		
		
		
		enemyDeath = 0;
		
		// The initial bots and the boss enter allBornCount before any kill, so the end test in
		// BotKilledNow includes them.
		RandomSpawnPoints(InitialBorn);
		if (hasBoss) {
						AddBoss ();
				}
		
		ChangeBotParam();
		Invoke( "LevelParametersToFlurry" , 2);
		
	}
	
	void  LevelParametersToFlurry (  )
	{
	}
	
	void  ChangeBotParam (  )
	{
		// Applies only to bots already in enemys, which AlertForEnemy fills. Stats come from the
		// mission being played.
		if(InitialBorn > 0 ){			
			for(int j=0;j<enemys.Length;j++)
			{
				EnemyState = enemys[j].GetComponent<EnemyController>();
				EnemyState.fireRate = Mission.BotFireRate;
				EnemyState.toPlayerDamage = Mission.BotDamageToPlayer;
				EnemyState.randRange = Mission.BotFireSpread;

			}
		}
		
	}
	
	void  AddBot (  )
	{ 
		InstantiateBotByCall(1);
	}
	
	void  RandomCurrentBot (  )
	{
		// Random.Range with ints excludes the top value, so any prefab index can come up; with
		// Boss no branch runs and the last pick stays.
		if (CurrentRandomRegime == RandomRegimes.Rand) {
			currentBotPrefab = BotsPrefab[Random.Range(0, BotsPrefab.Length)];
		}
		else if (CurrentRandomRegime == RandomRegimes.First) {
			currentBotPrefab = BotsPrefab[0];
		}
		else if (CurrentRandomRegime == RandomRegimes.Last) {
			currentBotPrefab = BotsPrefab[BotsPrefab.Length-1];
		}
	}
	
	public void InstantiateBotByCall (int count  )
	{
		// Only SurvivalEndLess and FixedCount spawn reinforcements; CountDown and askRegime never
		// do.
		if (CurrentRegime == Regimes.SurvivalEndLess) {
			if (death > 0) {
				for (int j = 0; j < count; j++) {
					BornEnemy();
				}
			}
		}
		
		
		else if (CurrentRegime == Regimes.FixedCount) {
			// Budget and credit are checked once before the loop, not for each bot of count.
			if (maximumBorn > 0 && death > 0) {
				for (int j = 0; j < count; j++) {
					BornEnemy();
					maximumBorn--;
				}
			}
			
		}
	}
	
	void BornEnemy ()
	{
		RandomCurrentBot ();
		
		// Any respawn point can be picked, including the one used last time.
		GameObject current_respawn = respowns [Random.Range (0, respowns.Length )]; 
		
		GameObject bot = Instantiate (currentBotPrefab, current_respawn.transform.position, current_respawn.transform.rotation) as GameObject;
		// Reinforcements start armored and get the mission's fire rate, damage and spread; initial
		// bots get the stats but not this call.
		bot.GetComponent<EnemyController> ().SetToTrueArmoredState ();
		bot.GetComponent<EnemyController> ().fireRate = Mission.BotFireRate;
		bot.GetComponent<EnemyController> ().toPlayerDamage = Mission.BotDamageToPlayer;
		bot.GetComponent<EnemyController> ().randRange = Mission.BotFireSpread;
		Debug.Log ("Bot created by " + current_respawn.name);
		// Spends the kill credit that allowed this spawn.
		death--;
		allBornCount++;
	}
	
	void  RandomSpawnPoints ( int initbots  )
	{
		// Fisher–Yates shuffle: each position swaps with a random one from itself to the end, so
		// with 4 points position 0 swaps with any of 0..3.
		for (int i = 0; i < InitSpawnPoints.Length; i++)
		{
			GameObject temp = InitSpawnPoints[i];
			int randomIndex = Random.Range(i, InitSpawnPoints.Length);
			InitSpawnPoints[i] = InitSpawnPoints[randomIndex];
			InitSpawnPoints[randomIndex] = temp;
		}
		for (int i = 0; i < InitSpawnPoints.Length; i++) {
			
			InitSpawnPointsList.Add(InitSpawnPoints[i]);
			
		}
		
		for (int i = 0; i < InitSpawnPointsList.Count; i++) {
			
			// Points with nonzero primacy are always taken whatever the shuffle. Remove shifts
			// later items left, so i-- rechecks the same index.
			if(InitSpawnPointsList[i].GetComponent<InitSpawnPointInfo>().primacy != 0){
				
				taken.Add(InitSpawnPointsList[i]);
				InitSpawnPointsList.Remove(InitSpawnPointsList[i]);
				pr++;
				i--;
			}
		}
		
		
		// Fills the rest from the shuffled non-primacy points: with initbots 3 and pr 1, the first
		// two are taken. The list needs at least initbots-pr points left.
		for (int i = 0; i < initbots-pr; i++) {
			
			taken.Add(InitSpawnPointsList[i]);
			
			
		}
		
		// Bots spawn only when exactly initbots points were taken. With more primacy points than
		// initbots, nothing spawns and the count is logged.
		if (taken.Count == initbots) {
			
			for (int i = 0; i < taken.Count; i++) {
				RandomCurrentBot();
				GameObject bot = Instantiate (currentBotPrefab, taken[i].transform.position, taken[i].transform.rotation) as GameObject;
				// Each initial bot takes its stationary type from the InitSpawnPointInfo of its
				// point.
				int stat = taken[i].GetComponent<InitSpawnPointInfo>().Stationarys;
				bot.GetComponent<EnemyController>().SetStatyonaryType(stat);
				bot.GetComponent<EnemyController> ().fireRate = Mission.BotFireRate;
				bot.GetComponent<EnemyController> ().toPlayerDamage = Mission.BotDamageToPlayer;
				bot.GetComponent<EnemyController> ().randRange = Mission.BotFireSpread;
				allBornCount++;
			}
		} else {
			Debug.Log("Wrong data for spawn Take lenght " + taken.Count);
		}
	}
	
	
	void  AddBoss (  )
	{
		// Boss goes to a random boss point with identity rotation and gets none of the mission's
		// bot stats.
		Instantiate (BossPrefab, InitBossSpawnPoints [Random.Range( 0, InitBossSpawnPoints.Length)].transform.position, Quaternion.identity);
		allBornCount++;

	}
	
	
	public void  AlertForEnemy (  )
	{
		// Refreshes enemys so a following ChangeBotParam reaches the live bots, then sets each one
		// armored.
		enemys = GameObject.FindGameObjectsWithTag ( "Enemy" );
		
		for (int j = 0; j < enemys.Length; j++) {
			EnemyState = enemys [j].GetComponent<EnemyController> ();
			EnemyState.SetToTrueArmoredState ();
		}
	}
	
	public void  BotKilledNow (  )
	{ 
		// Each kill credits one reinforcement for the AddBot timer.
		death++;
		enemyDeath++;
		HelyCalculator();
		MainGuiController.Instance.killcounter = enemyDeath;
		MainGuiController.Instance.KillCountLable.Text = "" + enemyDeath;
		
		// The level ends as soon as kills match the enemies spawned so far, the boss included. A
		// reinforcement not yet spawned does not count. Endless survival goes on to its timer.
		if (enemyDeath == allBornCount && CurrentRegime != Regimes.SurvivalEndLess) {
			MainGuiController.Instance.EndGameState(true);
		}
	}
	
	public void  SetEnemyDie (  )
	{
		// Found once before the loop, so the bots are stopped also when no shot has filled enemys yet.
		enemys = GameObject.FindGameObjectsWithTag ( "Enemy" );
		for (int j = 0; j < enemys.Length; j++) {
			
			EnemyState = enemys [j].GetComponent<EnemyController> ();
			EnemyState.CurrentEnemyState = EnemyController.EnemyStates.bossStay;
		}
	}
	
	
	
	
}
