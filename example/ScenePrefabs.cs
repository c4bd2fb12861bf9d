/*
 * Builds blank-art prefabs that the game's scripts load by Resources path: digits, weapons with
 * their bullets and icons, enemies, sub weapons, stages, the opening and ending events, tutorials,
 * help pages and the stage clear effect. BuildPrefabs drives everything, reading settings from the
 * JSON files through Data, creating objects with Obj and registering them with Prefab. Prefabs
 * made with a null path are only kept as references in fields of other prefabs. State shared
 * across calls is sDigits and the cached sMissile, so every launch pad and helicopter level gets
 * one missile.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>The Resources table: the prefabs the scripts load by path, with blank art.</summary>
public static partial class SceneBuilder
{
	/// <summary>
	/// Ten digit prefabs, each labelled with its own digit, filled by BuildPrefabs and not read
	/// elsewhere in this file.
	/// </summary>
	static Transform[] sDigits;

	static void BuildPrefabs()
	{
		sDigits = Array(10, i =>
		{
			GameObject aDigit = Obj("Number_" + i);
			aDigit.AddComponent<SpriteText>().Text = i.ToString();
			return Prefab(null, aDigit).transform;
		});
		// One weapon, bullet and icon set per WeaponList entry; BulletOfTimes sets how many muzzle
		// points the weapon gets.
		foreach (Weapon aWeapon in Data("Weapons.json")["WeaponList"].ToObject<Weapon[]>()) WeaponPrefabs(aWeapon.ID, aWeapon.BulletOfTimes);
		// Built once before the loop, so every enemy's DistanceAttack points at the same bullet.
		GameObject aEnemyBullet = EnemyBulletPrefab();
		// Each property name in EnemyPrefabs.json is an enemy name, and its value holds that
		// enemy's component settings and clips.
		foreach (JProperty aEnemy in ((JObject)Data("EnemyPrefabs.json")).Properties()) EnemyPrefab(aEnemy.Name, aEnemy.Value, aEnemyBullet);
		for (int aType = 1; aType <= 5; aType++)
		{
			// IDs are type*100+level, so type 3 level 2 gives 302; the loops make the fifteen IDs
			// from 101 to 503.
			for (int aLevel = 1; aLevel <= 3; aLevel++) SubWeaponPrefabs(aType * 100 + aLevel, aType, aLevel);
		}
		// Stage i uses the last entry whose BeginStage is at most i; with entries at 0, 5 and 10,
		// stage 7 uses the one at 5. Entries must be in ascending order, and one must start at 0,
		// or Last throws.
		JToken[] aStages = Data("Stages.json")["Stages"].ToArray();
		for (int i = 0; i <= GameData.STAGE_MAX; i++)
		{
			// Stage 7 is named Stage_007 and registered as Stages/Stage_007.
			GameObject aStage = Obj(string.Format("Stage_{0:000}", i));
			Load(aStage.AddComponent<Stage>(), aStages.Last(s => (int)s["BeginStage"] <= i));
			// Stage 0 also gets the tutorial events.
			if (i == 0) TutorialStage(aStage);
			Prefab(aStage.name.Insert(0, "Stages/"), aStage);
		}
		// Both events show three pictures.
		EventPrefab("Event/Opening", "Opening", 3);
		EventPrefab("Event/Ending", "Ending", 3);
		MenuTutorialPrefab();
		// Makes Help01 through Help06 under Helps/.
		for (int i = 1; i <= 6; i++)
		{
			GameObject aHelp = Obj("Help0" + i);
			aHelp.AddComponent<SpriteText>().Text = "Help page " + i;
			Prefab("Helps/" + aHelp.name, aHelp);
		}
		// The crackers and paper emitter are children of the effect, so they are saved inside the
		// one prefab.
		GameObject aClear = Obj("StageClearEffect");
		StageClearEffect aClearEffect = aClear.AddComponent<StageClearEffect>();
		aClearEffect.CrackerL = Obj("CrackerL", aClear);
		aClearEffect.CrackerR = Obj("CrackerR", aClear);
		aClearEffect.PaperEmitter = Obj("PaperEmitter", aClear);
		Prefab("Effect/StageClearEffect", aClear);
	}

	/// <summary>An icon in the menus: a button-shaped blank picture.</summary>
	static GameObject Icon(string iPath)
	{
		// The object takes the last path segment, so Weapons/WeaponIcon_012b becomes
		// WeaponIcon_012b; a path with no slash gives LastIndexOf -1 and keeps the whole string.
		GameObject aIcon = Obj(iPath.Substring(iPath.LastIndexOf('/') + 1));
		aIcon.layer = UI;
		aIcon.AddComponent<UIButton>();
		// UIManager only finds a button through a collider hit by its raycast, so every icon needs
		// this 60 by 60 box.
		aIcon.AddComponent<BoxCollider>().size = new Vector3(60.0f, 60.0f, 1.0f);
		return Prefab(iPath, aIcon);
	}

	static void WeaponPrefabs(int iID, int iBulletOfTimes)
	{
		GameObject aWeapon = Obj(string.Format("Weapon_{0:000}", iID));
		aWeapon.AddComponent<EL_FrameAnimation>();
		Clips(Obj("Model", aWeapon), "fire", 0.2f)["fire"].wrapMode = WrapMode.Loop;
		// One child per bullet fired at once, named center00, center01 and so on.
		for (int i = 0; i < iBulletOfTimes; i++) Obj(string.Format("center{0:00}", i), aWeapon, 0.0f, 0.0f, 0.5f);
		Prefab("Weapons/" + aWeapon.name, aWeapon);

		GameObject aBullet = Obj(string.Format("Bullet_{0:000}", iID));
		aBullet.layer = Game.LayerNumber(Game.Layer.BULLET);
		BulletController aController = aBullet.AddComponent<BulletController>();
		// Each weapon's bullet gets its own 0.3 second hit effect.
		aController.HitEffect = Prefab(null, Effect("HitEffect", 0.3f)).transform;
		aController.DestroySeconds = 0.3f;
		aController.Sound = "10_Shot";
		SphereCollider aCollider = aBullet.AddComponent<SphereCollider>();
		aCollider.isTrigger = true;
		aCollider.radius = 0.15f;
		Prefab("Bullets/" + aBullet.name, aBullet);

		// Each weapon gets two icons, the plain one and the b variant.
		Icon(string.Format("Weapons/WeaponIcon_{0:000}", iID));
		Icon(string.Format("Weapons/WeaponIcon_{0:000}b", iID));
	}

	static GameObject EnemyBulletPrefab()
	{
		GameObject aBullet = Obj("EnemyBullet");
		aBullet.layer = Game.LayerNumber(Game.Layer.ENEMY);
		EnemyBulletController aController = aBullet.AddComponent<EnemyBulletController>();
		aController.Speed = 6.0f;
		aController.Sound = "16_EnemyShot";
		aController.IsCompensation = true;
		SphereCollider aCollider = aBullet.AddComponent<SphereCollider>();
		aCollider.isTrigger = true;
		aCollider.radius = 0.2f;
		return Prefab(null, aBullet);
	}

	static void EnemyPrefab(string iName, JToken iValues, GameObject iBullet)
	{
		GameObject aEnemy = Obj(iName);
		aEnemy.layer = Game.LayerNumber(Game.Layer.ENEMY);
		EnemyController aController = aEnemy.AddComponent<EnemyController>();
		Load(aController, iValues["EnemyController"]);
		aController.HPLocator = Obj("HPLocator", aEnemy, 0.0f, 1.5f).transform;
		aController.DistanceAttack = iBullet;
		// The AI class comes from the part of the name after the first underscore: Enemy_Goblin
		// gives EnemyAI_Goblin. Its settings are then read from the JSON key that matches that
		// class name.
		Type aAI = typeof(EnemyAI).Assembly.GetType("EnemyAI_" + iName.Substring(iName.IndexOf('_') + 1));
		Load(aEnemy.AddComponent(aAI), iValues[aAI.Name]);
		aEnemy.AddComponent<EL_FrameAnimation>();
		// Turns the Clips object into name and length pairs: {"idling":1.0,"run":0.8} becomes
		// ["idling",1.0,"run",0.8].
		Animation aAnimation = Clips(aEnemy, ((JObject)iValues["Clips"]).Properties().SelectMany(p => new object[] { p.Name, (float)p.Value }).ToArray());
		// The Animation indexer returns null for a missing name, so each enemy's Clips must
		// include idling and run.
		aAnimation["idling"].wrapMode = WrapMode.Loop;
		aAnimation["run"].wrapMode = WrapMode.Loop;
		BoxCollider aCollider = aEnemy.AddComponent<BoxCollider>();
		aCollider.isTrigger = true;
		// A box 1.2 tall centred 0.6 up runs from the origin to 1.2, so it stands on the enemy's
		// feet.
		aCollider.center = new Vector3(0.0f, 0.6f, 0.0f);
		aCollider.size = new Vector3(0.8f, 1.2f, 0.8f);
		Prefab("Enemies/" + iName, aEnemy);
	}

	/// <summary>Sub weapon prefabs per resource ID (type*100+level, levels past 3 reuse 3): the weapon, its target scope and icons.</summary>
	static void SubWeaponPrefabs(int iID, int iType, int iLevel)
	{
		GameObject aWeapon = Obj(string.Format("SubWeapon_{0:000}", iID));
		aWeapon.layer = Game.LayerNumber(Game.Layer.ATTACK);
		aWeapon.AddComponent<EL_ObjectLinker>();
		// Each sub weapon ID gets its own explosion particle, which is shared by every explosion
		// field of that weapon.
		GameObject aParticle = Prefab(null, Obj("ExplosionParticle"));
		aParticle.AddComponent<ParticleEmitter>();
		// Only types 1 to 4 are matched; any other type, which is 5 in the loop, becomes the
		// helicopter.
		switch (iType)
		{
			case 1:
			{
				SubWeapon_Dynamite aDynamite = aWeapon.AddComponent<SubWeapon_Dynamite>();
				aDynamite.Attack = 60.0f * iLevel;
				aDynamite.Range = 2.0f + 0.5f * iLevel;
				aDynamite.KnockBack = 6.0f;
				aDynamite.Dynamite = Part("Dynamite", 1.0f);
				aDynamite.DynamiteScale = Vector3.one;
				aDynamite.DynamiteSeconds = 0.8f;
				aDynamite.Explosion = Part("Explosion", 1.0f);
				aDynamite.ExplosionSound = "11_Explosion";
				aDynamite.ExplosionScale = Vector3.one;
				aDynamite.ExplosionSeconds = 1.0f;
				aDynamite.ExplosionParticle = aParticle;
				aWeapon.AddComponent<EL_FrameAnimation>();
				Trigger(aWeapon, aDynamite.Range);
				break;
			}
			case 2:
			{
				SubWeapon_Net aNet = aWeapon.AddComponent<SubWeapon_Net>();
				// Level 3 stops enemies for 4.5 seconds, and its trigger radius is 3.5.
				aNet.StopSeconds = 1.5f + iLevel;
				aNet.Net = Part("Net", 0.5f);
				aNet.Explosion = Part("NetOpen", 2.0f);
				aNet.Sound = "12_Net";
				aNet.ExplosionParticle = aParticle;
				aWeapon.AddComponent<EL_FrameAnimation>();
				Trigger(aWeapon, 2.0f + 0.5f * iLevel);
				break;
			}
			case 3:
			{
				SubWeapon_FlameThrower aFlame = aWeapon.AddComponent<SubWeapon_FlameThrower>();
				// Flame damage per frame is 3, 6 or 9 for levels 1 to 3.
				aFlame.FrameDamage = 3 * iLevel;
				aFlame.FlameThrower = Part("FlameThrower", 1.0f);
				aFlame.Flame = Part("Flame", 1.0f);
				aFlame.FlameSound = "13_Flame";
				aFlame.FlameScale = new Vector3(8.0f, 8.0f, 8.0f);
				aFlame.ExplosionParticle = aParticle;
				break;
			}
			case 4:
			{
				SubWeapon_LaunchPad aPad = aWeapon.AddComponent<SubWeapon_LaunchPad>();
				aPad.LaunchPad = Part("LaunchPad", 1.0f);
				aPad.Missile = MissilePrefab();
				// Level 2 fires 10 missiles of 200 attack each.
				aPad.MissileAttack = 100 * iLevel;
				aPad.MissileCount = 5 * iLevel;
				aPad.ExplosionParticle1 = aParticle;
				aPad.ExplosionParticle2 = aParticle;
				break;
			}
			default:
			{
				SubWeapon_Helicopter aHeli = aWeapon.AddComponent<SubWeapon_Helicopter>();
				aHeli.Helicopter = Part("Helicopter", 1.0f);
				aHeli.HelicopterSound = "15_Helicopter";
				aHeli.HelicopterPosition = new Vector3(0.0f, 3.0f, -3.0f);
				aHeli.HelicopterVelocity = new Vector3(0.0f, 0.0f, 6.0f);
				aHeli.HelicopterAccelerate = new Vector3(0.0f, 1.0f, 0.0f);
				aHeli.Missile = MissilePrefab();
				// Level 3 gives 5 missile sets of 450 attack each.
				aHeli.MissileAttack = 150 * iLevel;
				aHeli.MissileSet = 2 + iLevel;
				aHeli.ExplosionParticle1 = aParticle;
				aHeli.ExplosionParticle2 = aParticle;
				aWeapon.AddComponent<EL_FrameAnimation>();
				break;
			}
		}
		Prefab("SubWeapons/" + aWeapon.name, aWeapon);
		// The target scope is an empty object, registered under its own ID.
		Prefab(string.Format("SubWeapons/TargetScope_{0:000}", iID), Obj(string.Format("TargetScope_{0:000}", iID)));
		Icon(string.Format("SubWeapons/SubWeaponIcon_{0:000}", iID));
		Icon(string.Format("SubWeapons/SubWeaponIcon_{0:000}b", iID));
	}

	/// <summary>A blank model with one clip, made by the linker of a sub weapon.</summary>
	static Transform Part(string iName, float iSeconds)
	{
		// A blank model whose single clip runs for iSeconds.
		return Prefab(null, Effect(iName, iSeconds)).transform;
	}

	static SphereCollider Trigger(GameObject iObject, float iRadius)
	{
		SphereCollider aCollider = iObject.AddComponent<SphereCollider>();
		aCollider.isTrigger = true;
		aCollider.radius = iRadius;
		return aCollider;
	}

	static Transform sMissile;
	static Transform MissilePrefab()
	{
		// Returns the cached missile after the first call.
		if (sMissile != null) return sMissile;
		GameObject aMissile = Obj("Missile");
		aMissile.layer = Game.LayerNumber(Game.Layer.ATTACK);
		aMissile.AddComponent<EL_ObjectLinker>();
		aMissile.AddComponent<EL_FrameAnimation>();
		Trigger(aMissile, 1.0f);
		SubWeapon_Missile aComponent = aMissile.AddComponent<SubWeapon_Missile>();
		aComponent.Missile = Part("MissileBody", 0.5f);
		aComponent.MissileSound = "14_Missile";
		aComponent.Explosion = Part("MissileExplosion", 1.0f);
		aComponent.ExplosionSound = "11_Explosion";
		aComponent.ExplosionScale = new Vector3(0.3f, 0.3f, 0.3f);
		aComponent.ExplosionSeconds = 1.0f;
		sMissile = Prefab(null, aMissile).transform;
		return sMissile;
	}

	/// <summary>Stage 0 teaches the game: eight dialogs, two of them with a pointing sub item.</summary>
	static void TutorialStage(GameObject iStage)
	{
		TutorialStage aTutorial = iStage.AddComponent<TutorialStage>();
		// Pause flags for each dialog in order; dialogs 3 and 7 let the game keep running.
		bool[] aPause = { true, true, false, true, true, true, false, true };
		// Dialog n is TutorialDialog_n for n from 1 to 8; only dialogs 4 and 5 (i of 3 and 4) get
		// a pointer, TutorialPointer_4 and TutorialPointer_5.
		aTutorial.events = Array(8, i => new TutorialEvent
		{
			Item = TutorialDialogPrefab(i + 1),
			SubItem = (i == 3 || i == 4) ? Prefab(null, Effect("TutorialPointer_" + (i + 1), 2.0f)) : null,
			IsPause = aPause[i],
		});
		foreach (TutorialEvent aEvent in aTutorial.events)
		{
			// Only the pointer sub items get a TutorialItem; the others are null.
			if (aEvent.SubItem != null) aEvent.SubItem.AddComponent<TutorialItem>();
		}
	}

	static GameObject TutorialDialogPrefab(int iNumber)
	{
		GameObject aDialog = Obj("TutorialDialog_" + iNumber, (Transform)null, 0.0f, 0.0f, -60.0f);
		aDialog.layer = UI;
		TutorialDialog aComponent = aDialog.AddComponent<TutorialDialog>();
		aComponent.MoveSpeed = 10.0f;
		aComponent.MoveX = 480.0f;
		// The Message label is tied to text key Tutorial_001 through Tutorial_008.
		aComponent.TextList = new[] { new SpriteTextSet { Label = Text(aDialog, "Message"), key = string.Format("Tutorial_{0:000}", iNumber) } };
		GameObject aButton = Obj("OK", aDialog, 0.0f, -80.0f);
		aButton.AddComponent<BoxCollider>().size = new Vector3(120.0f, 50.0f, 1.0f);
		UIButton aUIButton = aButton.AddComponent<UIButton>();
		// UIButton's default trigger is TAP, so releasing a press on OK calls OnPressButton on the
		// dialog.
		aUIButton.scriptWithMethodToInvoke = aComponent;
		aUIButton.methodToInvoke = "OnPressButton";
		return Prefab(null, aDialog);
	}

	/// <summary>The opening and ending events: pictures shown one by one, each with a camera clip whose events call the camera script.</summary>
	static void EventPrefab(string iPath, string iName, int iPictures)
	{
		GameObject aEvent = Obj(iName, (Transform)null, 0.0f, 0.0f, -80.0f);
		aEvent.layer = UI;
		GameObject aCamera = Obj(iName + "Camera", aEvent);
		Animation aAnimation = Clips(aCamera);
		for (int i = 1; i <= iPictures; i++)
		{
			// Each picture's clip lasts 2 seconds, with events at 0.5 and 1.5. Animation.Update
			// sends them to the camera object, which holds the camera script.
			AnimationClip aClip = Clip(2.0f);
			// In the opening, picture 1 calls switchBGM and the later pictures call playBung, each
			// followed by playCutin. In the ending, every picture calls playBung, and only the
			// last one adds playCutin.
			string[] aEvents = iName == "Opening"
				? new[] { i == 1 ? "switchBGM" : "playBung", "playCutin" }
				: new[] { "playBung", i == iPictures ? "playCutin" : null };
			aClip.AddEvent(new AnimationEvent { time = 0.5f, functionName = aEvents[0] });
			if (aEvents[1] != null) aClip.AddEvent(new AnimationEvent { time = 1.5f, functionName = aEvents[1] });
			// Clips are named Opening_001 to Opening_003; the first clip added becomes the default
			// clip that Start plays.
			aAnimation.AddClip(aClip, string.Format("{0}_{1:000}", iName, i));
		}
		// Keeps the picture objects, reached as the caption's parent, not the captions themselves.
		GameObject[] aImages = Array(iPictures, i => Text(Obj(iName + "Picture_" + (i + 1), aEvent), "Caption", 0.0f, 0.0f, iName + " picture " + (i + 1)).transform.parent.gameObject);
		GameObject aTop = Obj("BarTop", aEvent, 0.0f, 350.0f);
		GameObject aBottom = Obj("BarBottom", aEvent, 0.0f, -350.0f);
		if (iName == "Opening")
		{
			aCamera.AddComponent<OpeningCamera>();
			Opening aOpening = aEvent.AddComponent<Opening>();
			aOpening.openingCamera = aCamera;
			aOpening.Images = aImages;
			aOpening.barTop = aTop;
			aOpening.barBottom = aBottom;
		}
		else
		{
			// The Ending component also stores its camera in the openingCamera field.
			EndingCamera aEndingCamera = aCamera.AddComponent<EndingCamera>();
			aEndingCamera.Conguratulation = Text(aCamera, "Congratulations", 0.0f, 100.0f, "Congratulations!").gameObject;
			aEndingCamera.Thankyou = Text(aCamera, "ThankYou", 0.0f, -100.0f, "Thank you for playing").gameObject;
			aEndingCamera.ED3_1 = Obj("ED3_1", aCamera);
			Ending aEnding = aEvent.AddComponent<Ending>();
			aEnding.openingCamera = aCamera;
			aEnding.Images = aImages;
			aEnding.barTop = aTop;
			aEnding.barBottom = aBottom;
		}
		Prefab(iPath, aEvent);
	}

	static void MenuTutorialPrefab()
	{
		GameObject aTutorial = Obj("MenuTutorial", (Transform)null, 0.0f, 0.0f, -70.0f);
		TutorialMenu aMenu = aTutorial.AddComponent<TutorialMenu>();
		string[] aHints = { "Tap your weapon to choose it", "Tap a skill or a sub weapon to upgrade it", "Tap Start to fight" };
		// Hint i sits at y 100, 0 or -100, and its bars sit 100 above and 100 below it; for i = 1
		// that puts the text at 0 and the bars at 100 and -100.
		aMenu.items = Array(3, i => new TutorialMenuItem
		{
			Item = Text(aTutorial, "Hint_" + (i + 1), 0.0f, 100.0f - 100.0f * i, aHints[i]).gameObject,
			BarTopY = 200.0f - 100.0f * i,
			BarBottomY = 0.0f - 100.0f * i,
		});
		aMenu.top = Obj("Top", aTutorial);
		aMenu.bottom = Obj("Bottom", aTutorial);
		Prefab("Tutorial/MenuTutorial", aTutorial);
	}
}
