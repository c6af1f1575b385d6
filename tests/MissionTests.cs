using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	static MainController Main { get { return MainController.Instance; } }
	static GunController Gun { get { return GunController.Instance; } }
	static EnemyCollector Bots { get { return EnemyCollector.Instance; } }

	// Kill block K of the walkthrough: a hand-gun burst at the first live bot's head.
	string Kill()
	{
		return Run("aim Head", "tap Shot", "wait 0.36", "aim Head", "wait 0.36", "aim Head", "wait 7", "tap Reload", "wait 2");
	}

	// The next kill ends the mission (kills then match the bots spawned so far).
	static void WinOnNextKill()
	{
		Bots.enemyDeath = Bots.allBornCount - 1;
	}

	// The screen's lines after the commands.
	string[] Screen(params string[] commands)
	{
		return (Run(commands) + Run("screen")).Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
	}

	static int Count(string text, string line)
	{
		return Regex.Matches(text, Regex.Escape(line)).Count;
	}

	static int KillGold()
	{
		return int.Parse(Text("XPLabel").Replace("Points: ", "")) / 5;
	}

	static EnemyController[] Live()
	{
		return Object.FindObjectsOfType<EnemyController>().Where(e => e.CurrentEnemyState == EnemyController.EnemyStates.alive).ToArray();
	}

	[Fact]
	public void MissionStartSpawnsTheChosenGunTheHudAndTheBots()
	{
		string o = PlayMission("M1");
		GameObject gun = GameObject.Find("HandGun(Clone)");
		Assert.Equal("GunBorn", gun.transform.parent.name);
		Assert.Equal("Player", gun.tag);
		Assert.Equal(40, Gun.toEnemydamage);
		Assert.Equal(12, Gun.ShellsInPack);
		Assert.Contains("[analytics] Harbor 1 Hand gun 0", o);

		string[] s = Screen();
		foreach (string line in new[] { "Shot: Fire", "Release: Release", "Zoom: Zoom", "Reload: Reload", "Pause: Pause", "KillCounterLable: 0", "MovePanel", "Left: <", "Right: >", "CrossFirePanel" })
			Assert.Contains(line, s);
		foreach (string name in new[] { "TopBar", "XPPanel", "GrenadeButton", "FireRegimes", "TimerLabel" })
			Assert.DoesNotContain(s, l => l.StartsWith(name));

		GameObject[] bots = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(3, bots.Length);
		Assert.All(bots, b => Assert.Equal("Soldier(Clone)", b.name));
		Assert.Equal(3, Bots.taken.Count);
		Assert.Contains(Bots.taken, p => p.GetComponent<InitSpawnPointInfo>().primacy != 0);
		// no reinforcement before a kill
		Assert.DoesNotContain("Bot created by", o + Run("wait 5"));
		Assert.Equal(3, Bots.allBornCount);

		// the bots walk to every walk point, the last one too
		GameObject[] ways = Live()[0].WalkPoints;
		bool last = false;
		for (int i = 0; i < 120 && !last; i++)
		{
			Run("wait 1");
			last = Live().Any(b => b.CurrentWalkPoint == ways[ways.Length - 1]);
		}
		Assert.True(last);
	}

	[Fact]
	public void TimerCountsDownFreezesInPauseAndLosesAtZero()
	{
		Profile("_aviablelevel", 2);
		Restart();
		PlayMission("M2");
		Assert.Contains(Screen(), l => l.StartsWith("TimerLabel: Time Last: 8"));
		int left = int.Parse(Text("TimerLabel").Replace("Time Last: ", ""));
		Assert.InRange(left, 87, 89);   // 90 less the seconds since the load
		Run("wait 10");
		Assert.Equal("Time Last: " + (left - 10), Text("TimerLabel"));
		Run("tap Pause", "wait 5", "tap Resume");
		Assert.Equal("Time Last: " + (left - 10), Text("TimerLabel"));

		// the menu was left at once: no remote config, so no ad at the end
		string o = Run("wait 80");
		Assert.Equal("Time Last: 0", Text("TimerLabel"));
		Assert.Contains("Game State win False", o);
		// a kill after the end would complete the mission: the gun no longer fires
		WinOnNextKill();
		o += Run("aim Head", "tap Shot", "wait 4");
		Assert.DoesNotContain("Game State win True", o);
		Assert.Equal("YOU DIED", Text("WinStateLabel"));
		Assert.Equal("0", Text("RewardlLable"));
		Assert.DoesNotContain("[ad]", o);
		Assert.Equal(500, Main.allgold);
		Assert.Equal(2, PlayerPrefs.GetInt("_aviablelevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level1hasStars"));
	}

	[Fact]
	public void AllBotsDownCompletesTheMissionWithRewardStarsUnlockAndBests()
	{
		string o = AwaitRemoteConfig() + PlayMission("M1") + Kill();
		Assert.Equal("1", Text("KillCounterLable"));
		Assert.Contains("[sound] headshot1", o);
		Assert.Equal(1, MainGuiController.Instance.headshotcount);
		o += Kill() + Kill() + Kill();
		Gun.PlayerHealth = 100;   // three stars whatever the bots hit before
		o += Kill() + Run("wait 4");

		Assert.Equal(2, Count(o, "Bot created by"));   // FixedCount: the mission's 2 reinforcements
		Assert.Equal(5, Count(o, "[sound] death"));
		string[] s = Screen();
		Assert.Contains("MissionLabel: MISSION 1", s);
		Assert.Contains("WinStateLabel: MISSION COMPLETE!", s);
		Assert.Contains("kill_info: 5", s);
		Assert.Contains("Bestkill_info: 0", s);
		// every kill counts, the last one included: 5 headshots of 15 XP, a fifth of it in gold
		Assert.Contains("KillCounterLable: 5", s);
		Assert.Contains("XPLabel: Points: 75", s);
		Assert.Contains("headshots_info: 5", s);
		Assert.Equal(new[] { "star-big-yellow", "star-big-yellow", "star-big-yellow" }, Main.StarsSprite.Select(x => x.SpriteName));
		int reward = 100 + 15;
		Assert.Equal("" + reward, Text("RewardlLable"));
		Assert.Equal(500 + reward, Main.allgold);
		Assert.Equal(500 + reward, PlayerPrefs.GetInt("Gold"));
		Assert.DoesNotContain("LevelUpPopUpPanel", s);
		Assert.Equal("0", Text("RankRewardLabel"));
		Assert.Contains("[sound] mission_done01", o);
		Assert.Contains("[ad] interstitial game_end_interstitial", o);
		Assert.Equal(2, PlayerPrefs.GetInt("_aviablelevel"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level0hasStars"));
		Assert.Equal(5, PlayerPrefs.GetInt("bestKills Harbor"));
		Assert.Equal(5, PlayerPrefs.GetInt("bestHeadShotsHarbor"));

		// the next mission starts from no kills, and has no cover buttons without shelter
		s = Screen("tap ToMap", "tap M2", "tap Go", "wait 1", "tap Fight", "wait 3.5");
		Assert.Contains("KillCounterLable: 0", s);
		Assert.DoesNotContain(s, l => l.StartsWith("MovePanel"));
		Assert.Equal(0, MainGuiController.Instance.headshotcount);
	}

	// The 3/2/1 rule: 3 needs health >= 70 and a headshot, 2 a headshot with less health, 1 no headshot.
	[Fact]
	public void StarsFollowHealthAndHeadshots()
	{
		PlayMission("M1");
		Kill();
		Gun.PlayerHealth = 50;
		WinOnNextKill();
		Run("aim Head", "tap Shot", "wait 4");
		Assert.Equal("MISSION COMPLETE!", Text("WinStateLabel"));
		Assert.Equal(new[] { "star-big-yellow", "star-big-yellow", "star-big-grey" }, Main.StarsSprite.Select(x => x.SpriteName));
		Assert.Equal(2, PlayerPrefs.GetInt("Level0hasStars"));

		// the headshot that ends the mission counts for its stars
		Run("tap ToMap", "tap M1", "tap Go", "wait 1", "tap Fight", "wait 3.5");
		WinOnNextKill();
		Run("aim Head", "tap Shot", "wait 4");
		Assert.Equal(new[] { "star-big-yellow", "star-big-yellow", "star-big-yellow" }, Main.StarsSprite.Select(x => x.SpriteName));
		Assert.Equal(3, PlayerPrefs.GetInt("Level0hasStars"));
		Assert.Equal(2, PlayerPrefs.GetInt("_aviablelevel"));   // replaying M1 unlocks nothing more

		// a body kill: its 10 XP counted once; the stars past the mission's one turn grey
		Run("tap ToMap", "tap M2", "tap Go", "wait 1", "tap Fight", "wait 3.5");
		WinOnNextKill();
		Run("aim Bip001 Spine", "tap Shot", "wait 0.36", "aim Bip001 Spine", "wait 4");
		Assert.Equal("MISSION COMPLETE!", Text("WinStateLabel"));
		Assert.Equal("Points: 10", Text("XPLabel"));
		Assert.Equal(100, Gun.PlayerHealth);
		Assert.Equal(new[] { "star-big-yellow", "star-big-grey", "star-big-grey" }, Main.StarsSprite.Select(x => x.SpriteName));
		Assert.Equal(1, PlayerPrefs.GetInt("Level1hasStars"));

		// a loss shows the mission's best, and saves nothing
		Run("tap ToMap", "tap M1", "tap Go", "wait 1", "tap Fight", "wait 3.5");
		Gun.GetDamage(100);
		Run("wait 4");
		Assert.Equal("YOU DIED", Text("WinStateLabel"));
		Assert.Equal(new[] { "star-big-yellow", "star-big-yellow", "star-big-yellow" }, Main.StarsSprite.Select(x => x.SpriteName));
		Assert.Equal(3, PlayerPrefs.GetInt("Level0hasStars"));
		Assert.Equal(3, PlayerPrefs.GetInt("_aviablelevel"));
	}

	// A rank gained in the mission sets isLevelUp, which pays the rank bonus and shows the pop-up.
	[Fact]
	public void RankUpDuringAMissionPaysHundredTimesRankAndShowsThePopUp()
	{
		Profile("AllXP", 90);   // rank 2 needs 100
		Restart();
		PlayMission("M1");
		Kill();
		Assert.Equal(2, Main.playerRank);
		Gun.GetDamage(100);
		string[] s = Screen("wait 4");
		Assert.Contains("WinStateLabel: YOU DIED", s);
		Assert.Contains("RankRewardLabel: 200", s);
		Assert.Contains("NewRankLabel: New rank achieved: 2", s);
		Assert.Contains("LevelUpPopUpPanel", s);
		Assert.Equal(500 + int.Parse(Text("RewardlLable")) + 200, Main.allgold);
		Run("tap ThumbsUp");
		Assert.DoesNotContain("LevelUpPopUpPanel", Screen());

		// the next mission, with no rank gained, shows no rank bonus
		Run("tap Again", "wait 3.5");
		Gun.GetDamage(100);
		s = Screen("wait 4");
		Assert.Contains("RankRewardLabel: 0", s);
		Assert.DoesNotContain(s, l => l.StartsWith("RankRewardPanel") || l.StartsWith("NewRankLabel"));

		// past the last rank that the table holds the rank stays there
		Profile("AllXP", 3276800);
		Restart();
		Main.AddExp(10);
		Assert.Equal(15, Main.playerRank);
	}

	[Fact]
	public void AdditionalMissionPaysItsRewardOnALossOnlyWithEnoughKills()
	{
		PlayMission("A1");
		Assert.Equal(Main.AdditionalMissionInfos[0].AdditionalBots, Bots.maximumBorn);   // its own reinforcement limit
		string[] s = Screen("tap Pause");
		Assert.Contains("PauseMission: Bonus", s);
		Assert.Contains("MissionObjeText: Survive 60 seconds and down at least 2 enemies", s);
		Run("tap Resume");
		Kill();
		Kill();
		Assert.Equal(5, Bots.allBornCount);   // SurvivalEndLess: a new bot for each kill
		// every bot down before the next comes: endless, it goes on
		WinOnNextKill();
		Kill();
		Assert.False(Gun.GameEnded);
		Run("wait 60");
		Assert.Equal("MISSION Bonus", Text("MissionLabel"));
		Assert.Equal("YOU DIED", Text("WinStateLabel"));
		int reward = 300 + KillGold();
		Assert.Equal("" + reward, Text("RewardlLable"));
		Assert.Equal(500 + reward, Main.allgold);

		// no kill this time: the last mission's kills don't count for the reward
		Run("tap ToMap", "tap A1", "tap Go", "wait 1", "tap Fight", "wait 3.5", "wait 60");
		Assert.Equal("YOU DIED", Text("WinStateLabel"));
		Assert.Equal("0", Text("RewardlLable"));
		Assert.Equal(500 + reward, Main.allgold);
	}

	[Fact]
	public void HandGunFiresBurstsUntilEmptyThenMisfiresAndReloadsThroughTheAnimation()
	{
		PlayMission("M1");
		string o = Run("aim Horizon", "tap Shot", "wait 1.5");
		Assert.Contains("User Make a Semi Shots", o);
		Assert.Equal(3, Count(o, "[sound] pistol_shot"));
		Assert.Equal(9, Gun.ShellsInPack);
		Run("tap Shot", "wait 1.5", "tap Shot", "wait 1.5", "tap Shot", "wait 1.5");
		Assert.Equal(0, Gun.ShellsInPack);
		o = Run("tap Shot", "wait 0.5");
		Assert.Contains("[sound] misfire", o);
		Assert.DoesNotContain("pistol_shot", o);

		Assert.Contains("[sound] reload", Run("tap Reload"));
		Assert.Equal(0, Gun.ShellsInPack);   // refilled by the reload clip's end event
		Run("wait 1.6");
		Assert.Equal(12, Gun.ShellsInPack);
		Assert.Equal(3, Count(Run("tap Shot", "wait 1"), "[sound] pistol_shot"));
		Assert.Equal(9, Gun.ShellsInPack);
	}

	[Fact]
	public void MachineGunRegimesHitEffectsAndCrosshairSpread()
	{
		Profile("Gold", 5000);
		Restart();
		PlayMission("M1", "tap GunRight", "tap GunRight", "wait 0.6", "tap BuyButton");
		Assert.Contains("RegimeLabel: FULL AUTO", Screen());
		string o = Run("aim MetalWall", "tap Shot", "wait 1");
		Assert.Equal(3, Count(o, "[sound] minigun_shot"));   // after the 0.3 s spin-up, every 0.3 s while held
		Assert.Equal(97, Gun.ShellsInPack);
		Assert.Contains("[sound] metal_impact", o);
		Assert.Equal("MetalWall", GameObject.Find("HitMetal(Clone)").transform.parent.name);
		Assert.Equal("MetalWall", GameObject.Find("BulletHole(Clone)").transform.parent.name);
		Assert.NotNull(GameObject.Find("ImpactSound(Clone)"));
		Run("tap Release", "wait 1");
		Assert.Equal(97, Gun.ShellsInPack);

		Assert.Contains("[sound] gun_karabiner_k98_rifle_dry_fire", Run("tap FireRegimes"));
		Assert.Equal("SEMI AUTO", Text("RegimeLabel"));
		o = Run("wait 1", "aim WoodFence", "tap Shot", "wait 2");
		Assert.Equal(96, Gun.ShellsInPack);   // one shot though still held
		Assert.Equal("WoodFence", GameObject.Find("HitWood(Clone)").transform.parent.name);
		Assert.DoesNotContain("metal_impact", o);

		Run("tap Release", "tap Shot", "drag 100 0");
		Assert.Equal(5f, Gun.SpreadMutyPlayer);   // 1 + the shot + 3 drag updates
		Assert.Equal(42f, Gun.CrossFire.Width);
		Run("wait 2");
		Assert.Equal(34f, Gun.CrossFire.Height);

		// a finger still dragging keeps the spread it built, with no shot fired
		DragGesture drag = new DragGesture { Phase = ContinuousGesturePhase.Started };
		drag.Fingers.Add(new FingerGestures.Finger { IsMoving = true });
		Gun.SendMessage("OnDrag", drag);
		drag.Phase = ContinuousGesturePhase.Updated;
		Gun.SendMessage("OnDrag", drag);
		Gun.SendMessage("OnDrag", drag);
		Run("wait 1");
		Assert.Equal(38f, Gun.CrossFire.Width);   // 32 + 2 x spread 3
		drag.Phase = ContinuousGesturePhase.Ended;
		Gun.SendMessage("OnDrag", drag);
		Run("wait 0.1");
		Assert.Equal(34f, Gun.CrossFire.Width);

		Run("tap FireRegimes");
		Assert.Equal("FULL AUTO", Text("RegimeLabel"));
	}

	[Fact]
	public void SniperScopeZoomAndBulletTimeHeadshot()
	{
		Profile("Gold", 5000);
		Restart();
		PlayMission("M1", "tap GunRight", "wait 0.6", "tap BuyButton");
		string[] s = Screen("aim Head", "tap Zoom");
		Assert.Contains("SniperAimPanel", s);
		Assert.Contains("ZoomSlider: 4", s);
		Assert.DoesNotContain("CrossFirePanel", s);
		string o = Run("tap ZoomSlider", "tap ZoomSlider");
		Assert.Equal(2, Count(o, "[sound] change_part05"));
		Assert.Equal(90f, Find<Camera>("Camera").fieldOfView);

		o = Run("tap Shot");
		Assert.Contains("[sound] sniper_shot", o);
		Assert.Contains("[sound] death", o);
		Assert.Equal(0.2f, Time.timeScale);
		Assert.DoesNotContain("GameGUI", Screen());
		o = Run("wait 4");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("[sound] headshot1", o);
		s = Screen();
		Assert.Contains("GameGUI", s);
		Assert.Contains("HeadshotMark(Clone): headshot", s);
		Assert.Contains("KillCounterLable: 1", s);

		s = Screen("tap Zoom");
		Assert.DoesNotContain("SniperAimPanel", s);
		Assert.DoesNotContain(s, l => l.StartsWith("ZoomSlider"));
		Assert.Contains("CrossFirePanel", s);
	}

	[Fact]
	public void HeadHitKillsWithBonusXpTorsoHitOnlyHurtsAStrongerBot()
	{
		PlayMission("M1");
		// death sounds of two entries holding one clip: the pick still ends
		AudioClip one = new AudioClip("death1", 1f);
		foreach (EnemyController b in Live()) b.EnemyDeathSound = new[] { one, one };
		string o = "";
		Assert.True(System.Threading.Tasks.Task.Run(() => o = Kill()).Wait(20000));
		Assert.Contains("[sound] death1", o);
		Assert.Equal(1, Bots.enemyDeath);
		Assert.Equal(1, Bots.headhotCount);
		Assert.Equal(15, Main.AllXP);   // 10 XP a kill times BonusXPCoef 1.5

		EnemyController bot = Find<DamageZone>("Bip001 Spine").Bot.GetComponent<EnemyController>();
		bot.Heals = 1000;
		Run("aim Bip001 Spine", "tap Shot", "wait 0.36", "aim Bip001 Spine", "wait 0.36", "aim Bip001 Spine", "wait 0.5");
		Assert.InRange(bot.Heals, 1000 - 3 * 44, 1000 - 36);
		Assert.Equal("torso", bot.damageFrom);
		Assert.Equal(EnemyController.EnemyStates.alive, bot.CurrentEnemyState);
		Assert.Equal(1, Bots.enemyDeath);
		Assert.Equal(15, Main.AllXP);   // no XP without a kill

		// a bot's stray shots at two free bots: one killed and counted, one hurt, which runs for cover
		Run("tap Pause", "tap Restart", "wait 3.5");
		EnemyController[] hit = Live().Where(b => b.CurrentStatyonary == EnemyController.Stationarys.no).ToArray();
		hit[0].transform.Find("Head").SendMessage("GetDamage", 100);
		hit[1].transform.Find("Bip001 Spine").SendMessage("GetDamage", 10);
		Run("wait 2");
		Assert.Empty(Engine.Errors);
		Assert.Equal(1, Bots.enemyDeath);
		Assert.Equal("hidePoint", hit[1].CurrentHidePoint.tag);
	}

	[Fact]
	public void BotsThatComeNearAreAlertedByDistanceTakeCoverAndFire()
	{
		Profile("_aviablelevel", 6);
		Restart();
		PlayMission("M6");   // its first walk point is within the alert distance
		string o = "";
		for (int i = 0; i < 60 && Gun.PlayerHealth == 100; i++)
			o += Run("wait 1");
		Assert.Contains("[sound] rifle_shot", o);
		Assert.Contains(Live(), b => b.CurrentGeneralStates == EnemyController.GeneralStates.armed && b.CurrentHidePoint.tag == "hidePoint");

		// a bot that hid with the player near keeps its cover and comes out of it to fire
		foreach (EnemyController b in Live()) b.DistanceAlert = 200f;
		bool fire = false;
		for (int i = 0; i < 60 && !fire; i++)
		{
			Run("wait 1");
			fire = Live().Any(b => b.CurrentStatyonary == EnemyController.Stationarys.no && b.CurrentArmedState == EnemyController.ArmedStates.fire);
		}
		Assert.True(fire);

		// the player killed before firing a shot: every bot stops, and the mission ends once
		Gun.PlayerHealth = 1;
		o = "";
		for (int i = 0; i < 60 && !Gun.GameEnded; i++)
			o += Run("wait 1");
		Assert.Equal(1, Count(o + Run("wait 30"), "Player Died"));
	}

	[Fact]
	public void ShotBotsTakeCoverFireAndKillThePlayer()
	{
		PlayMission("M1");
		// every hide point taken at the shot (freed before they get there): the bots share one
		HidePoint[] points = Object.FindObjectsOfType<HidePoint>();
		foreach (HidePoint h in points) h.botInHideCount = 1;
		Run("aim Horizon", "tap Shot");
		foreach (HidePoint h in points) h.botInHideCount = 0;
		Assert.All(Live(), b =>
		{
			Assert.Equal(EnemyController.GeneralStates.armed, b.CurrentGeneralStates);
			Assert.Equal("hidePoint", b.CurrentHidePoint.tag);
		});
		string o = Run("wait 20");
		Assert.Contains("[sound] rifle_shot", o);
		Assert.Contains("[sound] hit_to_armor01", o);
		Assert.Contains(Object.FindObjectsOfType<HidePoint>(), h => h.botInHideCount > 0);
		Assert.Contains(Live(), b => b.CurrentArmedState != EnemyController.ArmedStates.runToHide);

		int health = Gun.PlayerHealth;
		Assert.InRange(health, 1, 99);
		for (int i = 0; i < 200 && Gun.PlayerHealth == health; i++)
			Run("wait 0.1");
		Assert.Contains("DamagePanel", Screen());

		Gun.PlayerHealth = 1;
		o = "";
		for (int i = 0; i < 60 && !Gun.GameEnded; i++)
			o += Run("wait 0.5");
		Assert.Contains("Player Died", o + Run("wait 4"));
		Assert.Equal(0, Gun.PlayerHealth);
		Assert.Equal("MISSION 1", Text("MissionLabel"));
		Assert.Equal("YOU DIED", Text("WinStateLabel"));
		Assert.Equal("0", Text("RewardlLable"));
	}

	[Fact]
	public void GrenadeBlastKillsBotsInRangeAndMedKitHealsToHundred()
	{
		Profile("ItemCount0", 1);
		Profile("ItemCount1", 1);
		Restart();
		PlayMission("M1");
		string[] s = Screen();
		foreach (string line in new[] { "GrenadeButton: Grenade", "GrenadeLabel: 1", "MedKit: Med kit", "MedKitLabel: 1" })
			Assert.Contains(line, s);

		Assert.DoesNotContain("medikit01", Run("tap MedKit"));   // not used at full health
		Assert.Equal("1", Text("MedKitLabel"));
		Gun.PlayerHealth = 70;
		Assert.Contains("[sound] medikit01", Run("tap MedKit"));
		Assert.Equal(100, Gun.PlayerHealth);
		Assert.Equal("0", Text("MedKitLabel"));
		Assert.Equal(0, PlayerPrefs.GetInt("ItemCount1"));

		EnemyController far = Live()[0];
		far.transform.position = new Vector3(25f, 0f, 60f);   // out of the blast's 10 m
		string o = Run("aim Horizon", "tap GrenadeButton");
		Assert.Contains("[sound] throw_granade", o);
		Assert.Equal("0", Text("GrenadeLabel"));
		Assert.Equal(0, PlayerPrefs.GetInt("ItemCount0"));
		s = Screen();
		Assert.DoesNotContain(s, l => l.StartsWith("GrenadeButton") || l.StartsWith("MedKit:"));

		o = Run("wait 3");
		Assert.Contains("[sound] explosion", o);
		Assert.Equal(2, Count(o, "[sound] death"));
		Assert.Equal(2, Bots.enemyDeath);
		Assert.Equal(EnemyController.EnemyStates.alive, far.CurrentEnemyState);
		Assert.Equal(25, far.Heals);
		Assert.Equal(EnemyController.GeneralStates.armed, far.CurrentGeneralStates);   // the blast alerts
	}

	[Fact]
	public void CoverMovesAmongThreePlacesAndHidesTheEdgeButton()
	{
		PlayMission("M1");
		Transform rot = GameObject.Find("RotPoint").transform;
		string o = Run("tap Left", "wait 1.5");
		Assert.Contains("[sound] move_side", o);
		Assert.Equal(-2f, rot.position.x, 1);
		string[] s = Screen();
		Assert.DoesNotContain("Left: <", s);
		Assert.Contains("Right: >", s);
		Assert.Contains("can't tap Left: it is not on the screen", Run("tap Left"));

		Run("tap Right", "wait 1.5");
		Assert.Equal(0f, rot.position.x, 1);
		s = Screen();
		Assert.Contains("Left: <", s);
		Assert.Contains("Right: >", s);

		Run("tap Right", "wait 1.5");
		Assert.Equal(2f, rot.position.x, 1);
		Assert.DoesNotContain("Right: >", Screen());
	}

	[Fact]
	public void PauseShowsObjectivesStopsTimeAndLeadsBackRestartMapOrMenu()
	{
		PlayMission("M1");
		string[] s = Screen("tap Pause");
		foreach (string line in new[] { "PauseMenu", "PauseMission: 1", "MissionObjeText: Clear the harbor: 5 terrorists", "Resume: Resume", "Restart: Restart", "Map: Map", "Menu: Menu" })
			Assert.Contains(line, s);
		Assert.Equal(0f, Time.timeScale);
		float time = Time.time;
		Vector3 bot = Live()[0].transform.position;
		Run("wait 2");
		Assert.Equal(time, Time.time);
		Assert.Equal(bot, Live()[0].transform.position);

		Run("tap Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("PauseMenu", Screen());

		Kill();
		string o = Run("tap Pause", "tap Restart", "wait 3.5");
		Assert.Contains("[scene] LoadingScreen", o);
		Assert.Contains("[scene] Mission1", o);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("[scene] Map", Run("tap Pause", "tap Map"));
		Assert.Equal(1f, Time.timeScale);

		Run("tap M1", "tap Go", "wait 1", "tap Fight", "wait 3.5");
		Assert.Contains("[scene] MainMenu", Run("tap Pause", "tap Menu"));
		Assert.Equal(1f, Time.timeScale);
		s = Screen();
		Assert.DoesNotContain("GameGUI", s);
		Assert.DoesNotContain("PauseMenu", s);

		// the points of the missions left count in no later one
		PlayMission("M1");
		WinOnNextKill();
		Run("aim Head", "tap Shot", "wait 4");
		Assert.Equal("Points: 15", Text("XPLabel"));
		Assert.Equal("103", Text("RewardlLable"));
	}
}
