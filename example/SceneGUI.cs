/*
 * Builds the EZGUI screen under one "GUI" root: the battle HUD in MainGroup, the stage banner and
 * the pop-ups, then every menu window. Depth decides who gets the finger, because EZ GUI's hit
 * test takes the nearest collider. MainGroup sits at z 10, behind the rest, and FrontLayer and
 * MenuLayer300 sit at z -30, nearer the UI camera. Some builders read objects that earlier ones
 * stored in static fields, such as the status screen's Start and Buy buttons, so the call order in
 * BuildGUI matters. Every menu except the status screen's sub windows then gets a full-screen
 * backdrop collider.
 */
using System.Linq;
using UnityEngine;

/// <summary>The EZGUI screen: the battle HUD under GUIManager and every menu it manages.</summary>
public static partial class SceneBuilder
{
	static Transform sGauges, sFaces;
	/// <summary>
	/// MainMenu builds these. The sub windows and upgrade windows built after it read them.
	/// </summary>
	static GameObject sShop, sSkillSelection, sSubweaponSelection;
	/// <summary>
	/// The status screen's Start button and the result windows' Next and Retry buttons, kept for
	/// the windows and the auto play built later.
	/// </summary>
	static GameObject sStartButton, sNextButton, sRetryButton;

	static void BuildGUI()
	{
		GameObject aRoot = Obj("GUI");
		// Set before any child exists, because Obj copies the parent's layer to each child it
		// makes.
		aRoot.layer = UI;
		GUIManager aManager = aRoot.AddComponent<GUIManager>();
		aRoot.AddComponent<EZGUI_Controller>();
		// The base resolution equals the screen, which matches the UI camera's one unit per pixel.
		aManager.BasedResolution = new Vector2(Screen.width, Screen.height);
		aManager.UILocalizedMaterial = new Material(Shader.Find("Transparent/Diffuse"));

		// battle HUD (behind the menus)
		GameObject aMain = Obj("MainGroup", aRoot, 0.0f, 0.0f, 10.0f);
		aManager.MainGroup = aMain;
		aManager.Main_StageLabel = Text(aMain, "StageLabel", -200.0f, 370.0f);
		aManager.Main_StageValue = Text(aMain, "StageValue", -150.0f, 370.0f);
		GameObject aScore = Obj("Score", aMain, 150.0f, 370.0f);
		aManager.Main_ScoreLabel = Text(aScore, "ScoreLabel");
		sScoreStoneIconUI = Obj("Icon", aScore, -30.0f, 0.0f);
		Clips(sScoreStoneIconUI, "ScoreStone_Tint", 0.3f);
		GameObject aHP = Obj("HP", aMain, 0.0f, 330.0f);
		// Each gauge is a holder with three empty children, Green, Yellow and Red.
		sGauges = Gauge(aHP, "Gauges");
		sFaces = Gauge(aHP, "Faces");
		Button(aMain, "Pause", 200.0f, 320.0f);
		BuildSubWeaponSelector(aMain, aManager);

		StartStageUI aStartStage = Obj("StartStageUI", aRoot).AddComponent<StartStageUI>();
		Clips(aStartStage.gameObject, "StartStage", 2.0f);
		aStartStage.gameObject.AddComponent<EL_FrameAnimation>();
		// Gives the banner the digit setup it shares with the Win window's stage number; here the
		// digits animate.
		Numbers(aStartStage, true);
		aManager.StartStageUI = aStartStage;
		aManager.RewardWeapon = Obj("RewardWeapon", aRoot, 0.0f, 200.0f, 10.0f);
		aManager.Warning = Obj("Warning", aRoot);
		Clips(aManager.Warning, "WarningUI", 2.0f);
		Text(aManager.Warning, "Text", 0.0f, 0.0f, "WARNING");
		aManager.NewWeapon = Obj("NewWeapon", aRoot, 0.0f, 100.0f, -20.0f);
		Obj("NewWeaponLocator", aManager.NewWeapon);
		Text(aManager.NewWeapon, "Text", 0.0f, 60.0f, "NEW WEAPON");
		// Starts inactive with all its children, so its texts do not count as shown.
		aManager.NewWeapon.SetActiveRecursively(false);

		// menus (dialogs and sub windows on layers nearer the UI camera)
		Opening(aRoot);
		SelectData(aRoot);
		MainMenu(aRoot);
		// FrontLayer holds the dialogs, at the same depth as MenuLayer300.
		GameObject aFront = Obj("FrontLayer", aRoot, 0.0f, 0.0f, -30.0f);
		DeleteSaveData(aFront);
		// MenuLayer300 holds the status screen's sub windows; the backdrop loop below skips them.
		GameObject aLayer300 = Obj("MenuLayer300", aRoot, 0.0f, 0.0f, -30.0f);
		SelectWeapon(aLayer300);
		SelectSubWeapon(aLayer300);
		UpgradeSkill(aLayer300);
		UpgradeSubWeapon(aLayer300);
		((Menu_MainMenu)sMainMenu).MenuLayer300 = aLayer300;
		Shop(aRoot);
		Option(aFront);
		Help(aFront);
		aManager.PauseResumeButton = Pause(aFront);
		Win(aFront);
		Lose(aFront);

		// every menu fills the screen: a backdrop behind its controls takes the finger from what lies under it;
		// the status screen's sub windows are panels over part of it, its buttons in reach beside them
		foreach (Menu aMenu in aRoot.GetComponentsInChildren<Menu>().Where(m => m.transform.parent != aLayer300.transform))
		{
			// The negated local y centres the backdrop on the screen: a menu at y -100 gets a
			// backdrop at local y 100, so its world y is the parent's. Its z of 2 puts it behind
			// the menu's controls, which sit at z 1 or nearer.
			GameObject aBackdrop = Obj("Backdrop", aMenu.gameObject, 0.0f, -aMenu.transform.localPosition.y, 2.0f);
			aBackdrop.AddComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height, 1.0f);
		}

		ComboNumber aCombo = Obj("ComboNumber", aRoot, 150.0f, 250.0f).AddComponent<ComboNumber>();
		Clips(aCombo.gameObject, "Combo_FadeIn", 0.3f);
		aCombo.NumberLabel = Text(aCombo.gameObject, "Number").gameObject;
		Clips(aCombo.NumberLabel, "Score_Blink", 0.2f, "Score_BlinkScaleUp", 0.3f, "Score_BlinkScaleUpRotate", 0.3f);
		aCombo.ComboLabel = Text(aCombo.gameObject, "ComboLabel", 40.0f, 0.0f, "COMBO").gameObject;
		aCombo.ComboSuccessSpan = 1.5f;

		// This object has no parent, so it sits outside the GUI root and the backdrop loop. Obj
		// copies no layer here, which is why UI is set by hand. At z -40 it is nearer the camera
		// than every menu layer.
		GameDebug aDebug = Obj("GameDebug", (Transform)null, 0.0f, 0.0f, -40.0f).AddComponent<GameDebug>();
		aDebug.gameObject.layer = UI;
		aDebug.CurrentFPS = Text(aDebug.gameObject, "CurrentFPS", -200.0f, -370.0f);
		aDebug.AverageFPS = Text(aDebug.gameObject, "AverageFPS", -150.0f, -370.0f);
		aDebug.Score = Text(aDebug.gameObject, "Score", -100.0f, -370.0f);
		aDebug.DebugMenu = DebugMenu(aDebug.gameObject);
	}

	static Transform Gauge(GameObject iParent, string iName)
	{
		GameObject aGauge = Obj(iName, iParent);
		foreach (string aColour in new[] { "Green", "Yellow", "Red" }) Obj(aColour, aGauge);
		return aGauge.transform;
	}

	/// <summary>
	/// Fills a StartStageUI with at most three digits 30 units apart, placed from the Locator at x
	/// 40, plus the STAGE and TUTORIAL texts.
	/// </summary>
	static void Numbers(StartStageUI iUI, bool iIsAnimate)
	{
		iUI.DigitMax = 3;
		iUI.Span = 30.0f;
		iUI.isAnimate = iIsAnimate;
		iUI.Numbers = sDigits;
		Text(iUI.gameObject, "Stage", -60.0f, 0.0f, "STAGE");
		Obj("Number", iUI.gameObject);
		iUI.Locator = Obj("Locator", iUI.gameObject, 40.0f, 0.0f).transform;
		Text(iUI.gameObject, "Tutorial", 0.0f, 0.0f, "TUTORIAL");
	}

	static void BuildSubWeaponSelector(GameObject iMain, GUIManager iManager)
	{
		// The selector sits 300 units below the centre of the screen.
		GameObject aSelector = Obj("SubWeaponSelector", iMain, 0.0f, -300.0f);
		SubWeaponSelector aComponent = aSelector.AddComponent<SubWeaponSelector>();
		// One ready effect is built at the root and turned into a prefab with no path, so it
		// cannot be loaded by name. All three slots share it.
		GameObject aReady = Obj("SubWeaponReadyEffect", (Transform)null, 0.0f, 0.0f, 5.0f);	// over the HUD, under the menus
		Clips(aReady, "SubWeaponReadyUI", 1.0f);
		Prefab(null, aReady);
		aComponent.SubWeaponControllers = Array(3, i =>
		{
			// Slots SubWeaponController_000 to _002 sit at x -120, 0 and 120, each 100 by 100.
			GameObject aSlot = Button(aSelector, "SubWeaponController_" + i.ToString("000"), -120.0f + 120.0f * i, 0.0f, 100.0f, 100.0f);
			// These buttons fire on press instead of on release.
			aSlot.GetComponent<UIButton>().whenToInvoke = POINTER_INFO.INPUT_EVENT.PRESS;
			SubWeaponController aController = aSlot.AddComponent<SubWeaponController>();
			aController.GaugeFull = Obj("GaugeFull", aSlot);
			aController.GaugeCharge = Obj("GaugeCharge", aSlot);
			aController.IconLocator = Obj("IconLocator", aSlot, 0.0f, 0.0f, -1.0f).transform;
			aController.ReadyEffect = aReady;
			return aController;
		});
		// GUIManager receives only the first slot.
		iManager.SubWeaponController_000 = aComponent.SubWeaponControllers[0].gameObject;
	}

	/// <summary>A menu window: EZGUI controller (required by Menu), open and close clips under GUIManager's names.</summary>
	static T Menu<T>(GameObject iParent, string iName, bool iDisableOnClose, bool iCloseOnBack, params object[] iClips) where T : Menu
	{
		GameObject aWindow = Obj(iName, iParent);
		// Each of the eight MenuClips gets a length of 0.25, then any extra name and length pairs
		// follow. The upgrade windows add "SubMenu_Highlight" at 0.5, which makes ten clips.
		Clips(aWindow, MenuClips.SelectMany(c => new object[] { c, 0.25f }).Concat(iClips).ToArray());
		T aMenu = aWindow.AddComponent<T>();
		aMenu.DisableOnClose = iDisableOnClose;
		aMenu.CloseOnPressBack = iCloseOnBack;
		return aMenu;
	}

	static void Opening(GameObject iRoot)
	{
		// The title window closes when disabled and ignores the back key.
		Menu_Opening aMenu = Menu<Menu_Opening>(iRoot, "Opening", true, false);
		GameObject aWindow = aMenu.gameObject;
		Text(aWindow, "Title", 0.0f, 250.0f, "ARMY DEFENCE");
		aMenu.SoundState = Text(aWindow, "SoundState", 0.0f, -350.0f);
		aMenu.CharaObject = Obj("Chara", aWindow);
		Clips(Obj("Model", aMenu.CharaObject), "OP_Diflu_SlideIn", 1.0f);
		aMenu.LogoObject = Obj("Logo", aWindow);
		aMenu.LogoObject.AddComponent<ResolutionAdjustment>();
		Clips(Obj("Model", aMenu.LogoObject), "OP_Logo_In", 1.0f);
		aMenu.BoardObject = Obj("Board", aWindow);
		Clips(Obj("Model", aMenu.BoardObject), "OP_Board_Down", 1.0f);
		aMenu.MoreGamesObject = Button(aWindow, "MoreGames", 150.0f, -300.0f);
		aMenu.TitleMaterial = new Material(Shader.Find("Transparent/Diffuse"));
		Button(aWindow, "GameStart", 0.0f, -50.0f, 200.0f, 60.0f);
		Button(aWindow, "Option", -100.0f, -150.0f);
		Button(aWindow, "Help", 100.0f, -150.0f);
	}

	static void SelectData(GameObject iRoot)
	{
		Menu_SelectData aMenu = Menu<Menu_SelectData>(iRoot, "SelectData", true, false);
		GameObject aWindow = aMenu.gameObject;
		// The slots step 150 units down from y 270: slot 0 is at 270, slot 1 at 120, slot 2 at
		// -30.
		aMenu.SaveData = Array(GameData.SLOT_MAX, i =>
		{
			GameObject aSlot = Obj("Data_" + i, aWindow, 0.0f, 270.0f - 150.0f * i);
			// SaveDataUI covers the whole slot at z 1. NewGame and Delete sit nearer over it and
			// so take the finger where they overlap.
			Button(aSlot, "SaveDataUI", 0.0f, 0.0f, 300.0f, 120.0f).transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);
			Button(aSlot, "NewGame", 0.0f, 0.0f, 200.0f, 60.0f);
			Button(aSlot, "Delete", 180.0f, 40.0f, 60.0f, 30.0f);
			foreach (string aValue in new[] { "Stage", "Point", "Retry" })
			{
				// The rows sit at y 30 for Stage, 0 for Point and -30 for Retry. Only Stage has no
				// Multiply text.
				GameObject aGroup = Obj(aValue, aSlot, -60.0f, aValue == "Stage" ? 30.0f : aValue == "Point" ? 0.0f : -30.0f);
				Text(aGroup, "Label", -40.0f);
				if (aValue != "Stage") Text(aGroup, "Multiply", 20.0f);
				Text(aGroup, "Value", 60.0f);
			}
			Obj("Weapon", aSlot, 100.0f, -20.0f);
			return aSlot;
		});
		Button(aWindow, "Back", -180.0f, -350.0f);
	}

	static void DeleteSaveData(GameObject iLayer)
	{
		// This dialog lives in FrontLayer and closes on the back key.
		Menu_DeleteDataDialog aMenu = Menu<Menu_DeleteDataDialog>(iLayer, "DeleteSaveData", true, true);
		GameObject aWindow = aMenu.gameObject;
		aMenu.Title = Text(aWindow, "Title", 0.0f, 100.0f);
		aMenu.ConfirmText = Text(aWindow, "ConfirmText", 0.0f, 30.0f);
		Button(aWindow, "DEL_Yes", -80.0f, -60.0f);
		Button(aWindow, "DEL_No", 80.0f, -60.0f);
	}
}
