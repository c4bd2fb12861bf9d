/*
 * Builds the game's data objects, sound pool, cameras, touch ground, enemy points, pools, game
 * manager and player as scene objects, and wires prefabs into their fields. BuildData adds each
 * data component and passes it to Load with its JSON, then gives the sound pool one prefab per
 * sound ID. BuildWorld makes the cameras, UI manager, screen filter, ground and pools, calls
 * BuildEffectPool, and ends with BuildPlayer. BuildPlayer reads sGauges and sFaces, and
 * BuildEffectPool reads sScoreStoneIconUI, so the player and the pool get whatever those fields
 * hold when BuildWorld runs.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>The data singletons, the managers, the battle field, the player and the cameras.</summary>
public static partial class SceneBuilder
{
	/// <summary>
	/// Handed to the effect pool at the end of BuildEffectPool; it is still null there unless it
	/// was set before that call.
	/// </summary>
	static GameObject sScoreStoneIconUI;

	/// <summary>Every sound the scripts and the prefabs play; the BGMs loop.</summary>
	static readonly string[] SoundIDs = {
		"06_ChargeComp", "27_EnemyBulletHit", "28_EnemyDeath", "31_BossAlarm", "32_MenuButton", "33_MenuUp",
		"37_GameOver", "38_Cutin", "41_BuyItem", "Purchased", "10_Shot", "11_Explosion", "12_Net", "13_Flame",
		"14_Missile", "15_Helicopter", "16_EnemyShot", "EnemyMove", "BossMove" };
	/// <summary>
	/// These four go to the pool's BGMs, made with looping sources and 30-second clips.
	/// </summary>
	static readonly string[] BGMIDs = { "Status", "Stage", "Boss", "Clear" };

	static void BuildData()
	{
		// Each line adds a data component to a new object of the same name and passes it to Load
		// with the data of the named JSON file.
		Load(Obj("GameString").AddComponent<GameString>(), Data("GameString.json"));
		Load(Obj("Weapons").AddComponent<Weapons>(), Data("Weapons.json"));
		Load(Obj("Skills").AddComponent<Skills>(), Data("Skills.json"));
		Load(Obj("SubWeapons").AddComponent<SubWeapons>(), Data("SubWeapons.json"));
		Load(Obj("Waves").AddComponent<Waves>(), Data("Waves.json"));
		Load(Obj("Formations").AddComponent<Formations>(), Data("Formations.json"));
		Enemies aEnemies = Obj("Enemies").AddComponent<Enemies>();
		Load(aEnemies, Data("Enemies.json"));
		// The burn effect and HP gauge prefabs are set on Enemies after its Load call.
		aEnemies.BurnEffect = Prefab(null, Effect("BurnEffect", 1.0f)).transform;
		aEnemies.EnemyHP = EnemyHPPrefab().transform;
		Load(Obj("StageCorrections").AddComponent<StageCorrections>(), Data("StageCorrections.json"));
		Load(Obj("GameOverMessages").AddComponent<GameOverMessages>(), Data("GameOverMessages.json"));
		Obj("ItemShop").AddComponent<ItemShop>();
		Obj("GameData").AddComponent<GameData>();

		SoundPool aSoundPool = Obj("SoundPool").AddComponent<SoundPool>();
		// Sounds and BGMs keep the order of their ID arrays; only the BGM objects get a looping
		// AudioSource.
		aSoundPool.Sounds = SoundIDs.Select(id => new SoundPool.Sound { ID = id, Object = Sound(id, false) }).ToArray();
		aSoundPool.BGMs = BGMIDs.Select(id => new SoundPool.Sound { ID = id, Object = Sound(id, true) }).ToArray();
	}

	static GameObject Sound(string iID, bool iIsLoop)
	{
		GameObject aSound = Obj(iID);
		aSound.AddComponent<AudioSource>().loop = iIsLoop;
		// The clip is named after the ID; a looping BGM clip is 30 seconds long, a sound effect
		// 0.5 seconds.
		aSound.AddComponent<OneShotSE>().SE = new AudioClip { name = iID, length = iIsLoop ? 30.0f : 0.5f };
		return Prefab(null, aSound);
	}

	/// <summary>A blank effect with one clip that plays on its own.</summary>
	static GameObject Effect(string iName, float iSeconds)
	{
		GameObject aEffect = Obj(iName);
		// Clips returns the Animation, and playAutomatically makes the clip start without a Play
		// call.
		Clips(aEffect, iName, iSeconds).playAutomatically = true;
		return aEffect;
	}

	static GameObject EnemyHPPrefab()
	{
		GameObject aHP = Obj("EnemyHP");
		EnemyHP aEnemyHP = aHP.AddComponent<EnemyHP>();
		aEnemyHP.Gauge = Obj("Gauge", aHP).transform;
		// The gauge is a child object named Gauge.
		aEnemyHP.RenderSeconds = 2.0f;
		return Prefab(null, aHP);
	}

	static void BuildWorld(bool iViewer)
	{
		// cameras: the game camera carries the main camera (zoomed while a sub weapon marker is up)
		GameObject aGameCamera = Obj("GameCamera", (Transform)null, 0.0f, 4.0f, -5.0f);
		// Placed at (0, 4, -5) and pitched 28 degrees about x, so it looks down and forward; the
		// main camera sits at its local origin.
		aGameCamera.transform.localRotation = Quaternion.Euler(28.0f, 0.0f, 0.0f);
		GameObject aMain = Obj("Main Camera", aGameCamera);
		aMain.tag = "MainCamera";
		aMain.AddComponent<Camera>().fieldOfView = 60.0f;
		aMain.AddComponent<EL_CameraQuake>();
		if (iViewer) aMain.AddComponent<EasyViewerCamera>();
		// EL_FrameAnimation is added after Clips because its Awake takes the object's Animation
		// component when Setup has not run, so the clips must already be on the object.
		Clips(aGameCamera, "GameCamera_Start", 1.0f, "GameCamera_Win", 2.0f);
		aGameCamera.AddComponent<EL_FrameAnimation>();
		GameCamera aCamera = aGameCamera.AddComponent<GameCamera>();
		aCamera.Camera = aMain.transform;
		aCamera.SubWeaponSpeed = 0.05f;
		aCamera.SubWeaponPosition = new Vector3(0.0f, 2.0f, 1.0f);
		aCamera.SubWeaponRotation = new Vector3(15.0f, 0.0f, 0.0f);

		GameObject aUICamera = Obj("UICamera", (Transform)null, 0.0f, 0.0f, -1000.0f);
		UICamera = aUICamera.AddComponent<Camera>();
		UICamera.orthographic = true;
		// Half the screen height as the orthographic size gives one world unit per pixel: at a
		// height of 768 the size is 384, and a point 100 units above the camera maps to pixel row
		// 484.
		UICamera.orthographicSize = Screen.height * 0.5f;
		UICamera.farClipPlane = 2000.0f;
		UIManager aUIManager = Obj("UIManager").AddComponent<UIManager>();
		// Hit tests go through this orthographic camera, so they use the same pixel mapping as
		// WorldToScreenPoint.
		aUIManager.rayCamera = UICamera;
		aUIManager.rayMask = 1 << UI;

		GameObject aFilter = Obj("ScreenFilter");
		aFilter.AddComponent<GUITexture>();
		Clips(aFilter, "Alert_Red", 1.0f, "Alert_RedShort", 0.5f, "Alert_Black", 1.0f);
		aFilter.AddComponent<ScreenFilter>();

		// the sloped ground that touches are cast on
		GameObject aGround = Obj("Ground");
		aGround.layer = Game.LayerNumber(Game.Layer.RAY_RECEIVER);
		aGround.transform.rotation = Game.GROUND_SLOPE_ROTATION;
		BoxCollider aGroundCollider = aGround.AddComponent<BoxCollider>();
		// Centre y of -0.05 with a height of 0.1 puts the box's top face at local y 0; it spans x
		// from -30 to 30 and z from -30 to 50 before the slope rotation.
		aGroundCollider.center = new Vector3(0.0f, -0.05f, 10.0f);
		aGroundCollider.size = new Vector3(60.0f, 0.1f, 80.0f);

		GameObject aPoints = Obj("EnemyPoints");
		// Points 0 to 4 get a first coordinate of i - 2, from -2 to 2, and are turned 180 degrees
		// about y, as the player is at 374.
		for (int i = 0; i < 5; i++) Obj(i.ToString(), aPoints, i - 2.0f).transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
		aPoints.AddComponent<EnemyPoints>();
		Obj("EnemyPool").AddComponent<EnemyPool>();
		Obj("BulletPool").AddComponent<BulletPool>();
		BuildEffectPool();

		GameObject aGameManager = Obj("GameManager");
		GameManager aManager = aGameManager.AddComponent<GameManager>();
		aManager.StageStep = Obj("StageStep", aGameManager).transform;
		// The two step limits differ only in x, from -200 to 200.
		aManager.StageStepMin = new Vector3(-200.0f, 380.0f, 0.0f);
		aManager.StageStepMax = new Vector3(200.0f, 380.0f, 0.0f);

		BuildPlayer();
	}

	static void BuildPlayer()
	{
		GameObject aPlayer = Obj("Player");
		aPlayer.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
		Load(aPlayer.AddComponent<Player>(), Data("Player.json"));
		Animation aAnimation = Clips(aPlayer, "idling", 1.0f, "attack", 0.5f, "win", 2.0f, "win1", 2.0f, "win2", 2.0f, "win3", 2.0f);
		// Only idling and attack loop; the attack and win clips keep the default wrap mode.
		aAnimation["idling"].wrapMode = WrapMode.Loop;
		aAnimation["attack"].wrapMode = WrapMode.Loop;
		aPlayer.AddComponent<EL_FrameAnimation>();
		Obj("Muzzle", aPlayer, 0.0f, 0.5f, 0.5f);

		GameObject aMarker = Obj("SubWeaponMarker");
		aMarker.AddComponent<EL_ObjectLinker>();
		PlayerController aController = aPlayer.AddComponent<PlayerController>();
		// The marker prefab gets its SubWeaponMarker component after Prefab returns it.
		aController.SubWeaponMarker = Prefab(null, aMarker).AddComponent<SubWeaponMarker>();
		aController.MuzzleFlash = Prefab(null, Effect("MuzzleFlash", 0.1f)).transform;
		aController.Gauges = sGauges;
		aController.Faces = sFaces;
		Load(aController, Data("PlayerController.json"));
	}

	static void BuildEffectPool()
	{
		EffectPool aPool = Obj("EffectPool").AddComponent<EffectPool>();

		GameObject aStone = Obj("ScoreStoneEffect");
		ScoreStoneEffect aStoneEffect = aStone.AddComponent<ScoreStoneEffect>();
		aStoneEffect.core = Effect("Core", 0.3f);
		aStoneEffect.core.transform.parent = aStone.transform;
		// The core effect is a child of the stone, so it is part of the stone prefab.
		aStoneEffect.lifetime = 0.5f;
		aStoneEffect.speed = 4.0f;
		aStoneEffect.deltaY = 0.5f;
		aPool.ScoreStoneEffect = Prefab(null, aStone);

		GameObject aIcon = Obj("ScoreStoneIcon");
		Clips(aIcon, "ScoreStone_FadeOut", 0.3f);
		Obj("Particle", aIcon).AddComponent<ParticleEmitter>();
		ScoreStoneIcon aStoneIcon = aIcon.AddComponent<ScoreStoneIcon>();
		aStoneIcon.lifetime = 0.5f;
		aStoneIcon.speed = 5.0f;
		aPool.ScoreStoneIcon = Prefab(null, aIcon);

		// One death effect prefab per index, ten in all, each with a 0.5-second clip that matches
		// DethEffectSeconds.
		aPool.DethEffect = Array(10, i => Prefab(null, Effect("DethEffect_" + i, 0.5f)));
		aPool.DethEffectSeconds = 0.5f;

		GameObject aWave = Obj("WaveAppearEffect");
		GameObject aCutin = Obj("Cutin", aWave);
		Clips(aCutin, "Cutin_EnemyWave", 1.5f);
		aCutin.AddComponent<WaveCutinController>().StageNumber = Text(aCutin, "WaveNumber");
		aPool.WaveAppearEffect = Prefab(null, aWave);

		aPool.HPDamageEffect = Array(4, i =>
		{
			GameObject aDamage = Obj("HPDamageCutin_" + i);
			// Each damage cutin removes itself one second after it is created.
			aDamage.AddComponent<AutoDestroy>().DestroySeconds = 1.0f;
			return Prefab(null, aDamage);
		});
		aPool.SubWeaponCutin = Array(5, i =>
		{
			GameObject aSubCutin = Obj("SubWeaponCutin_" + i);
			Clips(Obj("Cutin", aSubCutin), "Cutin_Diflu", 1.0f);
			return Prefab(null, aSubCutin);
		});
		aPool.ScoreStoneIconUI = sScoreStoneIconUI;
	}
}
