/*
 * Tests for special game features, driving the game by script. Unlock writes profile values and
 * then restarts, so it always comes before PlayMission. Run feeds tap, aim, wait and send commands
 * and returns the log text. Tests search that text for sound, scene, analytics, ad and game-state
 * lines. They also read shared singletons such as EnemyCollector.Instance, MainController.Instance
 * and ADManager.Instance, and PlayerPrefs, after each step.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SpecialTests : GameTest
{
	/// <summary>
	/// Matches the exact object name among Engine.Objects and skips null entries, so callers can
	/// check for none, one or several clones with Empty, Single or Length.
	/// </summary>
	static GameObject[] Named(string name)
	{
		return Engine.Objects.Where(g => g != null && g.name == name).ToArray();
	}

	/// <summary>
	/// Regex.Escape makes the brackets in a line such as "[sound] heli_down" literal. Unescaped,
	/// "[sound]" would be a character class matching one letter. Matches do not overlap.
	/// </summary>
	static int Count(string text, string line)
	{
		return Regex.Matches(text, Regex.Escape(line)).Count;
	}

	/// <summary>
	/// The missions value goes into "_aviablelevel" and gold defaults to 500. The Restart applies
	/// the new profile.
	/// </summary>
	void Unlock(int missions, int gold = 500)
	{
		Profile("StartMoney", 1);
		Profile("Gold", gold);
		Profile("_aviablelevel", missions);
		Restart();
	}

	[Fact]
	public void BossKillWinsWithThreeStarsAndTheBotsStand()
	{
		Unlock(6, 5000);
		PlayMission("M3", "tap GunRight", "wait 0.6", "tap BuyButton");
		GameObject boss = Named("Boss(Clone)").Single();
		// The boss must stand on one of the collector's initial boss spawn points.
		Assert.Contains(EnemyCollector.Instance.InitBossSpawnPoints, p => p.transform.position == boss.transform.position);

		Run("aim BossHead", "tap Shot", "wait 6");
		Assert.False(boss.GetComponent<BossBot>().death);   // 100 of its 150 health
		// The second head shot brings the total damage past the boss's health, and the longer wait
		// covers its death and the win screen.
		string o = Run("aim BossHead", "tap Shot", "wait 6.5");
		Assert.Contains("Game State win True Stars 3", o);
		Assert.Contains("[sound] boss_death", o);
		Assert.Equal("MISSION COMPLETE!", Text("WinStateLabel"));
		Assert.Equal("Points: 150", Text("XPLabel"));   // the boss's head kill, counted once
		Assert.All(new[] { "Star1", "Star2", "Star3" }, s => Assert.Equal("star-big-yellow", Find<dfSprite>(s).SpriteName));
		// The stars key takes the mission number less one: M3 stores under Level2, just as M4
		// stores under Level3 below.
		Assert.Equal(3, PlayerPrefs.GetInt("Level2hasStars"));
		GameObject[] bots = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(2, bots.Length);
		// The two surviving bots stay alive but switch to the bossStay state instead of fighting
		// on.
		Assert.All(bots, b => Assert.Equal(EnemyController.EnemyStates.bossStay, b.GetComponent<EnemyController>().CurrentEnemyState));
	}

	[Fact]
	public void HelicopterComesAtTheThirtiethKillAndGivesItsGiftWhenDowned()
	{
		Unlock(6);
		PlayMission("M6");
		// Starting the counter at 29 makes the next head kill the thirtieth.
		EnemyCollector.Instance.enemyDeath = 29;
		Run("aim Head", "tap Shot");
		GameObject heli = Named("Helicopter(Clone)").Single();
		// The helicopter spawns within 5 units of HelyStart.
		Assert.True(Vector3.Distance(GameObject.Find("HelyStart").transform.position, heli.transform.position) < 5f);

		// After 3.5 s it sits exactly on HellyPoint and is firing.
		string o = Run("wait 3.5");
		Assert.Equal(GameObject.Find("HellyPoint").transform.position, heli.transform.position);
		Assert.Contains("[sound] heli_gun", o);
		Run("send HellyPoint BornHellycopterNow");   // one helicopter at a time
		Assert.Single(Named("Helicopter(Clone)"));

		// its gunner hit twice through a damage zone, its death sounds one clip twice: one kill, once paid and heard
		int xp = MainController.Instance.AllXP;
		AudioClip down = new AudioClip("heli_down", 2f);
		heli.GetComponent<HelyBot>().EnemyDeathSound = new[] { down, down };
		// Running the two SetDamage sends on a task with a 20 s Wait turns a hang into a failed
		// assert instead of a stalled test run.
		Assert.True(System.Threading.Tasks.Task.Run(() => o = Run("send Helicopter(Clone) SetDamage 9", "send Helicopter(Clone) SetDamage 9")).Wait(20000));
		Assert.Equal(1, Count(o, "[sound] heli_down"));
		// Two hits add only 10 XP, one kill's worth.
		Assert.Equal(xp + 10, MainController.Instance.AllXP);

		xp = MainController.Instance.AllXP;
		// The smoke child starts inactive and reflects the helicopter's damage state.
		GameObject smoke = heli.GetComponentInChildren<HellyDamage>().smoke;
		// a 3-shot burst of about 40 each, 0.4 s apart, on 100 life; aimed again before each shot
		Run("aim HelyBody", "tap Shot");
		Assert.False(smoke.activeSelf);
		// For example, 100 life less about 40 leaves 60 after the first shot with no smoke. The
		// second shot leaves about 20, which shows the smoke but gives no gift yet.
		o = Run("wait 0.3", "aim HelyBody", "wait 0.2");
		Assert.True(smoke.activeSelf);
		Assert.DoesNotContain("Gift", o);
		o = Run("aim HelyBody", "wait 0.3");
		Assert.Contains("Gift: 1 grenade(s)", o);
		// The third shot downs it, pays 1500 XP and adds one grenade. ItemCount0 holds the grenade
		// count, and the grenade UI reflects it.
		Assert.Equal(xp + 1500, MainController.Instance.AllXP);
		Assert.Equal(1, PlayerPrefs.GetInt("ItemCount0"));
		Assert.Equal("1", Text("GrenadeLabel"));
		Assert.True(Find<dfButton>("GrenadeButton").IsVisible);
		Transform body = heli.GetComponentInChildren<HellyDamage>().transform;
		float height = body.position.y;
		Run("wait 1");
		Assert.True(body.position.y < height - 1f);   // the downed body falls

		Run("send HellyPoint BornHellycopterNow");   // the downed one is forgotten
		Assert.Equal(2, Named("Helicopter(Clone)").Length);
		// After 6 s the downed helicopter is gone, leaving one flying and one wreck.
		Run("wait 6");
		Assert.Single(Named("Helicopter(Clone)"));
		Assert.Single(Named("HelyWreck(Clone)"));

		// one left flying when the mission restarts: the player's later death no longer reaches it
		HelyBot left = Named("Helicopter(Clone)").Single().GetComponent<HelyBot>();
		Run("tap Pause", "tap Restart", "wait 3.5");
		// Damage of 100 kills the player. The helicopter from before the restart stays enabled.
		GunController.Instance.GetDamage(100);
		Assert.True(left.enabled);
	}

	/// <summary>
	/// Reads the pop target's Animator "Activate" flag. A missing object makes GameObject.Find
	/// return null, and the call throws.
	/// </summary>
	static bool Raised(string pop)
	{
		return GameObject.Find(pop).GetComponent<Animator>().GetBool("Activate");
	}

	[Fact]
	public void ShootingRangeRegimes()
	{
		Unlock(4);
		PlayMission("M4");
		// The mission waits at a time scale of 0 until a regime is chosen in the menu.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Find<dfPanel>("RegimeMenu").IsVisible);

		// Passive shows the three static targets and leaves every pop target lowered.
		Run("tap Passive");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find<dfPanel>("RegimeMenu").IsVisible);
		Assert.All(new[] { "Target1", "Target2", "Target3" }, t => Assert.True(Named(t).Single().activeSelf));
		Assert.All(new[] { "Pop1", "Pop2", "Pop3" }, p => Assert.False(Raised(p)));

		Run("tap Pause", "tap Restart", "wait 3.5");
		Assert.Equal(0f, Time.timeScale);
		// After the restart the menu pauses the game again. Active hides the static targets and
		// raises the pop targets instead.
		Run("tap Active");
		Assert.All(new[] { "Target1", "Target2", "Target3" }, t => Assert.False(Named(t).Single().activeSelf));
		Assert.All(new[] { "Pop1", "Pop2", "Pop3" }, p => Assert.True(Raised(p)));
		int xp = MainController.Instance.AllXP;
		Run("aim Pop1", "tap Shot", "aim Pop1", "wait 0.5", "aim Pop1", "wait 0.5");
		// all three shots struck Pop1; only the first, on the raised target, counts
		Assert.Equal(3, Named("HitMetal(Clone)").Count(h => h.transform.parent.name == "Pop1"));
		Assert.Equal(xp + 5, MainController.Instance.AllXP);
		Assert.False(Raised("Pop1"));
		Assert.True(Raised("Pop2"));
		// Pop1 drops after its hit and Pop2 rises next.
		Assert.Equal("Time Last: 8", Text("RangeTimer"));   // 10 s less the second of shooting

		// Nine seconds run out the countdown, and four more cover the end of the game.
		string o = Run("wait 9", "wait 4");
		Assert.Equal(1, Count(o, "Game State win True"));
		Assert.False(Find<dfLabel>("RangeTimer").IsVisible);
		Assert.Equal("MISSION COMPLETE!", Text("WinStateLabel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level3hasStars"));
		// Winning M4 raises the unlocked mission count from 4 to 5.
		Assert.Equal(5, PlayerPrefs.GetInt("_aviablelevel"));
	}

	[Fact]
	public void PropsBreakIntoDebrisAtZeroHealth()
	{
		// M1 needs no Unlock and runs on the default profile.
		PlayMission("M1");
		string o = Run("aim Barrel", "tap Shot", "wait 0.3");
		Assert.Null(GameObject.Find("Barrel"));
		Assert.Single(Named("Debris(Clone)"));
		Assert.Single(Named("BarrelBlast(Clone)"));
		// the first tracer struck the ground beyond it and left sparks there
		Assert.Single(Named("Sparks(Clone)"));
		o += Run("wait 2.5");
		Assert.Empty(Named("Debris(Clone)"));   // its clip's end event (DeleteByAnim)
		Assert.Empty(Named("Tracer(Clone)"));
		Assert.Contains("[sound] explosion", o);
		Assert.Contains("[sound] break", o);
		Assert.Contains("[sound] debris_fall", o);
		Assert.Contains("[sound] shell_drop", o);

		// 50 health: the first hit (about 40) leaves it standing
		Run("aim Crate", "tap Shot");
		// The crate's heals must fall strictly between 0 and 50 after one shot.
		Assert.InRange(Find<BlastedObject>("Crate").heals, 1, 49);
		Assert.Empty(Named("Debris(Clone)"));
		// Re-aiming during the same burst lands the second shot, which breaks the crate.
		Run("aim Crate", "wait 0.5");
		Assert.Single(Named("Debris(Clone)"));
		Assert.Null(GameObject.Find("Crate"));
	}

	[Fact]
	public void BarrelBlastKillsABotWithinItsRadiusOnly()
	{
		PlayMission("M1");
		Vector3 barrel = GameObject.Find("Barrel").transform.position;
		EnemyController[] bots = GameObject.FindGameObjectsWithTag("Enemy").Select(b => b.GetComponent<EnemyController>()).ToArray();
		// the blast's radius is 6: one bot 3.6 away (behind the barrel), the others 8 and 20 away
		bots[0].transform.position = barrel + new Vector3(3f, -0.6f, 2f);
		bots[1].transform.position = barrel + new Vector3(8f, -0.6f, 0f);
		bots[2].transform.position = barrel + new Vector3(0f, -0.6f, 20f);
		string o = Run("aim Barrel", "tap Shot", "wait 0.2");
		Assert.Contains("[sound] explosion", o);
		Assert.Equal(0, bots[0].Heals);
		Assert.Equal(EnemyController.EnemyStates.death, bots[0].CurrentEnemyState);
		// A blast kill counts in the collector's death total like a shot.
		Assert.Equal(1, EnemyCollector.Instance.enemyDeath);
		Assert.All(bots.Skip(1), b => Assert.Equal(EnemyController.EnemyStates.alive, b.CurrentEnemyState));
		// Bots outside the radius keep their full 25 heals.
		Assert.All(bots.Skip(1), b => Assert.Equal(25, b.Heals));
	}

	[Fact]
	public void IntroShootsHolesUpToMaxCountThenLoadsTheMission()
	{
		Unlock(5);
		string o = Run("tap Play", "tap M5", "tap Go", "wait 1", "tap Fight");
		Animator shake = null;
		dfLabel title = null;
		int holes = 0;
		// Polls in 0.02 s steps, up to 600 steps (12 s), until the title label has faded in.
		for (int frame = 0; frame < 600 && (title == null || title.Opacity == 0f); frame++)
		{
			o += Run("wait 0.02");
			// The Intro objects exist only after the scene loads, so they are looked up once, on
			// first sight.
			if (shake == null && GameObject.Find("Intro") != null)
			{
				shake = Find<Animator>("Intro");
				title = Find<dfLabel>("Title");
			}
			int now = Named("Hole(Clone)").Length;
			if (holes == 0 && now > 0)
				Assert.True(shake.GetBool("shake"));   // later holes may come within the shake's 0.3 s
			holes = now;
		}
		Assert.Contains("[scene] Intro", o);
		Assert.Equal(1f, title.Opacity);
		// The intro stops at 5 holes, with one impact sound each.
		Assert.Equal(5, holes);
		Assert.Equal(5, Count(o, "[sound] bullet_impact"));
		Run("wait 0.3");
		Assert.False(shake.GetBool("shake"));   // ShakeEnd, the shake clip's end event

		// BaseSound plays only a clip addressed to its own object's name
		BaseSound speaker = Find<BaseSound>("Speaker");
		// Engine.Out is swapped for a StringWriter to capture only these two calls. The finally
		// block restores it, so later Run output still logs.
		StringWriter heard = new StringWriter();
		TextWriter before = Engine.Out;
		Engine.Out = heard;
		try
		{
			speaker.PlaySound(new AudioClip("announce", 1f), "Speaker");
			speaker.PlaySound(new AudioClip("other", 1f), "Radio");
		}
		finally { Engine.Out = before; }
		// Both calls log "playoneshot", but only the clip addressed to "Speaker" logs its sound
		// line.
		Assert.Equal("[sound] announce\nplayoneshot\nplayoneshot\n", heard.ToString().Replace("\r", ""));

		o = Run("wait 3.2");
		Assert.Contains("[scene] Mission1", o);
		// The analytics line reports the mission and the weapon used.
		Assert.Contains("[analytics] Night raid 5 Hand gun 0", o);
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Enemy").Length);
	}

	[Fact]
	public void SmallPartsOfTheMenuAndTheMission()
	{
		// Setting -1 before Restart shows that startup itself sets the frame rate to 60.
		Application.targetFrameRate = -1;
		Restart();
		Assert.Equal(60, Application.targetFrameRate);
		Assert.False(Find<MaxFPS>("MaxFPS").enabled);
		Assert.Equal("Tap Play to open the map", Find<SampleUI>("Sample").helpText);

		PlayMission("M1");
		Assert.Equal(DepthTextureMode.Depth, Find<Camera>("Main Camera").depthTextureMode);
		// it turns to point index 1 as it starts walking and back to 0 on reaching it, 20 away at 1.5 a second
		string o = Run("wait 60");
		// The later IndexOf starts at the first match, so the return to point 0 must come after
		// walking to point 1.
		int start = o.IndexOf("Bot walkd to point: 1");
		Assert.True(start >= 0);
		Assert.True(o.IndexOf("Bot walkd to point: 0", start) > start);
	}

	// The range's 10 s countdown is the cheapest real game end; the ad comes 4 s after it.
	string RangeGame(params string[] before)
	{
		// Any given setup commands run first. Active then starts the range, and 14.5 s covers the
		// countdown and the ad delay.
		return Run(before) + Run("tap Active", "wait 14.5");
	}

	[Fact]
	public void GameEndAdFollowsItsPlacementSetting()
	{
		Unlock(4);
		PlayMission("M4");
		// Destroying a freshly added ADManager must leave ADManager.Instance as the game's own.
		Object.Destroy(new GameObject("ADManager").AddComponent<ADManager>());   // a second one goes, the game's stays
		Run("wait 1");
		// With 2, the first and third game ends show no ad and the second shows exactly one
		// interstitial. With 0, none show.
		ADManager.Instance.ad_placement_game_end = 2;
		Assert.DoesNotContain("[ad]", RangeGame());
		// "tap Again" replays the mission, and the 3.5 s wait covers its reload before RangeGame
		// starts the range.
		Assert.Equal(1, Count(RangeGame("tap Again", "wait 3.5"), "[ad] interstitial game_end_interstitial"));
		Assert.DoesNotContain("[ad]", RangeGame("tap Again", "wait 3.5"));
		ADManager.Instance.ad_placement_game_end = 0;
		Assert.DoesNotContain("[ad]", RangeGame("tap Again", "wait 3.5"));
		Assert.DoesNotContain("[ad]", RangeGame("tap Again", "wait 3.5"));
	}
}
