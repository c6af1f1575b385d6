// The prefab assets (guns, bots, boss, helicopter, effects) and the Resources the game loads by name.
// Art is blank: effects are plain objects; sounds are named clips.
using System.Collections.Generic;
using UnityEngine;

public static class Assets
{
	public static GameObject HandGun, SniperRifle, MachineGun, Soldier, Heavy, Boss, Helicopter, HeadshotMark;
	public static GameObject Tracer, Sparks, Debris, RigidDebris, BarrelBlast, BreakSound, Hole, HoleSound;
	static GameObject hitMetal, hitBrick, hitWood, hitPaper, hitGlass, hitBlood, decal, impactSound, minigunShot, shell;

	/// <summary>
	/// Builds every prefab once. The static fields stay null until this runs, so any scene that
	/// reads them must be built after it.
	/// </summary>
	public static void Create()
	{
		// AssetMode is on only while Build runs. The finally clears it even if Build throws part
		// way through.
		B.AssetMode = true;
		try { Build(); }
		finally { B.AssetMode = false; }
	}

	static void Build()
	{
		// Sparks comes first because the tracer's ProjectileController, the bots and the
		// helicopter copy this reference. Creating it later would leave them holding null.
		Sparks = B.Go("Sparks");
		Tracer = B.Go("Tracer");            // the muzzle's tracer round: flies until it strikes something
		B.Sphere(Tracer, 0.01f);
		B.Body(Tracer, false);
		ProjectileController pc = Tracer.AddComponent<ProjectileController>();
		pc.sparkle = Sparks;
		// These effects, the decal and the sounders below must exist before Gun, Bot and Heli run,
		// because those copy the fields as they stand.
		hitMetal = B.Go("HitMetal"); hitBrick = B.Go("HitBrick"); hitWood = B.Go("HitWood");
		hitPaper = B.Go("HitPaper"); hitGlass = B.Go("HitGlass"); hitBlood = B.Go("HitBlood");
		decal = B.Go("BulletHole");
		impactSound = Sounding("ImpactSound", 0.005f, true, "metal_impact");   // rings inside the struck surface:
		impactSound.GetComponent<SphereCollider>().center = new Vector3(0f, 0f, 0.02f);   // just behind the hit point, out of later shots' way
		minigunShot = Sounding("MinigunShot", 0.08f, false, "minigun_shot"); // rings against the gun's muzzle cap
		shell = Sounding("Shell", 0f, false, "shell_drop1", "shell_drop2");   // a point: shells dropped from another spot don't touch
		// Gun reads this object's Rigidbody as DropShellPrefab, so the shell is finished before
		// any gun is built.
		B.Body(shell, false);
		Debris = B.Go("Debris");
		DeleteByAnim del = Debris.AddComponent<DeleteByAnim>();
		del.ObjectDestroy = Debris;
		Debris.AddComponent<Animator>().MapEvent(null, 2f, "DestroyGO");   // the debris clip ends by removing it
		RigidDebris = Sounding("RigidDebris", 0.2f, false, "debris_fall");
		B.Body(RigidDebris, false);
		BreakSound = Sounding("BreakSound", 0.1f, true, "break");
		BarrelBlast = B.Go("BarrelBlast");
		BarrelBlast.AddComponent<Detonator>().radius = 6f;
		HoleSound = Sounding("HoleSound", 0.1f, true, "bullet_impact");
		Hole = B.Go("Hole", null, 0, 0, 0, "metal");
		Hole.AddComponent<dfTextureSprite>().Texture = B.Texture("bullet_hole");

		HeadshotMark = B.Go("HeadshotMark");
		HeadshotMark.AddComponent<dfSprite>().SpriteName = "headshot";
		HeadshotMark.AddComponent<DeleteByAnim>().ObjectDestroy = HeadshotMark;
		HeadshotMark.AddComponent<Animator>().MapEvent(null, 1.5f, "DestroyGO");   // the mark's clip ends by removing it

		HandGun = Gun("HandGun", GunController.GunType.HandWaepon, GunController.FireRegime.Semi, 0.3f, "pistol_shot");
		SniperRifle = Gun("SniperRifle", GunController.GunType.Sniper, GunController.FireRegime.Once, 1.5f, "sniper_shot");
		MachineGun = Gun("MachineGun", GunController.GunType.MachineGun, GunController.FireRegime.Auto, 0.3f, "minigun_shot");

		// Soldier and Heavy differ only in name and heals (25 and 60).
		Soldier = Bot("Soldier", 25);
		Heavy = Bot("Heavy", 60);
		Boss = BossBot();
		Helicopter = Heli();

		// The names passed to Resources.Register are the ones the game loads by. Keep the
		// spellings, "Bulett" included, as they are.
		GameObject bullet = B.Go("Bulett");
		bullet.AddComponent<TestBulettTimeShift>();
		Resources.Register("Bulett", bullet);
		GameObject blast = B.Go("GrenadeBlast");
		// The grenade's blast radius is 10, against the barrel blast's 6.
		blast.AddComponent<Detonator>().radius = 10f;
		GameObject grenade = B.Go("Grenade");
		B.Sphere(grenade, 0.1f);
		B.Body(grenade, false);
		grenade.AddComponent<Grenade>().Detonator = blast;
		Resources.Register("Grenade", grenade);
		Resources.Register("particle_metal_Hely", B.Go("particle_metal_Hely"));
	}

	// A small solid that plays one of its clips (DropSound) when it touches something.
	static GameObject Sounding(string name, float radius, bool kinematic, params string[] clips)
	{
		GameObject go = B.Go(name);
		B.Sphere(go, radius);
		// B.Body is called here only for kinematic sounders. The shell and RigidDebris call it
		// with false afterwards.
		if (kinematic) B.Body(go, true);
		B.Source(go);
		List<AudioClip> list = new List<AudioClip>();
		foreach (string c in clips) list.Add(B.Clip(c, 0.3f));
		go.AddComponent<DropSound>().dropSound = list.ToArray();
		return go;
	}

	// The player's gun. Its root carries the player's body: a sphere behind the camera, where the
	// bots' shots at the camera end (the camera itself stays outside it, so the gun's own rays and
	// the grenade leave freely).
	static GameObject Gun(string name, GunController.GunType type, GunController.FireRegime regime, float fireRate, string shot)
	{
		GameObject g = B.Go(name, null, 0, 0, 0, "Player");
		B.Sphere(g, 3f).center = new Vector3(0f, 0f, -4f);
		B.Body(g, true);
		GunController gc = g.AddComponent<GunController>();
		gc.GunFired = B.Source(g);
		GameObject muzzle = B.Go("Muzzle", g, 0f, -0.2f, 1f);
		B.Sphere(B.Go("MuzzleCap", g, 0f, -0.2f, 1.1f), 0.05f);
		GameObject model = B.Go("GunModel", g);
		gc.GunAnimator = model.AddComponent<Animator>();
		gc.GunAnimator.MapEvent("ReloadingBool", 1.5f, "RToIdleAnims");   // the reload clip's end event
		model.AddComponent<EndReloadindToIdle>();
		gc.ReloadSoundEmiter = B.Source(model);
		GameObject cam = B.Go("GunCamera", g);
		gc.MainCamera = cam.AddComponent<Camera>();
		gc.CameraAnimator = cam.AddComponent<Animator>();
		// Only the sniper rifle maps Camerazoom. The other guns' animators never toggle their
		// camera.
		if (type == GunController.GunType.Sniper)
			gc.CameraAnimator.MapEnabled("Camerazoom", gc.MainCamera, false);   // the scope view replaces the camera
		// Barrels, the rotator, its clip and FireSoundPrefab are set only on the machine gun. The
		// other guns leave these fields unset.
		if (type == GunController.GunType.MachineGun)
		{
			GameObject barrels = B.Go("Barrels", g);
			gc.MachineGunRotator = barrels.AddComponent<Animator>();
			gc.MachineGunRotator.MapState("On", "work", 0.3f);
			gc.MachineGunRotator.MapState("Off", "stop");
			gc.RotateEmiter = B.Source(barrels);
			gc.RotateMinigun = B.Clip("minigun_rotate", 1f);
			gc.FireSoundPrefab = minigunShot;
		}
		gc.TypeOfGun = type;
		gc.Regime = regime;
		gc.fireRate = fireRate;
		// Each gun carries its own 100 health, since the player's body sits on the gun's root.
		gc.PlayerHealth = 100;
		gc.Emiter = muzzle.transform;
		gc.ShellDropEmiter = B.Go("ShellPort", g, 0.3f, -0.2f, 0.5f).transform;
		// All guns fire the same Tracer prefab and share one decal for every surface type.
		gc.Fire = Tracer;
		gc.metalHit = hitMetal; gc.brickHit = hitBrick; gc.woodHit = hitWood;
		gc.paperHit = hitPaper; gc.glassHit = hitGlass; gc.bloodHit = hitBlood;
		gc.DecalsMetal = decal; gc.DecalsConcrete = decal; gc.DecalsPaper = decal; gc.DecalsBlood = decal;
		gc.MetallImpactSoundGO = impactSound;
		gc.DropShellPrefab = shell.GetComponent<Rigidbody>();
		gc.FireGun = B.Clip(shot);
		gc.ReloadindSound = B.Clip("reload", 1.5f);
		gc.MisFire = B.Clip("misfire");
		gc.DropShels = B.Clip("shell_drop1");
		return g;
	}

	// A hit zone: its own collider and kinematic body, handing hits to the bot.
	static void Zone(GameObject bot, string name, string tag, float y, float radius, string zone)
	{
		// The zone is a child of the bot and carries the caller's tag, which is "head" or "torso"
		// in every call here.
		GameObject z = B.Go(name, bot, 0f, y, 0f, tag);
		B.Sphere(z, radius);
		B.Body(z, true);
		DamageZone d = z.AddComponent<DamageZone>();
		d.Bot = bot;
		d.Zone = zone;
	}

	static GameObject Bot(string name, int heals)
	{
		GameObject b = B.Go(name, null, 0, 0, 0, "Enemy");
		b.AddComponent<NavMeshAgent>().speed = 2f;
		Animator anim = b.AddComponent<Animator>();
		EnemyController ec = b.AddComponent<EnemyController>();
		ec.EnemiFireAudio = B.Source(b);
		Zone(b, "Head", "head", 1.7f, 0.22f, "head");
		Zone(b, "Bip001 Spine", "torso", 1.05f, 0.4f, "torso");
		ec.Emiter = B.Go("BotMuzzle", b, 0f, 1.05f, 0.2f).transform;   // inside the torso
		ec.BotAnimator = anim;
		// One Animator serves as both the bot animator and the dissolve animator.
		ec.BotDissolveAnimator = anim;
		ec.Fire = Sparks;
		ec.FireSound = B.Clip("rifle_shot");
		ec.EnemyDeathSound = new[] { B.Clip("death1", 1f), B.Clip("death2", 1f), B.Clip("death3", 1f) };
		ec.DecalsMetal = decal; ec.metalHit = hitMetal; ec.bloodHit = hitBlood;
		// Bots start with an empty, non-null list of hide points.
		ec.FreeHidePoints = new List<GameObject>();
		// This matches the NavMeshAgent speed of 2 set above.
		ec.currentSpeed = 2f;
		ec.Heals = heals;
		return b;
	}

	/// <summary>
	/// Unlike Bot, the boss has no Enemy tag, NavMeshAgent or EnemyController. Its zones are larger
	/// and set higher: head 0.35 at 2.4, against 0.22 at 1.7.
	/// </summary>
	static GameObject BossBot()
	{
		GameObject b = B.Go("Boss");
		BossBot bb = b.AddComponent<BossBot>();
		B.Source(b);
		bb.BossAnim = b.AddComponent<Animator>();
		bb.EnemyDeathSound = B.Clip("boss_death", 1.5f);
		bb.Heals = 150;
		bb.BonusXPCoef = 1.5f;
		Zone(b, "BossHead", "head", 2.4f, 0.35f, "head");
		Zone(b, "BossBody", "torso", 1.5f, 0.7f, "torso");
		return b;
	}

	static GameObject Heli()
	{
		GameObject h = B.Go("Helicopter");
		HelicopterController hc = h.AddComponent<HelicopterController>();
		HelyBot bot = h.AddComponent<HelyBot>();
		AudioSource audio = B.Source(h);
		GameObject roll = B.Go("Roll", h);
		// HelyBody sits under Roll, so turning Roll carries the body, its collider and the gun
		// mounted on it.
		GameObject body = B.Go("HelyBody", roll, 0, 0, 0, "Hely");
		B.Sphere(body, 2.5f);
		B.Body(body, true);
		HellyDamage hd = body.AddComponent<HellyDamage>();
		B.Source(body);
		GameObject smoke = B.Go("Smoke", body);
		// The wreck is a separate root object, not a child of the helicopter.
		GameObject wreck = B.Go("HelyWreck");
		B.Set(hc, "Helyroll", roll.transform);
		bot.Fire = Sparks;
		bot.Emiter = B.Go("HelyGun", body, 0f, -1f, 1f).transform;   // inside the body
		bot.HelyFireAudio = audio;
		// One AudioSource serves both fire-audio fields.
		bot.EnemiFireAudio = audio;
		bot.FireSound = B.Clip("heli_gun");
		bot.EnemyDeathSound = new[] { B.Clip("heli_down", 2f) };
		bot.DecalsMetal = decal; bot.metalHit = hitMetal; bot.bloodHit = hitBlood;
		bot.toPlayerDamage = 5;
		bot.fireRate = 3f;
		bot.DistanceAlert = 80f;
		hd.HelyBot = bot;
		hd.smoke = smoke;
		hd.ExplosionSound = B.Clip("heli_explosion", 2f);
		hd.Explosion = B.Go("HelyBlast");
		B.Set(hd, "HelyBotScript", bot);
		B.Set(hd, "HelicopterControllerScript", hc);
		B.Set(hd, "Parent", h);
		B.Set(hd, "BurnedItem", wreck);
		return h;
	}
}
