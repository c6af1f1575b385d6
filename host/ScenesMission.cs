// Scenes 3, 4, 5, 9 (missions), 6 (shooting range) and 8 (intro).
// Missions: the player stands on a roof (camera 20 up); bots, their spawn, walk and hide points keep
// beyond the bots' 50-unit alert distance, about 55-100 ahead, where a grenade thrown level lands,
// except a first walk point placed nearer (Mission4), where a bot that walks there is alerted.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void Mission(bool patrol, float firstWayZ = 58f)
	{
		Ground();
		PlayerRig(20f);
		B.Go("Horizon", null, 0f, 20f, 300f);   // a point to aim at straight ahead

		EnemyCollector ec = B.Go("EnemyCollector").AddComponent<EnemyCollector>();
		ec.BotsPrefab = new[] { Assets.Soldier, Assets.Heavy };
		ec.BossPrefab = Assets.Boss;
		ec.CurrentRegime = EnemyCollector.Regimes.FixedCount;   // a mission's FixedCount leaves the collector's own regime
		ec.enemys = new GameObject[0];
		ec.taken = new List<GameObject>();
		ec.InitSpawnPointsList = new List<GameObject>();
		EndGameController end = B.Go("EndGameController").AddComponent<EndGameController>();
		end.EndGamePanel = B.Panel("EndGamePanel", null, false);

		float[,] spawns = { { -6, 56, 0, 0 }, { 0, 60, 1, 1 }, { 6, 56, 0, 0 }, { -3, 64, 0, 0 }, { 3, 64, 0, 0 } };   // x, z, stationary, primacy
		for (int i = 0; i < spawns.GetLength(0); i++)
		{
			InitSpawnPointInfo p = B.Go("Spawn" + (i + 1), null, spawns[i, 0], 0f, spawns[i, 1], "InitSpawn").AddComponent<InitSpawnPointInfo>();
			p.Stationarys = (int)spawns[i, 2];
			p.primacy = (int)spawns[i, 3];
		}
		Points("Respown", "Respown", -28, 92, 28, 92, 0, 100);
		Points("BossPoint", "InitBossSpawn", 0, 74, 4, 78);
		GameObject[] ways = Points("Way", "wayPoint", -18, firstWayZ, 18, 58, -10, 88, 10, 88);
		GameObject[] hides = Points("Hide", "hidePoint", -20, 62, -12, 66, 12, 66, 20, 62, -16, 76, -6, 80, 6, 80, 16, 76, -8, 70, 8, 70);
		foreach (GameObject h in hides)
		{
			h.AddComponent<HidePoint>();
			B.Sphere(h, 1.2f, true);
		}

		GameObject helly = B.Go("HellyPoint", null, 0f, 35f, 60f);
		HelyMaster hm = helly.AddComponent<HelyMaster>();
		hm.HelicopterPrefab = Assets.Helicopter;
		hm.BornPoint = B.Go("HelyStart", null, 120f, 60f, 200f).transform;
		helly.AddComponent<GetGift>();

		Prop("Barrel", -10f, 0.6f, 58f, 30, true, Assets.BarrelBlast);
		Prop("Crate", 10f, 0.5f, 52f, 50, false, null);
		Surface("MetalWall", "metal", -30f, 50f);
		Surface("WoodFence", "wood", 30f, 50f);
		Surface("ConcreteWall", "concrete", -35f, 70f);
		Surface("Window", "glass", 35f, 70f);
		Surface("Poster", "paper", 0f, 110f);

		if (patrol)
		{
			// an older patrol bot walking between two far points
			GameObject p = B.Go("Patrol", null, -10f, 0f, 88f);
			BotIntelegence bi = p.AddComponent<BotIntelegence>();
			bi.BotAnimator = p.AddComponent<Animator>();
			bi.Locator = B.Go("Locator", p).transform;
			bi.WalkPoints = new[] { ways[2], ways[3] };
			bi.HidePoints = hides;
			bi.currentSpeed = 1.5f;
		}
	}

	// A huge sphere whose top is the ground at y = 0.
	static void Ground()
	{
		B.Sphere(B.Go("Ground", null, 0f, -10000f, 0f, "concrete"), 10000f);
	}

	// RotPoint (moved for cover) > Main Camera (orbit, aimed) > GunBorn (the gun spawns here) and the zoom Camera.
	static void PlayerRig(float height)
	{
		GameObject rot = B.Go("RotPoint", null, 0f, height, 0f);
		GameObject cam = B.Go("Main Camera", rot, 0f, 0f, 0f, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<TBOrbit>();
		cam.AddComponent<EnableCameraDepthInForward>();
		B.Go("GunBorn", cam).AddComponent<GunBornController>();
		B.Go("Camera", cam).AddComponent<Camera>();
	}

	static GameObject[] Points(string name, string tag, params float[] xz)
	{
		GameObject[] r = new GameObject[xz.Length / 2];
		for (int i = 0; i < r.Length; i++) r[i] = B.Go(name + (i + 1), null, xz[2 * i], 0f, xz[2 * i + 1], tag);
		return r;
	}

	static void Prop(string name, float x, float y, float z, int heals, bool explosive, GameObject explosion)
	{
		GameObject go = B.Go(name, null, x, y, z, "Destructable");
		B.Sphere(go, y);
		B.Body(go, true);
		BlastedObject bo = go.AddComponent<BlastedObject>();
		bo.heals = heals;
		bo.explosive = explosive;
		bo.explosion = explosion;
		bo.isSound = true;
		bo.DestructionSoundPrefab = Assets.BreakSound;
		bo.DebrissParticle = Assets.Debris;
		bo.RigidDebriss = Assets.RigidDebris;
	}

	static void Surface(string name, string tag, float x, float z)
	{
		B.Sphere(B.Go(name, null, x, 1.5f, z, tag), 1.5f);
	}

	static void ShootingRange()
	{
		Ground();
		PlayerRig(2f);
		EnemyCollector ec = B.Go("EnemyCollector").AddComponent<EnemyCollector>();
		ec.BotsPrefab = new[] { Assets.Soldier };
		ec.enemys = new GameObject[0];
		ec.taken = new List<GameObject>();
		ec.InitSpawnPointsList = new List<GameObject>();

		GameRegimes gr = B.Go("GameRegimes").AddComponent<GameRegimes>();
		GameObject menu = B.Panel("RegimeMenu", null).gameObject;
		gr.Regimemenu = menu.GetComponent<dfPanel>();
		B.Button("Passive", menu, "Free practice", gr, "ChoisePassive");
		B.Button("Active", menu, "Timed targets", gr, "ChoiseActive");
		gr.CountDownLable = B.Label("RangeTimer", null, "");
		gr.activCountdown = 10f;
		gr.Targets = new GameObject[3];
		gr.ActiveTargets = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			gr.Targets[i] = B.Go("Target" + (i + 1), null, -4f + 4f * i, 2f, 25f, "Target");
			B.Sphere(gr.Targets[i], 0.8f);
			GameObject pop = B.Go("Pop" + (i + 1), null, -6f + 6f * i, 2f, 35f, "Target");
			B.Sphere(pop, 0.8f);
			B.Body(pop, true);
			Animator a = pop.AddComponent<Animator>();
			a.MapState("Activate", "up");
			ActiveTarget at = pop.AddComponent<ActiveTarget>();
			at.Root = pop;
			at.exp = 5;
			gr.ActiveTargets[i] = pop;
		}
	}

	static void Intro()
	{
		GameObject panel = B.Panel("IntroPanel", null).gameObject;
		GameObject holes = B.Panel("Holes", panel).gameObject;
		dfLabel title = B.Label("Title", panel, "OPERATION NIGHT RAID");
		title.Opacity = 0f;
		B.Sphere(B.Go("Wall", null, 0f, 0f, 10000f), 10000f);   // the wall the holes are shot into (its face at z = 0)

		GameObject intro = B.Go("Intro");
		Animator cam = intro.AddComponent<Animator>();
		cam.MapEvent("shake", 0.3f, "ShakeEnd");   // the camera shake clip's end event
		Mocap m = intro.AddComponent<Mocap>();
		m.CameraAnimator = cam;
		m.holePref = Assets.Hole;
		m.soundPref = Assets.HoleSound;
		m.sparkles = Assets.Sparks;
		m.LmaxRminAncor = new[] { 4f, 2f };
		m.root = holes.transform;
		m.apear = title;
		m.LevelName = "Mission1";
		m.MaxCount = 5;

		GameObject speaker = B.Go("Speaker");
		B.Source(speaker);
		speaker.AddComponent<BaseSound>();
	}
}
