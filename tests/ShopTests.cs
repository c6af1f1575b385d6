/*
 * Tests of the mission map and its mission window, the gun and item shop, gold purchases and the
 * load into a mission, through the same GameTest Run, Text and Restart calls. Profile seeds saved
 * values before a Restart so the map opens in a known state. The assertions read both screen dumps
 * and the PlayerPrefs keys the shop writes: Gold, GunIndex, GunBought and ItemCount.
 * StoreInventory.SetPaidForTests switches store purchases from cancelled to paid and is reset in a
 * finally block so later tests see cancelled purchases again. ModelsShown reports which of the
 * three gun models are active.
 */
using UnityEngine;
using Soomla.Store;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void TheMapShowsMissionsAndTheTappedMissionsWindow()
	{
		// Seeds two open levels, two stars on level 0, and best scores under the Market keys,
		// which show up in mission 2's window.
		Profile("_aviablelevel", 2);
		Profile("Level0hasStars", 2);
		Profile("bestKills Market", 4);
		Profile("bestHeadShotsMarket", 1);
		Restart();
		string map = Run("tap Play", "screen");
		Assert.Contains("M1Num: 1", map);
		Assert.Contains("M6Num: 6 [disabled]", map);
		Assert.Contains("A1Num: Bonus", map);
		Assert.Contains("M1Star2: star-yellow", map);
		Assert.Contains("M1Star3: star-grey", map);
		// M2 is open but has no star row drawn.
		Assert.DoesNotContain("M2Star1", map);
		Assert.DoesNotContain("M2 [disabled]", map);
		Assert.Contains("M3 [disabled]", map);
		Assert.DoesNotContain("MissionWindow", map);
		// The harness refuses a tap on a disabled button and reports it in the output.
		Assert.Contains("can't tap M3: it is disabled", Run("tap M3"));

		Run("tap M1");
		// Mission 1 is expected to show no time limit, unlike mission 2 below.
		Assert.Equal("", Text("TimeText"));
		string m2 = Run("tap M2", "screen");
		Assert.Contains("[sound] Click", m2);
		Assert.Contains("MissionWindow", m2);
		Assert.Contains("LevelNumber: 2", m2);
		Assert.Contains("LevelText: Down 3 terrorists in 90 seconds", m2);
		Assert.Contains("LevelReward: $150", m2);
		Assert.Contains("MissionImage: market", m2);
		Assert.Contains("BestKills: 4", m2);
		Assert.Contains("BestHeadshots: 1", m2);
		Assert.Contains("TimeText: -In 90 seconds", m2);

		// Tapping the bonus pin rewrites the same window: "Bonus" number, $300 reward and 60
		// seconds.
		Run("tap A1");
		Assert.Equal("Bonus", Text("LevelNumber"));
		Assert.Equal("$300", Text("LevelReward"));
		Assert.Equal("-In 60 seconds", Text("TimeText"));
		string shop = Run("tap Go", "screen");
		Assert.Contains("[scene] GunShop", shop);
		Assert.Contains("Fight: Play", shop);
		// After Go, the bonus flag is set and LevelName is expected to be Mission2.
		Assert.True(MainController.Instance.additional);
		Assert.Equal("Mission2", MainController.Instance.LevelName);
	}

	[Fact]
	public void TheShopBrowsesGunsAndItemsAndRemembersTheGun()
	{
		// Opened from the menu, the shop shows no Fight button; the wait lets it finish opening.
		string first = Run("tap Shop", "wait 1", "screen");
		Assert.Contains("Gun Scroll Panel: 1/3", first);
		Assert.DoesNotContain("GunLeft", first);
		Assert.Contains("GunRight: >", first);
		Assert.Contains("GunInfo: Hand gun:", first);
		Assert.Contains("PriceLabel: $0", first);
		Assert.Contains("StateLabel: Owned", first);
		Assert.DoesNotContain("Fight", first);

		// a carousel of two guns: the arrow back shows at its end, the arrow on at its start
		Transform card = GameObject.Find("machine_gun").transform, flow = card.parent;
		// Detaching the machine gun card leaves a two-card carousel; it is re-attached afterwards
		// so the three-card checks hold.
		card.parent = null;
		Assert.Contains("GunLeft: <", Run("tap GunRight", "screen"));
		Assert.Contains("GunRight: >", Run("tap GunLeft", "screen"));
		card.parent = flow;

		// Two right taps reach card 3, and the wait lets the scroll settle before the dump.
		string last = Run("tap GunRight", "tap GunRight", "wait 0.6", "screen");
		Assert.Contains("Gun Scroll Panel: 3/3", last);
		Assert.DoesNotContain("GunRight", last);
		Assert.Contains("GunLeft: <", last);
		Assert.Contains("GunInfo: Machine gun:", last);
		Assert.Contains("PriceLabel: $500", last);
		Assert.Contains("StateLabel: Not owned", last);
		Assert.Contains("BuyButton: Buy", last);
		Assert.Equal(new[] { false, false, true }, ModelsShown());
		Transform model = GameObject.Find("Model_machine_gun").transform;
		// An upward drag of 60 tilts the model 10 to 40 degrees on z. After 2 s it eases back to
		// 0, which reads as just under 360 or just over 0 because Euler angles wrap.
		Run("drag 0 60");
		Assert.InRange(model.localEulerAngles.z, 10f, 40f);
		Run("wait 2");
		Assert.True(model.localEulerAngles.z < 1f || model.localEulerAngles.z > 359f);
		Run("drag 0 -60", "wait 0.2");   // from below 0 it eases up the short way, not a turn back round
		Assert.InRange(model.localEulerAngles.z, 320f, 360f);

		// Next hides the gun panel and all gun models and saves the chosen card as GunIndex 2.
		string items = Run("tap Next", "screen");
		Assert.DoesNotContain("GunPanel", items);
		Assert.Contains("Item Scroll Panel: 1/2", items);
		Assert.Contains("ItemInfo: Grenade:", items);
		Assert.Contains("ItemPriceLabel: $100", items);
		Assert.Contains("ItemCountLabel: 0", items);
		Assert.DoesNotContain("ItemLeftBtn", items);
		Assert.Equal(new[] { false, false, false }, ModelsShown());
		Assert.Equal(2, PlayerPrefs.GetInt("GunIndex"));
		string medKit = Run("tap ItemRightBtn", "screen");
		Assert.Contains("Item Scroll Panel: 2/2", medKit);
		Assert.Contains("ItemInfo: Med kit:", medKit);
		Assert.Contains("ItemPriceLabel: $150", medKit);
		Assert.DoesNotContain("ItemRightBtn", medKit);
		Assert.Contains("ItemLeftBtn: <", medKit);
		Assert.Contains("GunPanel", Run("tap Back", "screen"));
		Assert.Equal(new[] { false, false, true }, ModelsShown());   // only the chosen gun's model again

		// ShopBack goes back to the scene the shop came from: MainMenu here, and Map when it is
		// opened with MapShop.
		Assert.Contains("[scene] MainMenu", Run("tap ShopBack"));
		string again = Run("tap Shop", "wait 1", "screen");
		Assert.Contains("Gun Scroll Panel: 3/3", again);
		Assert.Contains("GunInfo: Machine gun:", again);
		Assert.Contains("[scene] Map", Run("tap ShopBack", "tap Play", "tap MapShop", "wait 1", "tap ShopBack"));
	}

	[Fact]
	public void AnItemBoughtForAnUnownedGunOffersNoPlay()
	{
		Assert.Contains("ItemInfo: Grenade: blows up everything near where it lands", Run("tap Play", "tap M1", "tap Go", "wait 1", "tap Next", "screen"));
		// Two right taps land on the unowned machine gun; buying a grenade raises its count but
		// still offers no Fight.
		string shop = Run("tap Back", "tap GunRight", "tap GunRight", "wait 0.6", "tap Next", "tap ItemBuyButton", "screen");
		Assert.Contains("ItemCountLabel: 1", shop);
		Assert.DoesNotContain("Fight", shop);
	}

	[Fact]
	public void GoldBuysAGunAndItemsUntilItRunsOut()
	{
		// One right tap picks the sniper rifle, GunBought1, and buying it takes 500 gold to 200.
		string gun = Run("tap Play", "tap M1", "tap Go", "wait 1", "tap GunRight", "wait 0.6", "tap BuyButton", "screen");
		Assert.Contains("GoldValueLabel: $ 200", gun);
		Assert.Contains("StateLabel: Owned", gun);
		Assert.DoesNotContain("BuyButton", gun);
		Assert.Contains("Fight: Play", gun);
		Assert.Equal(200, PlayerPrefs.GetInt("Gold"));
		Assert.Equal(1, PlayerPrefs.GetInt("GunBought1"));

		// the second grenade takes the gold to exactly 0
		Run("tap Next", "tap ItemBuyButton", "tap ItemBuyButton");
		Assert.Equal("2", Text("ItemCountLabel"));
		Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
		Assert.Equal(2, PlayerPrefs.GetInt("ItemCount0"));

		// The $150 med kit is refused at 0 gold: the no-money clip plays, the gold panel opens and
		// the count stays 0.
		string poor = Run("tap ItemRightBtn", "tap ItemBuyButton", "screen");
		Assert.Contains("[sound] Click", poor);
		Assert.Contains("[sound] no_money_to_buy01", poor);
		Assert.Contains("Get 10000 Gold", poor);
		Assert.Contains("GoldValueLabel: $ 0", poor);
		Assert.Contains("ItemCountLabel: 0", poor);
		Assert.Equal(0, PlayerPrefs.GetInt("ItemCount1"));

		Restart();   // the shop opens on the sniper chosen before Next, still owned
		string again = Run("tap Shop", "wait 1", "screen");
		Assert.Contains("GunInfo: Sniper rifle:", again);
		Assert.Contains("StateLabel: Owned", again);
	}

	[Fact]
	public void GoldPacksReachTheBillingAndOnlyAPaidOneAddsGold()
	{
		Run("tap Play");
		string panel = Run("tap AddGold", "screen");
		Assert.Contains("[sound] Click", panel);
		Assert.Contains("Get 100000 Gold", panel);
		Assert.Contains("CloseGold", panel);
		// Each pack is tapped once in the gold panel and once in the shop, hence two cancelled
		// purchases each.
		string store = Run("tap Get 10000 Gold", "tap Get 100000 Gold", "tap Get 1000000 Gold", "tap CloseGold", "tap MapShop", "wait 1",
			"tap Gold10K", "tap Gold100K", "tap Gold1M");
		foreach (string pack in new[] { "Get_10K", "Get_100K", "Get_1M" })
		{
			Assert.Equal(2, Count(store, "[store] buy " + pack + ": cancelled"));
			Assert.Contains("Purchase cancelled: " + pack, store);
		}
		Assert.Equal(500, MainController.Instance.allgold);

		StoreInventory.SetPaidForTests(true);
		try
		{
			// A paid 100K pack takes 500 to 100500, and the 10K pack then takes it to 110500 in
			// both PlayerPrefs and the controller.
			Assert.Contains("[store] buy Get_100K: paid", Run("tap Gold100K"));
			Assert.Equal(100500, PlayerPrefs.GetInt("Gold"));
			Run("tap AddGold", "tap Get 10000 Gold");
			Assert.Equal(110500, PlayerPrefs.GetInt("Gold"));
			Assert.Equal(110500, MainController.Instance.allgold);
		}
		finally
		{
			StoreInventory.SetPaidForTests(false);
		}
	}

	[Fact]
	public void ChoosingAGunLoadsTheMissionWithThatGunsStats()
	{
		// Owning the sniper lets GunRight select it, which copies its damage 100 and capacity 5
		// onto MainController.
		Profile("GunBought1", 1);
		Restart();
		Run("tap Play", "tap M1", "tap Go", "wait 1", "tap GunRight", "wait 0.6");
		Assert.Equal(100, MainController.Instance.Damage);
		Assert.Equal(5, MainController.Instance.Capacity);

		Assert.Contains("[scene] LoadingScreen", Run("tap Fight"));
		Assert.Equal("Loading...", Text("LoadingLabel"));
		Assert.Equal("0 %", Text("ProgressText"));
		// After 2 s the progress has moved, and by 2.1 s Mission1 is loaded with the gun
		// controller holding the same stats.
		Run("wait 2");
		Assert.NotEqual("0 %", Text("ProgressText"));
		Assert.Contains("[scene] Mission1", Run("wait 0.1"));
		Assert.Equal(100, GunController.Instance.toEnemydamage);
		Assert.Equal(5, GunController.Instance.ShellsInPack);
	}

	/// <summary>
	/// Scans every engine object for each model name; the last match decides, and a missing model
	/// stays false.
	/// </summary>
	static bool[] ModelsShown()
	{
		bool[] shown = new bool[3];
		string[] names = { "Model_hand_gun", "Model_sniper_rifle", "Model_machine_gun" };
		for (int i = 0; i < 3; i++)
			foreach (GameObject go in Engine.Objects)
				if (go != null && go.name == names[i]) shown[i] = go.activeSelf;
		return shown;
	}

	/// <summary>
	/// Same non-overlapping count as in ProfileTests: each search starts after the previous match.
	/// </summary>
	static int Count(string text, string part)
	{
		int n = 0;
		for (int i = text.IndexOf(part); i >= 0; i = text.IndexOf(part, i + part.Length)) n++;
		return n;
	}
}
