// Scenes 0 (main menu, with the persistent UI root made the first time), 1 (map), 2 (gun shop)
// and 7 (loading screen).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// The looping music tracks (heard while not muted; GameHost's screen lists them).
	public static readonly List<AudioSource> MusicSources = new List<AudioSource>();

	/// <summary>
	/// Scene 0. The persistent root must exist before the Find and FindObjectOfType calls below;
	/// otherwise they come back empty.
	/// </summary>
	static void MainMenu()
	{
		// The root is built only on the first visit. Later visits find it by this name, which must
		// match the one given in PersistentRoot.
		if (GameObject.Find("Main GUN UI Root") == null)
			PersistentRoot();

		GameObject menu = B.Panel("MainMenu", null).gameObject;
		MainUIController ui = menu.AddComponent<MainUIController>();
		ui.LangManager = menu.AddComponent<dfLanguageManager>();
		// The dropdown's Items below list the same languages in the same order. Keep the two
		// arrays aligned.
		ui.Codes = new[] { dfLanguageCode.EN, dfLanguageCode.RU, dfLanguageCode.DE };
		Parsetest parse = B.Go("Parsetest").AddComponent<Parsetest>();
		MainController main = Object.FindObjectOfType<MainController>();
		// This name must match the GUIController object made in PersistentRoot. If Find returns
		// null, the GetComponent call throws.
		MainGuiController gui = GameObject.Find("GUIController").GetComponent<MainGuiController>();
		Clicky(B.Button("Play", menu, "Play", main, "LoadMapScene"));
		Clicky(B.Button("Shop", menu, "Gun shop", gui, "LoadGunShopLevelBtnFromMenu"));
		Clicky(B.Button("Options", menu, "Options", ui, "OnOptions"));
		Clicky(B.Button("Exit", menu, "Exit", main, "ExitGame"));
		// The debug button is not passed through Clicky, so it plays no click sound.
		ui.DebugButton = B.Button("Debug", menu, "Debug", parse, "SetDebugParams");
		parse.ad_start_gameLabel = B.Label("ad_start_gameLabel", menu, "0");
		parse.ad_end_gameLabel = B.Label("ad_end_gameLabel", menu, "0");
		parse.ad_start_levelLabel = B.Label("ad_start_levelLabel", menu, "0");

		GameObject options = B.Panel("OptionsWindow", menu).gameObject;
		ui.OptionsWindow = options.GetComponent<dfPanel>();
		ui.MusicButton = Clicky(B.Button("Music", options, "Music On", ui, "MusicSwither"));
		ui.SfxButton = Clicky(B.Button("Sfx", options, "Sounds On", ui, "SfxSwither"));
		ui.LangDrop = B.Ui<dfDropdown>("Language", options);
		ui.LangDrop.Items = new[] { "English", "Russian", "German" };
		// A tap on the dropdown picks its next language, then the selection event reaches ChangeLanguage.
		dfDropdown drop = ui.LangDrop;
		// Items.Length is 3, so index 2 wraps to 0, and an index of -1 also becomes 0.
		drop.Click += (c, e) => drop.SelectedIndex = (drop.SelectedIndex + 1) % drop.Items.Length;
		drop.BindClick(ui, "ChangeLanguage");
		Clicky(B.Button("CloseOptions", options, "Close", ui, "OffOptions"));

		B.Go("MaxFPS").AddComponent<MaxFPS>();
		B.Go("MenuNode").AddComponent<MenuNode>().sceneName = "Map";
		B.Go("Sample").AddComponent<BasicSample>().helpText = "Tap Play to open the map";
	}

	// A menu button that also plays the click sound.
	static dfButton Clicky(dfButton b)
	{
		GUISoundBtn s = b.gameObject.AddComponent<GUISoundBtn>();
		s.click = "Click";
		b.BindClick(s, "DoClick");
		return b;
	}

	// The objects that live through every scene: the UI root with the HUD and panels, and the
	// controllers under it (their Awake keeps the root with DontDestroyOnLoad).
	static void PersistentRoot()
	{
		GameObject root = B.Go("Main GUN UI Root");
		// Cleared before the two Music calls add to it, so the list holds only this root's tracks.
		MusicSources.Clear();
		MainController main = B.Go("MainController", root).AddComponent<MainController>();
		GameObject guiGo = B.Go("GUIController", root);
		MainGuiController gui = guiGo.AddComponent<MainGuiController>();
		GUISoundManager sound = guiGo.AddComponent<GUISoundManager>();
		ItemStore store = B.Go("GUNStoreController", root).AddComponent<ItemStore>();
		B.Go("CoreEvents", root).AddComponent<StoreEventHandler>();
		B.Go("ADManager", root).AddComponent<ADManager>();

		// sounds
		sound.GUISoundSource = B.Source(B.Go("GUISource", guiGo));
		sound.voiceSource = B.Source(B.Go("VoiceSource", guiGo), B.Clip("voice", 1f));
		// Menu music starts audible and battle music starts muted.
		sound.MenuMusicSource = Music(B.Go("MenuMusicSource", guiGo), "menu_theme", false);
		sound.GameMusicSource = Music(B.Go("GameMusicSource", guiGo), "battle_theme", true);
		List<AudioClip> clips = new List<AudioClip>();
		// After this loop the array holds these 15 names at indices 0 to 14. hit_to_armor01 is
		// added last, at index 15.
		foreach (string n in new[] { "Click", "change_part01", "change_part02", "change_part03", "change_part05",
			"no_money_to_buy01", "mission_done01", "after_screen_music_win", "after_screen_music_death", "headshot1",
			"throw_granade", "medikit01", "move_side", "equip_head01", "gun_karabiner_k98_rifle_dry_fire" })
			clips.Add(B.Clip(n));
		clips.Add(B.Clip("hit_to_armor01", 1f));
		sound.sounds = clips.ToArray();

		// top bar, XP panel, gold store
		main.ToBarPanel = B.Panel("TopBar", root, false);
		B.Label("GoldValueLabel", main.ToBarPanel.gameObject, "$ 0");
		B.Button("AddGold", main.ToBarPanel.gameObject, "+", main, "GoldPanelIsActivate");
		main.XPGamePanel = B.Panel("XPPanel", root, false);
		main.GoldPanel = B.Panel("GoldPanel", root, false);
		GameObject gold = main.GoldPanel.gameObject;
		GoldStore goldStore = gold.AddComponent<GoldStore>();
		// packs and buttons pair by index. The loop's bound of 3 is the length of both.
		string[] packs = { "Get_10K", "Get_100K", "Get_1M" }, buttons = { "Get 10000 Gold", "Get 100000 Gold", "Get 1000000 Gold" };
		for (int i = 0; i < 3; i++)
			goldStore.GoldGet.Add(new GoldBase { Name = packs[i], BuyBtn = B.Button(buttons[i], gold, buttons[i]) });
		B.Button("CloseGold", gold, "Close", main, "GoldPanelIsDeActivate");

		// the mission HUD
		GameObject hud = B.Panel("GameGUI", root, false).gameObject;
		main.GameGUNGUI = hud.GetComponent<dfPanel>();
		B.Button("Shot", hud, "Fire", gui, "ShotByBtn");
		B.Button("Release", hud, "Release", gui, "ReleaseShootBtn");
		B.Button("Zoom", hud, "Zoom", gui, "ZoomByBtn");
		B.Button("Reload", hud, "Reload", gui, "RealoadingBtn");
		B.Button("FireRegimes", hud, "Mode").gameObject.AddComponent<FireRegimesSlider>();
		B.Label("RegimeLabel", hud, "");
		B.Button("GrenadeButton", hud, "Grenade", gui, "GrenadeDrop");
		B.Label("GrenadeLabel", hud, "0");
		gui.MedKitButton = B.Button("MedKit", hud, "Med kit", gui, "FirstAidToPlayer");
		gui.MedKItCount = B.Label("MedKitLabel", hud, "0");
		B.Button("Pause", hud, "Pause", gui, "OnPauseScreen");
		B.Label("KillCounterLable", hud, "0");
		gui.TimerContDownLabel = B.Label("TimerLabel", hud, "");
		// The timer label starts hidden.
		gui.TimerContDownLabel.IsVisible = false;
		gui.MovePanel = B.Panel("MovePanel", hud, false);
		gui.Left = B.Button("Left", gui.MovePanel.gameObject, "<", gui, "MoveLeft");
		gui.Right = B.Button("Right", gui.MovePanel.gameObject, ">", gui, "MoveRight");
		main.ZoomSlider = B.Ui<dfSlider>("ZoomSlider", hud, false);
		// It starts at 4, the top of the tap cycle below.
		main.ZoomSlider.Value = 4f;
		// A tap on the slider moves it one step (4 .. 0, then back to 4); its value event zooms.
		dfSlider slider = main.ZoomSlider;
		// Any value of 0 or less goes back to 4, so a value below 0 can't keep falling.
		slider.Click += (c, e) => slider.Value = slider.Value <= 0f ? 4f : slider.Value - 1f;
		slider.BindClick(main, "ZoomSliderWork");
		slider.BindClick(main, "ZoomChangeSound");
		GameObject gamePanel = B.Panel("GamePanel", hud).gameObject;
		B.Panel("CrossFirePanel", gamePanel);
		B.Panel("SniperAimPanel", gamePanel, false);
		B.Panel("DamagePanel", gamePanel, false);

		// end of mission
		GameObject state = B.Panel("MissionStatePanel", root, false).gameObject;
		gui.MissionNumber = B.Label("MissionLabel", state);
		gui.winStateLable2 = B.Label("WinState2", state);
		GameObject end = B.Panel("GameStatePanel", root, false).gameObject;
		B.Label("WinStateLabel", end);
		B.Label("XPLabel", end);
		B.Label("RewardlLable", end);
		B.Label("RankRewardLabel", end);
		B.Label("kill_info", end);
		B.Label("headshots_info", end);
		B.Label("Bestkill_info", end);
		B.Label("BestHeadshots_info", end);
		main.StarsSprite = new[] { B.Sprite("Star1", end, "star-big-grey"), B.Sprite("Star2", end, "star-big-grey"), B.Sprite("Star3", end, "star-big-grey") };
		B.Button("Again", end, "Restart", gui, "RestartCurrentLevel");
		B.Button("ToMap", end, "Map", gui, "MapSceneLoad");
		B.Button("ToShop", end, "Gun shop", gui, "LoadGunShopLevelBtn");
		B.Button("ToMenu", end, "Menu", gui, "GoToMenuScene");
		main.RewardRankPanel = B.Panel("RankRewardPanel", end, false);
		main.NewRankIs = B.Label("NewRankLabel", main.RewardRankPanel.gameObject);
		GameObject levelUp = B.Panel("LevelUpPopUpPanel", root, false).gameObject;
		B.Label("LevelUpText", levelUp, "Rank up!");
		B.Button("ThumbsUp", levelUp, "OK", gui, "ThumsUpLevelUpBtn");

		// pause
		GameObject pause = B.Panel("PauseMenu", root, false).gameObject;
		gui.PauseMenu = pause.GetComponent<dfPanel>();
		gui.MissionNumberPause = B.Label("PauseMission", pause);
		B.Label("MissionObjeText", pause);
		B.Button("Resume", pause, "Resume", gui, "OffPause");
		B.Button("Restart", pause, "Restart", gui, "RestartCurrentLevel");
		B.Button("Map", pause, "Map", gui, "MapSceneLoad");
		dfButton quit = B.Button("Menu", pause, "Menu", gui, "OffPause");
		// The Menu button gets a second binding, so one click reaches both OffPause and
		// GoToMenuScene.
		quit.BindClick(gui, "GoToMenuScene");
		// Assets.Create must have run before this; otherwise the mark and the gun prefabs below
		// are null.
		gui.headShotPrefab = Assets.HeadshotMark;

		// the game's data, as set in the inspector
		main.GunShopScene = "GunShop";
		main.MainMenuScene = "MainMenu";
		main.MapScene = "Map";
		main.LoadinScreen = "LoadingScreen";
		// This keeps the same order as the store's Inventory and the shop's cards: hand gun,
		// sniper rifle, machine gun.
		main.gunPrefabs = new[] { Assets.HandGun, Assets.SniperRifle, Assets.MachineGun };
		// One threshold per rank, 16 in all: 0, then 100 doubling each step. So 800 is index 4 and
		// 1638400 is index 15.
		main.rangExpNeed = new[] { 0, 100, 200, 400, 800, 1600, 3200, 6400, 12800, 25600, 51200, 102400, 204800, 409600, 819200, 1638400 };
		main.MissionInfos = Missions();
		// Plays the same Mission2 level as the market mission, but with survival rules, a 60
		// second timer and a minimumKillsForReward of 2.
		main.AdditionalMissionInfos = new List<MissionBase> {
			new MissionBase { LevelName = "Mission2", LevelDiscription = "Bonus market", ButtonName = "Bonus", IndexLevel = 0,
				additional = true, Discription = "Survive 60 seconds and down at least 2 enemies", LevelReward = 300,
				initialBots = 3, CurrentRegime = MissionBase.Regimes.SurvivalEndLess, CurrentTimer = MissionBase.HasTimer.Timer,
				timerCountdown = 60, minimumKillsForReward = 2, HasGrenades = true, MissionImage = B.Texture("bonus") } };
		// The hand gun costs 0 and starts bought, so a new player holds one gun.
		store.Inventory = new List<GunBase> {
			new GunBase { Name = "Hand gun", Description = "Hand gun: light, quick semi-automatic bursts", Price = 0, Damage = 40, Zoom = 1, Capacity = 12, Bought = true },
			new GunBase { Name = "Sniper rifle", Description = "Sniper rifle: scope, one heavy shot", Price = 300, Damage = 100, Zoom = 4, Capacity = 5 },
			new GunBase { Name = "Machine gun", Description = "Machine gun: spins up, then fires while held", Price = 500, Damage = 30, Zoom = 1, Capacity = 100 } };
		// The order matches the shop's item carousel (grenade, then med kit). The shop reads entry
		// 0, so this list can't be empty.
		store.AdditionalItem = new List<ItemBase> {
			new ItemBase { Name = "Grenade", Description = "Grenade: blows up everything near where it lands", Price = 100 },
			new ItemBase { Name = "Med kit", Description = "Med kit: heals 50, up to 100", Price = 150, Damage = 50 } };
	}

	/// <summary>
	/// Every music source is added to MusicSources; muted sets only its starting state.
	/// </summary>
	static AudioSource Music(GameObject go, string clip, bool muted)
	{
		AudioSource s = B.Source(go, B.Clip(clip, 120f));
		s.mute = muted;
		MusicSources.Add(s);
		return s;
	}

	/// <summary>
	/// IndexLevel equals each entry's position, 0 to 6. Bot counts add up to the texts: Harbor 3 +
	/// 2 = 5, Airfield 5 + 30 = 35.
	/// </summary>
	static List<MissionBase> Missions()
	{
		return new List<MissionBase> {
			new MissionBase { LevelName = "Mission1", LevelDiscription = "Harbor", ButtonName = "1", IndexLevel = 0,
				Discription = "Clear the harbor: 5 terrorists", LevelReward = 100, HasGrenades = true, HaveShelter = true,
				initialBots = 3, AdditionalBots = 2, CurrentRandomRegime = MissionBase.RandomRegimes.First, MissionImage = B.Texture("harbor") },
			new MissionBase { LevelName = "Mission2", LevelDiscription = "Market", ButtonName = "2", IndexLevel = 1,
				Discription = "Down 3 terrorists in 90 seconds", LevelReward = 150, HasGrenades = true,
				initialBots = 3, CurrentRegime = MissionBase.Regimes.CountDown, CurrentTimer = MissionBase.HasTimer.Timer,
				timerCountdown = 90, CurrentRandomRegime = MissionBase.RandomRegimes.First, MissionImage = B.Texture("market") },
			new MissionBase { LevelName = "Mission3", LevelDiscription = "Warehouse", ButtonName = "3", IndexLevel = 2,
				Discription = "Take out the boss", LevelReward = 250, HasGrenades = true, HaveShelter = true,
				initialBots = 2, HasBoss = true, BossCount = 1, MissionImage = B.Texture("warehouse") },
			new MissionBase { LevelName = "ShootingRange", LevelDiscription = "Range", ButtonName = "4", IndexLevel = 3,
				Discription = "Practice on the targets", LevelReward = 50, MissionImage = B.Texture("range") },
			new MissionBase { LevelName = "Intro", LevelDiscription = "Night raid", ButtonName = "5", IndexLevel = 4,
				Discription = "Night raid on the harbor: 4 terrorists", LevelReward = 200, HasGrenades = true,
				initialBots = 4, CurrentRandomRegime = MissionBase.RandomRegimes.Last, MissionImage = B.Texture("night") },
			new MissionBase { LevelName = "Mission4", LevelDiscription = "Airfield", ButtonName = "6", IndexLevel = 5,
				Discription = "Hold the airfield: 35 terrorists and their helicopter", LevelReward = 500, HasGrenades = true,
				HaveShelter = true, initialBots = 5, AdditionalBots = 30, BotFireRate = 8f, BotDamageToPlayer = 1,
				IsHasHely = MissionBase.HasHellycopter.yes, CurrentRandomRegime = MissionBase.RandomRegimes.First,
				MissionImage = B.Texture("airfield") },
			// unlocked by the last mission; it has no map button (the map reads the unlocked mission's entry)
			new MissionBase { LevelName = "Mission4", LevelDiscription = "Coming soon", ButtonName = "7", IndexLevel = 6,
				Discription = "More missions are coming", MissionImage = B.Texture("soon") } };
	}

	/// <summary>
	/// Scene 1. It relies on the persistent root from the main menu, since this scene doesn't build
	/// it.
	/// </summary>
	static void Map()
	{
		GameObject map = B.Panel("MapPanel", null).gameObject;
		MainGuiController gui = MainGuiController.Instance;
		List<dfButton> buttons = new List<dfButton>();
		// Buttons M1 to M6 carry mission numbers 1 to 6, one per main mission with a map button.
		for (int i = 1; i <= 6; i++) buttons.Add(MissionButton("M" + i, map, i, false));
		// The single bonus button is numbered 1 and marked additional.
		dfButton bonus = MissionButton("A1", map, 1, true);
		B.Button("MapBack", map, "Menu", gui, "GoToMenuScene");
		B.Button("MapShop", map, "Gun shop", gui, "LoadGunShopLevelBtn");
		GameObject window = B.Panel("MissionWindow", map, false).gameObject;

		MissionCollector mc = B.Go("MissionCollector").AddComponent<MissionCollector>();
		mc.MissionButtons = buttons.ToArray();
		mc.AditionalMissionButtons = new[] { bonus };
		mc.WindowsTrigger = mc.gameObject.AddComponent<TriggedOn>();
		mc.WindowsTrigger.Window = window.GetComponent<dfPanel>();
		mc.Arrow = B.Sprite("Arrow", map, "arrow");
		mc.Hilighted = B.Sprite("Highlight", map, "glow");
		mc.LevelNumber = B.Label("LevelNumber", window);
		mc.LevelDiscription = B.Label("LevelText", window);
		mc.LevelReward = B.Label("LevelReward", window);
		mc.MissiomImage = B.Ui<dfTextureSprite>("MissionImage", window);
		mc.BestKills = B.Label("BestKills", window);
		mc.BestHeadshots = B.Label("BestHeadshots", window);
		mc.TimeDiscription = B.Label("TimeText", window);
		mc.PlayMissionButton = B.Button("Go", window, "Play");

		// a level object on the map that sets the next level when clicked
		GameObject pin = B.Go("LevelPin", null, 5f, 0f, 10f);
		B.Sphere(pin, 1f);
		pin.AddComponent<ButtonLevelIs>().Level = "0";
	}

	/// <summary>
	/// Every mission button starts with the locked background and with an empty label and star
	/// sprites.
	/// </summary>
	static dfButton MissionButton(string name, GameObject map, int number, bool additional)
	{
		dfButton b = B.Button(name, map, "");
		MissionController m = b.gameObject.AddComponent<MissionController>();
		m.MissionNumber = number;
		m.isAdditional = additional;
		m.NumberLabel = B.Label(name + "Num", b.gameObject);
		m.Stars = new[] { B.Sprite(name + "Star1", b.gameObject, ""), B.Sprite(name + "Star2", b.gameObject, ""), B.Sprite(name + "Star3", b.gameObject, "") };
		m.Star_on = "star-yellow";
		m.Star_off = "star-grey";
		m.HiLightButton = "button-highlight";
		m.enableButton = "button-enabled";
		b.BackgroundSprite = "button-locked";
		return b;
	}

	/// <summary>
	/// Scene 2. ItemStore.Instance comes from the persistent root, which must already exist.
	/// </summary>
	static void GunShop()
	{
		GameObject shop = B.Panel("ShopPanel", null).gameObject;
		GameObject logic = B.Go("GunShop");
		CoverController cover = logic.AddComponent<CoverController>();
		GunChoicer choicer = logic.AddComponent<GunChoicer>();
		ItemStore store = ItemStore.Instance;

		GameObject guns = B.Panel("GunPanel", shop).gameObject;
		choicer.gunPanel = guns.GetComponent<dfPanel>();
		dfCoverflow gunFlow = B.Ui<dfCoverflow>("Gun Scroll Panel", guns);
		string[] cards = { "hand_gun", "sniper_rifle", "machine_gun" };
		foreach (string c in cards) B.Sprite(c, gunFlow.gameObject, c);
		// One coverflow serves both the chooser and the cover controller.
		choicer.GunCoverFlow = cover.cover = gunFlow;
		cover.leftBtn = B.Button("GunLeft", guns, "<", cover, "LeftBtn");
		cover.rightBtn = B.Button("GunRight", guns, ">", cover, "RightBtn");
		choicer.label = B.Label("GunInfo", guns);
		B.Label("PriceLabel", guns);
		B.Label("StateLabel", guns);
		B.Button("BuyButton", guns, "Buy", store, "BuyGun");
		choicer.NextButton = B.Button("Next", guns, "Next", choicer, "GotoNext");

		GameObject items = B.Panel("ItemPanel", shop).gameObject;
		choicer.itemPanel = items.GetComponent<dfPanel>();
		dfCoverflow itemFlow = B.Ui<dfCoverflow>("Item Scroll Panel", items);
		B.Sprite("grenade", itemFlow.gameObject, "grenade");
		B.Sprite("med_kit", itemFlow.gameObject, "med_kit");
		choicer.ItemCoverFlow = cover.itemCover = itemFlow;
		// Any index change on the item carousel goes to ItemIndexChanged; the new value itself is
		// dropped.
		itemFlow.SelectedIndexChanged += (c, v) => choicer.ItemIndexChanged();
		B.Button("ItemLeftBtn", items, "<", cover, "LeftBtnItem");
		B.Button("ItemRightBtn", items, ">", cover, "RightBtnItem");
		// This throws if AdditionalItem is empty.
		choicer.ItemLabel = B.Label("ItemInfo", items, store.AdditionalItem[0].Description);   // the first item's text until the carousel moves
		B.Label("ItemPriceLabel", items);
		B.Label("ItemCountLabel", items);
		B.Button("ItemBuyButton", items, "Buy", store, "BuyAdditionalItem");
		B.Button("Back", items, "Guns", choicer, "BackToGunStore");

		choicer.PlayButton = B.Button("Fight", shop, "Play", choicer, "UserChoiceGun");
		B.Button("ShopBack", shop, "Back", choicer, "BackToMainMenuOrMap");
		B.Button("Gold10K", shop, "10000 gold", choicer, "Get10kGold");
		B.Button("Gold100K", shop, "100000 gold", choicer, "Get100kGold");
		B.Button("Gold1M", shop, "1000000 gold", choicer, "Get1MGold");

		GameObject root = B.Go("ItemRoot", null, 0f, 0f, 5f);
		DisableModelsGun models = root.AddComponent<DisableModelsGun>();
		models.Cover = gunFlow;
		// One model per card. RotateAround's index ties model i to card i of the gun coverflow.
		models.Guns = new GameObject[cards.Length];
		for (int i = 0; i < cards.Length; i++)
		{
			models.Guns[i] = B.Go("Model_" + cards[i], root);
			RotateAround spin = models.Guns[i].AddComponent<RotateAround>();
			spin.index = i;
			spin.thisCover = gunFlow;
		}
	}

	/// <summary>
	/// Scene 7.
	/// </summary>
	static void LoadingScreen()
	{
		GameObject panel = B.Panel("LoadingPanel", null).gameObject;
		LoadingScreen ls = B.Go("LoadingScreen").AddComponent<LoadingScreen>();
		ls.Label = B.Label("LoadingLabel", panel, "Loading...");
		ls.ProgressBar = B.Ui<dfProgressBar>("ProgressBar", panel);
		ls.progressText = B.Label("ProgressText", panel, "0 %");
	}
}
