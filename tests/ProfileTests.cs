/*
 * Tests of the saved profile, the menu options, the audio cues and the remote ad settings, driven
 * through the GameTest harness. Run plays scripted taps, waits and messages and returns the logged
 * output, Text reads a label, and Restart starts the game again. Each test sets state in one run
 * and checks MainController fields, PlayerPrefs keys or the screen dump after a Restart.
 * ShowsAdSettings polls in rounds because the ad config is read off the main thread.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class ProfileTests : GameTest
{
	[Fact]
	public void StartBonusIsPaidOnceAndTheProfileSurvivesARestart()
	{
		// The StartMoney flag is expected to be stored already before Play is first tapped.
		Assert.Equal(1, PlayerPrefs.GetInt("StartMoney"));
		Run("tap Play");
		Assert.Equal("$ 500", Text("GoldValueLabel"));
		MainController main = MainController.Instance;
		main.AddExp(150);   // rank 2 needs 100: 50 XP carried into rank 2
		// Level 0 is selected first, so the stars and best kills below are recorded for mission 1,
		// which is what M1 shows after the restart.
		main.CurentLevel = 0;
		main.SetStars(2);
		main.SetCurrentHeadShotKills(5, 3);
		// The 500 start bonus plus 40 gives the 540 checked after the restart.
		main.AddGold(40);

		Restart();
		// Re-read after Restart so the assertions see the controller of the restarted game.
		main = MainController.Instance;
		Assert.Equal(540, main.allgold);
		// Order is rank, XP within the rank, total XP.
		Assert.Equal(new[] { 2, 50, 150 }, new[] { main.playerRank, main.rangXP, main.AllXP });
		string map = Run("tap Play", "screen");
		Assert.Contains("GoldValueLabel: $ 540", map);
		Assert.Contains("M1Star2: star-yellow", map);
		Assert.Contains("M1Star3: star-grey", map);
		// Two stars on mission 1 are expected to unlock M2 while M3 stays locked.
		Assert.DoesNotContain("M2 [disabled]", map);
		Assert.Contains("M3 [disabled]", map);
		Run("tap M1");
		Assert.Equal("5", Text("BestKills"));
		Assert.Equal("3", Text("BestHeadshots"));
	}

	[Fact]
	public void MenuSettingsAndLanguageAreSavedAndRestored()
	{
		string menu = Run("screen");
		Assert.DoesNotContain("OptionsWindow", menu);
		Assert.DoesNotContain("Debug", menu);
		Assert.Contains("[music] menu_theme", menu);
		string options = Run("tap Options", "screen");
		Assert.Contains("[sound] Click", options);
		Assert.Contains("Music: Music On", options);
		Assert.Contains("Sfx: Sounds On", options);
		Assert.Contains("Language: English", options);

		// Two Language taps move from English to German, stored as index 2.
		string off = Run("tap Music", "tap Sfx", "tap Language", "tap Language", "screen");
		Assert.Contains("Music: Music Off", off);
		Assert.Contains("Sfx: Sounds Off", off);
		Assert.Contains("Language: German", off);
		Assert.DoesNotContain("[music]", off);
		Assert.Equal(1, Count(off, "[sound] Click"));   // only the Music tap; Sfx muted the rest
		Assert.Equal(2, PlayerPrefs.GetInt("LanguageIndex"));
		Assert.DoesNotContain("OptionsWindow", Run("tap CloseOptions", "screen"));

		// Both toggles are read back as off, so opening Options logs neither the click nor any
		// track.
		Restart();
		string again = Run("tap Options", "screen");
		Assert.Contains("Music: Music Off", again);
		Assert.Contains("Sfx: Sounds Off", again);
		Assert.DoesNotContain("[sound]", again);
		Assert.DoesNotContain("[music]", again);
		Assert.Equal(dfLanguageCode.DE, Find<dfLanguageManager>("MainMenu").CurrentLanguage);
		Assert.Contains("Language: German", again);
		Run("tap Language");
		Assert.Equal(dfLanguageCode.EN, Find<dfLanguageManager>("MainMenu").CurrentLanguage);   // the next after German
		Assert.Contains("Game Will Exit", Run("tap Exit"));
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void UiClipsVoicesAndTheTrackOfEachScenePlay()
	{
		Assert.Contains("[sound] Click", Run("tap Options"));
		string map = Run("tap Play", "screen");
		Assert.Contains("[sound] Click", map);
		Assert.Contains("[music] menu_theme", map);
		Assert.Contains("[sound] Click", Run("tap AddGold"));
		// a second voice waits for the busy one (the voice clip lasts 1 s)
		Assert.Equal(1, Count(Run("send GUIController DoVoice hit_to_armor01", "send GUIController DoVoice hit_to_armor01"), "[sound] hit_to_armor01"));
		// After the first clip's second has passed, the waiting voice plays exactly once.
		Assert.Equal(1, Count(Run("wait 1.1"), "[sound] hit_to_armor01"));

		// The wait lets the shop open before GunRight, whose tap plays the equip clip.
		Assert.Contains("[sound] equip_head01", Run("tap CloseGold", "tap MapShop", "wait 1", "tap GunRight"));
		string mission = Run("tap ShopBack", "tap M1", "tap Go", "wait 1", "tap Fight", "wait 3.5", "screen");
		Assert.Contains("[music] battle_theme", mission);
		Assert.DoesNotContain("[music] menu_theme", mission);
	}

	[Fact]
	public void RemoteAdSettingsReachTheMenuAndTheAdManager()
	{
		Assert.Equal("0", Text("ad_end_gameLabel"));
		Assert.True(ShowsAdSettings(1, 1, 0));

		// Points the config at a missing file so the restart reads no remote values and all three
		// settings are expected to fall back to 0; the finally block restores the old path.
		string config = Environment.GetEnvironmentVariable("PARSE_CONFIG_FILE");
		Environment.SetEnvironmentVariable("PARSE_CONFIG_FILE", "/nonexistent/parse-config.json");
		try
		{
			Restart();
			Assert.True(ShowsAdSettings(0, 0, 0));
		}
		finally
		{
			Environment.SetEnvironmentVariable("PARSE_CONFIG_FILE", config);
		}
	}

	// Parsetest reads the config in a thread-pool continuation and shows the fields 3 s of game time
	// later (milliseconds here) while a new read rewrites them: each round lets the pool drain in
	// real time, and up to five 3 s rounds are looked at (see the report on Parsetest).
	bool ShowsAdSettings(int startGame, int endGame, int startLevel)
	{
		for (int round = 0; round < 5; round++)
		{
			SpinWait.SpinUntil(() => ThreadPool.PendingWorkItemCount == 0, 5000);
			Thread.Sleep(20);
			// The first round waits 3.5 s and later rounds wait 3 s, matching one refresh each.
			Run(round == 0 ? "wait 3.5" : "wait 3");
			// All three labels and the ad manager's end-game placement must match in the same
			// round.
			if (Text("ad_start_gameLabel") == "ad_start_game " + startGame && Text("ad_end_gameLabel") == "ad_end_game " + endGame
				&& Text("ad_start_levelLabel") == "ad_start_level " + startLevel && ADManager.Instance.ad_placement_game_end == endGame)
				return true;
		}
		return false;
	}

	[Fact]
	public void ALevelPinOnTheMapSetsTheNextLevel()
	{
		Run("tap Play");
		// A nonzero level shows that the pin itself resets it to 0.
		MainController.Instance.CurentLevel = 4;
		Run("send LevelPin OnMouseDown");
		Assert.Equal(0, MainController.Instance.CurentLevel);
	}

	/// <summary>
	/// Counts non-overlapping matches, because each search resumes after the end of the last match:
	/// "aaa" with "aa" gives 1.
	/// </summary>
	static int Count(string text, string part)
	{
		int n = 0;
		for (int i = text.IndexOf(part); i >= 0; i = text.IndexOf(part, i + part.Length)) n++;
		return n;
	}
}
