/*
 * Builds the status screen and its sub windows, the shop, the option, help and pause dialogs, the
 * result windows, the debug menu and the auto-play driver. Each builder makes a window through
 * Menu<T>, fills the fields that the menu component reads with placeholder objects, texts and
 * buttons, and gives the buttons names that Host looks up. MainMenu stores the Buy and Start
 * buttons and the two selection objects in statics, which SelectWeapon, SelectSubWeapon and the
 * upgrade windows read. Win and Lose store the Next and Retry buttons for BuildAutoPlay. Because
 * of this, MainMenu has to run before the sub windows, and Win and Lose before auto play.
 */
using UnityEngine;

/// <summary>The status screen, its sub windows, the shop, the title windows, the battle result windows and the debug menu.</summary>
public static partial class SceneBuilder
{
	/// <summary>
	/// BuildGUI reads this to hand the status screen its MenuLayer300.
	/// </summary>
	static Menu sMainMenu;

	static void MainMenu(GameObject iRoot)
	{
		Menu_MainMenu aMenu = Menu<Menu_MainMenu>(iRoot, "MainMenu", true, false);
		sMainMenu = aMenu;
		GameObject aWindow = aMenu.gameObject;
		aMenu.Stage = Text(aWindow, "Stage", -150.0f, 370.0f);
		aMenu.Point = Text(aWindow, "Point", 100.0f, 370.0f);
		aMenu.Stone = Obj("Stone", aWindow, 60.0f, 370.0f);
		Clips(aMenu.Stone, "MainMemu_Stone_Blink", 0.5f);
		aMenu.Equip = Text(aWindow, "Equip", -150.0f, 300.0f);
		aMenu.WeaponIcon = Obj("WeaponIcon", aWindow, -150.0f, 240.0f).transform;
		aMenu.SubWeaponIcons = Array(3, i => Obj("SubWeaponIcon_" + i, aWindow, -60.0f + 70.0f * i, 240.0f).transform);
		// The GetNewWeapon frame covers the weapon icon's spot, 70 by 70. It is then pushed back
		// to z 1, behind controls at depth 0.
		aMenu.NewWeaponFrame = Button(aWindow, "GetNewWeapon", -150.0f, 240.0f, 70.0f, 70.0f);
		aMenu.NewWeaponFrame.transform.localPosition = new Vector3(-150.0f, 240.0f, 1.0f);
		Clips(aMenu.NewWeaponFrame, "NewWeaponFrame_Blink", 1.0f);
		aMenu.NewWeaponFrame.AddComponent<MeshRenderer>();

		aMenu.ParameterLabel = Text(aWindow, "ParameterLabel", -150.0f, 170.0f);
		aMenu.ParamAttack = Text(aWindow, "ParamAttack", -150.0f, 130.0f);
		aMenu.ParamBullet = Text(aWindow, "ParamBullet", -150.0f, 90.0f);
		aMenu.ParamKnockBack = Text(aWindow, "ParamKnockBack", -150.0f, 50.0f);
		aMenu.ParamMove = Text(aWindow, "ParamMove", -150.0f, 10.0f);
		// Skill_1 to Skill_4 sit at y 130, 90, 50 and 10, each 160 by 36, with a Value text 60
		// units to the right.
		aMenu.Skills = Array(4, i =>
		{
			GameObject aSkill = Button(aWindow, "Skill_" + (i + 1), 50.0f, 130.0f - 40.0f * i, 160.0f, 36.0f);
			Text(aSkill, "Value", 60.0f);
			return aSkill;
		});
		// This empty object is shared with UpgradeSkill.
		sSkillSelection = Obj("SkillSelection", aWindow);
		aMenu.SkillSelection = sSkillSelection;

		aMenu.SubWeaponLabel = Text(aWindow, "SubWeaponLabel", -150.0f, -40.0f);
		aMenu.SubWeaponBomb = Text(aWindow, "SubWeaponBomb", -200.0f, -80.0f);
		aMenu.SubWeaponNet = Text(aWindow, "SubWeaponNet", -100.0f, -80.0f);
		aMenu.SubWeaponFire = Text(aWindow, "SubWeaponFire", 0.0f, -80.0f);
		aMenu.SubWeaponMissile = Text(aWindow, "SubWeaponMissile", 100.0f, -80.0f);
		aMenu.SubWeaponHeli = Text(aWindow, "SubWeaponHeli", 200.0f, -80.0f);
		GameObject aTypes = Obj("SubWeaponTypes", aWindow, 0.0f, -150.0f);
		// Five type columns sit at x -200 to 200, 100 apart. Each Lock button is moved to z -1, in
		// front of the Icon at the same spot.
		aMenu.SubWeaponTypes = Array(5, i =>
		{
			GameObject aType = Obj("SubWeaponType_" + (i + 1), aTypes, -200.0f + 100.0f * i, 0.0f);
			Text(aType, "Name", 0.0f, 50.0f);
			Text(aType, "Value", 0.0f, -50.0f);
			GameObject aUI = Obj("UI", aType);
			Obj("Icon", aUI);
			Button(aUI, "Lock", 0.0f, 0.0f, 70.0f, 70.0f).transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
			return aType;
		});
		// This empty object is shared with SelectSubWeapon and UpgradeSubWeapon.
		sSubweaponSelection = Obj("SubweaponSelection", aWindow);
		aMenu.SubweaponSelection = sSubweaponSelection;

		aMenu.DailyPresentLocator = Obj("DailyPresentLocator", aWindow).transform;
		// The popup sits at z -20, in front of the window's other controls, so its button can be
		// reached over them.
		aMenu.DailyPresentPopup = Obj("DailyPresentPopup", aWindow, 0.0f, 0.0f, -20.0f);
		Text(aMenu.DailyPresentPopup, "Message", 0.0f, 40.0f, "Today's present is waiting in the shop!");
		Button(aMenu.DailyPresentPopup, "DailyPresentPopupButton", 0.0f, -20.0f, 160.0f, 50.0f);
		// The Buy button is stored as sShop; the upgrade windows take it as their ShopButton.
		sShop = Button(aWindow, "Buy", 180.0f, 300.0f);
		aMenu.Shop = sShop;
		Clips(sShop, "ShopButton_Blink", 1.0f);
		sShop.AddComponent<MeshRenderer>();
		// The Start button is stored for SelectWeapon, the upgrade windows and the auto play.
		sStartButton = Button(aWindow, "Start", 120.0f, -320.0f, 160.0f, 60.0f);
		Button(aWindow, "Back", -160.0f, -320.0f);
	}

	static void SelectWeapon(GameObject iLayer)
	{
		Menu_SelectWeapon aMenu = Menu<Menu_SelectWeapon>(iLayer, "SelectWeapon", true, true);
		GameObject aWindow = aMenu.gameObject;
		aMenu.Title = Text(aWindow, "Title", 0.0f, 300.0f);
		aMenu.Description = Text(aWindow, "Description", 0.0f, -150.0f);
		aMenu.Weapons = Array(6, i =>
		{
			// Six weapons form a 3 by 2 grid. i % 3 picks x -150, 0 or 150, and i / 3 picks y 180
			// or 30, so weapon 5 (i = 4) sits at x 0, y 30.
			GameObject aWeapon = Obj("Weapon_" + (i + 1), aWindow, -150.0f + 150.0f * (i % 3), 180.0f - 150.0f * (i / 3));
			Obj("Icon", aWeapon);
			Button(aWeapon, "Lock", 0.0f, 0.0f, 70.0f, 70.0f).transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
			return aWeapon;
		});
		aMenu.Equiping = Obj("Equiping", aWindow).transform;
		// This reads the status screen's Start button, so MainMenu must already have run.
		aMenu.StartButton = sStartButton.GetComponent<EZGUI_Button>();
		Button(aWindow, "Close", 180.0f, -300.0f);
	}

	static void SelectSubWeapon(GameObject iLayer)
	{
		Menu_SelectSubWeapon aMenu = Menu<Menu_SelectSubWeapon>(iLayer, "SelectSubWeapon", true, true);
		GameObject aWindow = aMenu.gameObject;
		aMenu.IconLocator = Obj("IconLocator", aWindow, 0.0f, 0.0f, -5.0f).transform;
		aMenu.Title = Text(aWindow, "Title", 0.0f, 320.0f);
		aMenu.Comment = Text(aWindow, "Comment", 0.0f, 280.0f);
		aMenu.Description = Text(aWindow, "Description", 0.0f, -200.0f);
		aMenu.Slots = Array(3, i =>
		{
			// Slot_0 to Slot_2 sit at x -120, 0 and 120, with y 150.
			GameObject aSlot = Button(aWindow, "Slot_" + i, -120.0f + 120.0f * i, 150.0f, 100.0f, 100.0f);
			Obj("Icon", Obj("SlotUI", aSlot));
			return aSlot;
		});
		aMenu.SubWeapons = Array(5, i =>
		{
			GameObject aType = Button(aWindow, "SubWeapon_" + (i + 1), -180.0f + 90.0f * i, -50.0f, 80.0f, 80.0f);
			// The sub weapon buttons sit at x -180 to 180, 90 apart, at z 1 behind controls at
			// depth 0.
			aType.transform.localPosition = new Vector3(-180.0f + 90.0f * i, -50.0f, 1.0f);
			GameObject aUI = Obj("SubWeaponUI", aType);
			Obj("Icon", aUI);
			Obj("Lock", aUI);
			return aType;
		});
		aMenu.SubweaponSelection = sSubweaponSelection;
		Button(aWindow, "Close", 180.0f, -300.0f);
	}

	/// <summary>The parts the two upgrade windows share: the cost, the message, the upgrade buttons and the arrow.</summary>
	static GameObject UpgradeWindow<T>(GameObject iLayer, string iName, out T oMenu) where T : Menu
	{
		oMenu = Menu<T>(iLayer, iName, true, true, "SubMenu_Highlight", 0.5f);
		GameObject aWindow = oMenu.gameObject;
		// The window is lowered by 100 and moved to z -1, in front of a select window at z 0 in
		// the same layer.
		aWindow.transform.localPosition = new Vector3(0.0f, -100.0f, -1.0f);	// over a select window that is open beside it
		Button(aWindow, "Close", 180.0f, 120.0f);
		GameObject aPoint = Obj("Point", aWindow, 0.0f, 0.0f);
		GameObject aUpgrade = Button(aWindow, "Upgrade", 0.0f, -80.0f, 160.0f, 50.0f);
		GameObject aDisable = Obj("UpgradeDisable", aWindow, 0.0f, -80.0f);
		GameObject aMax = Obj("UpgradeMax", aWindow, 0.0f, -80.0f);
		Text(aMax, "MaxText", 0.0f, 0.0f, "MAX");
		GameObject aArrow = Obj("UpgradeArrow", aWindow, 0.0f, 40.0f);
		Clips(aArrow, "UpgradeArrow", 0.5f);
		// Fields are set by name through reflection, so both upgrade menu types need public fields
		// with these names. GetField returns null for a missing name, and SetValue then throws. A
		// value of the wrong type makes SetValue throw an ArgumentException. The Text calls run in
		// order as the array is built.
		foreach (var (aField, aValue) in new (string, object)[] {
			("CurrentStatus", Text(aWindow, "CurrentStatus", -60.0f, 40.0f)), ("NextStatus", Text(aWindow, "NextStatus", 60.0f, 40.0f)),
			("Point", aPoint), ("Cost", Text(aPoint, "Cost")), ("Message", Text(aWindow, "Message", 0.0f, -30.0f)),
			("Upgrade", aUpgrade), ("UpgradeText", Text(aUpgrade, "UpgradeText")),
			("UpgradeDisable", aDisable), ("UpgradeDisableText", Text(aDisable, "UpgradeDisableText")),
			("UpgradeMax", aMax), ("UpgradeArrow", aArrow), ("ShopButton", sShop), ("StartButton", sStartButton.GetComponent<EZGUI_Button>()) })
		{
			typeof(T).GetField(aField).SetValue(oMenu, aValue);
		}
		return aWindow;
	}

	static void UpgradeSkill(GameObject iLayer)
	{
		Menu_UpgradeSkill aMenu;
		GameObject aWindow = UpgradeWindow(iLayer, "UpgradeSkill", out aMenu);
		// All four images sit at the same spot, (-150, 60).
		aMenu.Images = Array(4, i => Obj("Image_" + (i + 1), aWindow, -150.0f, 60.0f));
		aMenu.Description = Text(aWindow, "Description", 0.0f, 100.0f);
		aMenu.SkillSelection = sSkillSelection;
	}

	static void UpgradeSubWeapon(GameObject iLayer)
	{
		Menu_UpgradeSubWeapon aMenu;
		GameObject aWindow = UpgradeWindow(iLayer, "UpgradeSubWeapon", out aMenu);
		aMenu.LockIcon = Obj("LockIcon", aWindow, -150.0f, 60.0f);
		aMenu.Icon = Obj("Icon", aWindow, -150.0f, 60.0f).transform;
		aMenu.ArrowIcon = Obj("ArrowIcon", aWindow, 0.0f, 40.0f);
		aMenu.SubweaponSelection = sSubweaponSelection;
	}

	static void Shop(GameObject iRoot)
	{
		Menu_Shop aMenu = Menu<Menu_Shop>(iRoot, "ShopWindow", true, false);
		GameObject aWindow = aMenu.gameObject;
		aMenu.DailyPresentButton = Button(aWindow, "DailyGetButton", 0.0f, 250.0f, 200.0f, 60.0f).GetComponent<UIButton>();
		// The enabled and disabled daily buttons share the same spot, size and depth.
		aMenu.DailyPresentButtonDisable = Button(aWindow, "DailyGetButtonDisable", 0.0f, 250.0f, 200.0f, 60.0f).GetComponent<UIButton>();
		aMenu.DailyPresentText = Text(aWindow, "DailyPresentText", 0.0f, 300.0f);
		aMenu.CautionText = Text(aWindow, "CautionText", 0.0f, -280.0f);
		aMenu.AdsRemoverHeader = Text(aWindow, "AdsRemoverHeader", 0.0f, 190.0f, "Remove ads").gameObject;
		aMenu.AdsRemoverObject = Button(aWindow, "AdsRemover", 0.0f, 150.0f, 200.0f, 50.0f);
		// Odd items go left (x -100) and even items right (x 100), in rows at y 80, 0 and -80.
		// Item5 gives x -100, y 80 - 80 * 2 = -80.
		for (int i = 1; i <= 6; i++) Button(aWindow, "Item" + i, i % 2 == 1 ? -100.0f : 100.0f, 80.0f - 80.0f * ((i - 1) / 2), 160.0f, 60.0f);
		Button(aWindow, "Back", -180.0f, -340.0f);
	}

	static void Option(GameObject iLayer)
	{
		Menu_Option aMenu = Menu<Menu_Option>(iLayer, "OptionWindow", true, true);
		GameObject aWindow = aMenu.gameObject;
		aMenu.ButtonBGM = Button(aWindow, "BGM", 60.0f, 150.0f);
		aMenu.BGMText = Text(aWindow, "BGMText", -60.0f, 150.0f);
		aMenu.ButtonSE = Button(aWindow, "SE", 60.0f, 90.0f);
		aMenu.SEText = Text(aWindow, "SEText", -60.0f, 90.0f);
		aMenu.ButtonVIBE = Button(aWindow, "VIBE", 60.0f, 30.0f);
		aMenu.VIBEText = Text(aWindow, "VIBEText", -60.0f, 30.0f);
		aMenu.AfterEndingObject = Obj("AfterEnding", aWindow, 0.0f, -60.0f);
		// Each text is a child of its button inside AfterEnding; the menu receives the texts.
		aMenu.OpeningText = Text(Button(aMenu.AfterEndingObject, "ShowOpening", 0.0f, 0.0f, 200.0f, 50.0f), "OpeningText");
		aMenu.EndingText = Text(Button(aMenu.AfterEndingObject, "ShowEnding", 0.0f, -60.0f, 200.0f, 50.0f), "EndingText");
		Button(aWindow, "Close", 160.0f, -250.0f);
	}

	static void Help(GameObject iLayer)
	{
		Menu_Help aMenu = Menu<Menu_Help>(iLayer, "HelpWindow", true, true);
		GameObject aWindow = aMenu.gameObject;
		aMenu.HelpScrollList = Obj("HelpList", aWindow).AddComponent<UIScrollList>();
		aMenu.HelpMaterial = new Material(Shader.Find("Transparent/Diffuse"));
		aMenu.HelpMaterial2 = new Material(Shader.Find("Transparent/Diffuse"));
		Button(aWindow, "Close", 160.0f, -300.0f);
	}

	/// <summary>Returns the Resume button (GUIManager presses it to take the pause window away).</summary>
	static GameObject Pause(GameObject iLayer)
	{
		Menu_Pause aMenu = Menu<Menu_Pause>(iLayer, "Pause", true, false);
		GameObject aWindow = aMenu.gameObject;
		// Pause returns this Resume button to BuildGUI.
		GameObject aResume = Button(aWindow, "Resume", 0.0f, 100.0f, 200.0f, 60.0f);
		aMenu.Resume = Text(aResume, "Text");
		aMenu.Retry = Text(Button(aWindow, "Retry", 0.0f, 0.0f, 200.0f, 60.0f), "Text");
		aMenu.Back = Text(Button(aWindow, "Back", 0.0f, -100.0f, 200.0f, 60.0f), "Text");
		return aResume;
	}

	static void Win(GameObject iLayer)
	{
		Menu_Result aMenu = Menu<Menu_Result>(iLayer, "Win", true, false);
		GameObject aWindow = aMenu.gameObject;
		// The stage number reuses the banner's digit setup, with animation off.
		aMenu.StageNumber = Obj("StageNumber", aWindow, 0.0f, 300.0f).AddComponent<StartStageUI>();
		Numbers(aMenu.StageNumber, false);
		aMenu.StageClear = Obj("StageClear", aWindow, 0.0f, 220.0f);
		Clips(aMenu.StageClear, "StageClearUIBlink", 1.0f);
		aMenu.StageClearChars = Array(5, i =>
		{
			// One letter of "CLEAR" per child, 40 apart from x -80 to 80, each with its own clip.
			GameObject aChar = Text(aMenu.StageClear, "Char_" + i, -80.0f + 40.0f * i, 0.0f, "CLEAR".Substring(i, 1)).gameObject;
			Clips(aChar, "StageClearChar", 0.3f);
			return aChar;
		});
		aMenu.StageClearForTutorial = Text(aWindow, "StageClearForTutorial", 0.0f, 180.0f, "TUTORIAL COMPLETE").gameObject;
		aMenu.StageBonusLabel = Text(aWindow, "StageBonusLabel", -80.0f, 100.0f);
		aMenu.StageBonusValue = Text(aWindow, "StageBonusValue", 80.0f, 100.0f);
		aMenu.LifeBonusLabel = Text(aWindow, "LifeBonusLabel", -80.0f, 50.0f);
		aMenu.LifeBonusValue = Text(aWindow, "LifeBonusValue", 80.0f, 50.0f);
		aMenu.TotalLabel = Text(aWindow, "TotalLabel", -80.0f, 0.0f);
		aMenu.TotalValue = Text(aWindow, "TotalValue", 80.0f, 0.0f);
		aMenu.NewWeapon = Obj("NewWeapon", aWindow, 0.0f, -100.0f);
		// Kept for the auto play, as is the Lose window's Retry below.
		sNextButton = Button(aWindow, "Next", 0.0f, -300.0f, 200.0f, 60.0f);
	}

	static void Lose(GameObject iLayer)
	{
		Menu_Lose aMenu = Menu<Menu_Lose>(iLayer, "Lose", true, false);
		GameObject aWindow = aMenu.gameObject;
		aMenu.GameOverMessage = Obj("GameOverMessage", aWindow, 0.0f, 150.0f);
		aMenu.GameOverMessageText = Text(aMenu.GameOverMessage, "GameOverMessageText");
		aMenu.GetStone = Text(aWindow, "GetStone", -60.0f, 50.0f);
		aMenu.Point = Text(aWindow, "Point", 60.0f, 50.0f);
		sRetryButton = Button(aWindow, "Retry", 0.0f, -100.0f, 200.0f, 60.0f);
		aMenu.Retry = Text(sRetryButton, "Text");
		aMenu.GoToStatus = Text(Button(aWindow, "Back", 0.0f, -200.0f, 200.0f, 60.0f), "Text");
	}

	static Menu_Debug DebugMenu(GameObject iParent)
	{
		// The debug menu hangs under GameDebug, outside the GUI root, so it gets no backdrop.
		Menu_Debug aMenu = Menu<Menu_Debug>(iParent, "DebugMenu", true, false);
		GameObject aWindow = aMenu.gameObject;
		string[] aRows = { "Strength", "Agility", "PowerShot", "MoveSpeed", "WeaponID", "Stage", "Point" };
		SpriteText[] aTexts = Array(aRows.Length, i =>
		{
			// The rows step 60 down from y 250, so the last row, Point (i = 6), sits at y -110.
			// Each row has a Down button on the left and an Up button on the right.
			float aY = 250.0f - 60.0f * i;
			Button(aWindow, aRows[i] + "Down", -150.0f, aY, 50.0f, 40.0f);
			Button(aWindow, aRows[i] + "Up", 150.0f, aY, 50.0f, 40.0f);
			return Text(aWindow, aRows[i], 0.0f, aY);
		});
		// aTexts follows the order of aRows.
		aMenu.Strength = aTexts[0];
		aMenu.Agility = aTexts[1];
		aMenu.PowerShot = aTexts[2];
		aMenu.MoveSpeed = aTexts[3];
		aMenu.WeaponID = aTexts[4];
		aMenu.Stage = aTexts[5];
		aMenu.Point = aTexts[6];
		aMenu.SubWeaponIDs = Array(3, i => Text(aWindow, "SubWeaponID_" + i, -100.0f + 100.0f * i, -200.0f));
		Button(aWindow, "Close", 180.0f, -300.0f);
		return aMenu;
	}

	static void BuildAutoPlay()
	{
		// Build calls this only for --auto, after BuildGUI, so the Start, Next and Retry statics
		// are already set.
		AutoPlay aAutoPlay = Obj("AutoPlay").AddComponent<AutoPlay>();
		aAutoPlay.enabled = true;
		aAutoPlay.timeScale = Property.autoTimeScale;
		aAutoPlay.useStrongestWeapon = true;
		aAutoPlay.startButton = sStartButton;
		aAutoPlay.next = sNextButton;
		aAutoPlay.retryButton = sRetryButton;
	}
}
