/*
 * Plays the scripted parts of the game: the opening and ending events, the tutorial stage 0 with
 * its eight dialogs, the debug menu behind the back key, auto play with its log file, the viewer
 * camera, and suspend and resume. Events are watched by waiting out each picture and tapping an
 * empty corner. The tutorial runs frame by frame, so each dialog's conditions are checked in the
 * frame it first appears. Tests that change shared static values, such as the log file or the
 * audio settings, put them back at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The tutorial stage, the opening and ending events, the debug tools, auto play, the viewer camera and app suspend.</summary>
public class EventTests
{
	static GameObject[] Dialogs()
	{
		// SceneObjects skips destroyed objects and prefabs, so only live dialogs count.
		return PlayerLoop.SceneObjects.Where(o => o.GetComponent<TutorialDialog>() != null).ToArray();
	}

	/// <summary>Taps the empty screen after each picture's clip until the event is over.</summary>
	static void WatchEvent(string iName)
	{
		// Runs at most 10 rounds of a 2.5 s wait and a tap at (10, 790), the top-left corner of
		// the 480 by 800 screen. An event therefore gets up to 25 s before the assert below fails
		// it.
		for (int i = 0; i < 10 && GameObject.Find(iName) != null; i++)
		{
			Host.Wait(2.5f);
			Host.TapAt(10.0f, 790.0f);
		}
		Assert.Null(GameObject.Find(iName));
	}

	[Fact]
	public void NewGameShowsTheOpeningThenTheTutorialTeachesInOrderUntilItIsWon()
	{
		Play.Fresh();
		Play.Tap("GameStart");
		Play.Tap("Data_0/NewGame");
		Assert.Equal("Opening picture 1", Play.Text("Caption"));
		Host.Wait(1.0f);
		Assert.Equal("Stage", SoundPool.GetCurrentBGMID());
		WatchEvent("Opening(Clone)");
		Assert.True(GameManager.IsStage());
		Assert.Equal(0, GameData.GetStage());

		SubWeaponController aSubWeapon = EL_Singleton<GUIManager>.GetInstance().SubWeaponController_000.GetComponent<SubWeaponController>();
		Stage aStage = EL_Singleton<GameManager>.GetInstance().GetComponentInChildren<Stage>();
		var aShown = new List<string>();
		// 60 * 240 frames is 240 s of game time at 1/60 s a frame.
		for (int i = 0; i < 60 * 240 && !Play.IsOpen("Win"); i++)
		{
			PlayerLoop.Frame();
			// Each dialog is recorded by name when first seen, and aNumber is its 1-based order.
			// The checks below therefore run in the frame that dialog opens.
			foreach (GameObject aDialog in Dialogs().Where(d => !aShown.Contains(d.name)))
			{
				aShown.Add(aDialog.name);
				int aNumber = aShown.Count;
				// The sub weapon stays locked through dialog 5 and is free from dialog 6 on.
				// Dialogs 4 and 5 need at least waves 2 and 3, dialog 7 more than three enemies
				// and dialog 8 three or fewer. Dialog 1 dims the screen to black at alpha 0.3.
				Assert.Equal(aNumber < 6, aSubWeapon.isLocked);
				if (aNumber == 4 || aNumber == 5) Assert.True(aStage.GetWaveIndex() >= aNumber - 2);
				if (aNumber == 7) Assert.True(EnemyPool.GetCount() > 3);
				if (aNumber == 8) Assert.True(EnemyPool.GetCount() <= 3);
				if (aNumber == 1) Assert.Equal(new Color(0.0f, 0.0f, 0.0f, 0.3f), EL_Singleton<ScreenFilter>.GetInstance().guiTexture.color);
				// Every dialog pauses the game except 3, which lets play go on; dialog 7 is not
				// checked.
				if (aNumber != 7) Assert.Equal(aNumber != 3, GameManager.IsPause());
			}
			// Every 90 frames (1.5 s), the newest dialog's OK is tapped, and null is expected.
			if (Dialogs().Length > 0 && i % 90 == 0) Assert.Null(Host.Tap(Dialogs().Last().name + "/OK"));
		}
		Assert.Equal(Enumerable.Range(1, 8).Select(n => "TutorialDialog_" + n + "(Clone)"), aShown);
		Assert.True(Play.Opened("Win", 2.0f));
		Assert.True(Host.IsShown(GUIManager.GetMenu("Win").GetComponent<Menu_Result>().StageClearForTutorial));
		Host.Wait(4.0f);
		Assert.Equal("1300", Play.Text("StageBonusValue"));
		Play.Tap("Next");
		Assert.Equal(1, GameData.GetStage());
		Assert.True(Play.IsOpen("MainMenu"));
	}

	[Fact]
	public void LosingTheTutorialMovesTheNewPlayerOnToStageOne()
	{
		Play.Fresh();
		// Creates and loads slot 0, then begins the stage without going through the menus, so the
		// stage is 0.
		GameData.New(0);
		GameData.Load(0);
		GameManager.BeginStage();
		Assert.Equal(0, GameData.GetStage());
		Assert.True(Play.Until(() => EnemyPool.GetCount() > 0, 10.0f));
		Player.SetHP(0);
		Assert.True(Play.Until(() => Play.IsOpen("Lose"), 10.0f));
		// Even a loss moves the new player on to stage 1.
		Assert.Equal(1, GameData.GetStage());
	}

	[Fact]
	public void TheEndingPlaysAfterStage300AndBothEventsReplayFromTheOptions()
	{
		Play.Fresh();
		Play.StatusScreen(300, 0);
		Play.Tap("MainMenu/Start");
		GameManager.ToWin();
		Host.Wait(3.0f);
		Play.Tap("Next");
		Assert.True(GameData.GetEndingAchieved());
		// The ending has three captioned pictures. "Congratulations!" appears only after the third
		// has played for 2.5 s.
		for (int i = 1; i <= 3; i++)
		{
			Assert.Equal("Ending picture " + i, Play.Text("Caption"));
			Host.Wait(2.5f);
			Assert.Equal(i == 3, Host.Texts().Any(t => t.text == "Congratulations!"));
			Host.TapAt(10.0f, 790.0f);
		}
		Assert.Null(GameObject.Find("Ending(Clone)"));
		Assert.True(Play.Opened("MainMenu", 2.0f));

		Play.Tap("MainMenu/Back");
		Play.Tap("Option");
		Play.Tap("ShowOpening");
		Assert.NotNull(GameObject.Find("Opening(Clone)"));
		WatchEvent("Opening(Clone)");
		Assert.False(GameManager.IsStage());
		Play.Tap("ShowEnding");
		WatchEvent("Ending(Clone)");
		// Replays from the options stay in the option window, not in a stage or the main menu,
		// with the status music playing.
		Assert.True(Play.IsOpen("OptionWindow"));
		Assert.False(Play.IsOpen("MainMenu"));
		Assert.Equal("Status", SoundPool.GetCurrentBGMID());
	}

	[Fact]
	public void TheBackKeyTurnsDebugModeOffAndOnAndOpensTheDebugMenuOnTheStatusScreen()
	{
		Play.Fresh();
		GameObject aDebug = EL_Singleton<GameDebug>.GetInstance().gameObject;
		Assert.True(aDebug.active);
		Assert.Equal("59", Play.Text("CurrentFPS"));
		// Each back key press toggles debug mode, and turning it off also deactivates the
		// GameDebug object. On the status screen the back key opens the debug menu over the main
		// menu.
		Host.Back();
		Assert.False(GameDebug.IsDebugMode());
		Assert.False(aDebug.active);
		Host.Back();
		Assert.True(aDebug.active);

		Play.StatusScreen(3, 0);
		Host.Back();
		Menu aDebugMenu = EL_Singleton<GameDebug>.GetInstance().DebugMenu;
		Assert.True(aDebugMenu.IsOpen());
		Assert.True(Play.IsOpen("MainMenu"));
		// StrengthUp twice raises skill 1 to 3 and MoveSpeedUp raises skill 4 to 2. StageUp moves
		// stage 3 to 4, PointUp gives 1000 stones, and WeaponIDUp selects weapon 2 without
		// unlocking it.
		foreach (string aButton in new[] { "StrengthUp", "StrengthUp", "MoveSpeedUp", "StageUp", "PointUp", "WeaponIDUp" }) Play.Tap(aButton);
		Assert.Equal(3, Player.GetSkillLevel(1));
		Assert.Equal(2, Player.GetSkillLevel(4));
		Assert.Equal(4, GameData.GetStage());
		Assert.Equal(1000, GameData.GetPoint());
		Assert.Equal(2, Player.GetWeaponID());
		Assert.False(Weapons.GetWeapon(2).IsUnlocked);
		Assert.Equal("1000", Play.Text("DebugMenu/Point"));
		Play.Tap("StrengthDown");
		Assert.Equal(2, Player.GetSkillLevel(1));
		Play.Tap("DebugMenu/Close");
		// After closing, the status screen shows the lowered skill 1 level as "+ 2" and the new
		// stage.
		Assert.Equal("+ 2", Play.Text("Skill_1/Value"));
		Assert.Equal("4", Play.Text("MainMenu/Stage"));
	}

	[Fact]
	public void AutoPlayPlaysAloneWithItsStrongestWeaponAndLogsEveryThreeSeconds()
	{
		// The log is deleted first so every line read comes from this run, and deleted again at
		// the end.
		File.Delete(Property.logfile);
		Play.Fresh();
		Host.Boot(true);
		Play.LoadSlot(1, 0, () => Weapons.GetWeapon(2).IsUnlocked = Weapons.GetWeapon(3).IsUnlocked = true);
		Assert.True(Play.Until(() => GameManager.IsStage(), 10.0f));
		// With weapons 2 and 3 unlocked, auto play takes 3.
		Assert.Equal(3, Player.GetWeaponID());
		Assert.True(Play.Until(() => GameData.GetStage() == 3, 180.0f));
		string[] aLines = File.ReadAllLines(Property.logfile, System.Text.Encoding.Unicode);
		// One line is written per 3 s of game time, allowing one either way: at Time.time 120 the
		// count must be 39 to 41. Each line holds 12 comma-separated fields.
		Assert.InRange(aLines.Length, (int)(Time.time / 3) - 1, (int)(Time.time / 3) + 1);
		Assert.Equal(11, aLines[0].Split(',').Length - 1);
		File.Delete(Property.logfile);
	}

	[Fact]
	public void TheViewerCameraMovesWithDragsInTheChosenModeAndInitializeResetsIt()
	{
		Play.Fresh();
		Host.Boot(false, true);
		Transform aCamera = Camera.main.transform;
		Vector3 aStart = aCamera.position;
		// GUI.Labels is cleared before every OnGUI pass, so it lists only the last frame's labels.
		Assert.Contains("ROTATION", GUI.Labels);
		Host.Press(100.0f, 100.0f);
		Host.Move(140.0f, 100.0f);
		Host.Release();
		// A 40 px drag to the right moves the camera 20 along x, checked to 3 decimals.
		Assert.Equal(aStart.x + 20.0f, aCamera.position.x, 3);

		// Tapping "ROTATION" switches the drag mode, after which a 30 px vertical drag turns the
		// camera.
		Host.TapLabel("ROTATION");
		Quaternion aRotation = aCamera.rotation;
		Host.Press(100.0f, 100.0f);
		Host.Move(100.0f, 130.0f);
		Host.Release();
		Assert.NotEqual(aRotation, aCamera.rotation);

		Assert.NotNull(Host.TapLabel("Rotation"));
		Host.TapLabel("Initialize");
		// Initialize returns the camera to its start distance, with x at 0.
		Assert.Equal(aStart.magnitude, aCamera.position.magnitude, 3);
		Assert.Equal(0.0f, aCamera.position.x, 3);
	}

	[Fact]
	public void SuspendSendsThePageViewAndTheHelperMutesAndUnmutesTheSound()
	{
		Play.Fresh();
		AndroidJavaClass.Calls.Clear();
		Host.Suspend();
		Assert.Contains("AnalyticsHelper.trackPageView", AndroidJavaClass.Calls);
		// With SoundResume at 1, Resume is expected to come back paused and at volume 0. The
		// SoundPause message then unpauses for "false" and pauses for "true".
		AndroidJavaClass.SoundResume = 1;
		try
		{
			Host.Resume();
			Assert.True(AudioListener.pause);
			Assert.Equal(0.0f, AudioListener.volume);
			GameObject.Find("GameManager").SendMessage("SoundPause", "false");
			Assert.False(AudioListener.pause);
			GameObject.Find("GameManager").SendMessage("SoundPause", "true");
			Assert.True(AudioListener.pause);
		}
		finally
		{
			// These values are static, so they are restored for later tests, which should start
			// unmuted and with the flag at 0.
			AndroidJavaClass.SoundResume = 0;
			AudioListener.pause = false;
			AudioListener.volume = 1.0f;
		}
	}
}
