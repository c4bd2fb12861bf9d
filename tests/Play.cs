using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game as the start does and drives it as a person would.</summary>
static class Play
{
	/// <summary>
	/// All tests share this one prefs file and the static game state, which is why parallel test
	/// runs are turned off above.
	/// </summary>
	static readonly string sPrefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");

	/// <summary>A first start on a new device.</summary>
	public static void Fresh()
	{
		// Removes saves and options left by an earlier test. File.Delete does not throw when the
		// file is already gone.
		File.Delete(sPrefs);
		// A fixed seed makes random outcomes repeat from run to run.
		Random.seed = 1;
		// Set before Boot so that the boot reads the emptied file.
		PlayerPrefs.FilePath = sPrefs;
		Host.Boot();
		Assert.Empty(PlayerLoop.Errors);
	}

	public static void Tap(string iName)
	{
		// A non-null answer means the tap reached nothing, as when a window covers the button.
		Assert.Null(Host.Tap(iName));
	}

	public static bool IsOpen(string iMenu) { return GUIManager.GetMenu(iMenu).IsOpen(); }

	/// <summary>Waits until the menu is open and done with its clip (a person taps what is there).</summary>
	public static bool Opened(string iMenu, float iSeconds)
	{
		return Until(() => GUIManager.GetMenu(iMenu).IsControl(), iSeconds);
	}

	public static string Text(string iName)
	{
		// Matching on "/" plus the name means "Value" matches "Skill_1/Value" but not
		// "SkillValue". Single throws on no match or several, so callers qualify names until they
		// are unique.
		return Host.Texts().Where(t => ("/" + t.window + "/" + t.name).EndsWith("/" + iName)).Select(t => t.text).Single();
	}

	/// <summary>A used save slot 0 at that stage with those stones, loaded into the status screen.</summary>
	public static void StatusScreen(int iStage, int iStones)
	{
		LoadSlot(iStage, iStones);
		Assert.True(IsOpen("MainMenu"));
	}

	/// <summary>Makes save slot 0 at that stage with those stones (and what the setup adds) and loads it from the title.</summary>
	public static void LoadSlot(int iStage, int iStones, System.Action iSetup = null)
	{
		GameData.New(0);
		GameData.Load(0);
		GameData.SetStage(iStage);
		GameData.SetPoint(iStones);
		// Sets up the sub weapons the way a new game does: slot 0 holds type 1.
		EL_Singleton<SubWeapons>.GetInstance().SubWeaponList[0].IsPurchased = true;
		Player.SetSubWeaponTypeID(0, 1);
		// The setup runs before the save so that its changes are stored with the slot.
		iSetup?.Invoke();
		// Saving before the taps lets the title read the slot back from prefs.
		GameData.Save(false);
		Tap("GameStart");
		Tap("Data_0/SaveDataUI");
	}

	/// <summary>Runs frames until the condition holds (at most that many game seconds).</summary>
	public static bool Until(System.Func<bool> iCondition, float iSeconds)
	{
		// Sixty frames per game second, so 2.0 seconds is at most 120 frames. No frame runs when
		// the condition already holds.
		for (int i = 0; i < iSeconds * 60 && !iCondition(); i++) PlayerLoop.Frame();
		return iCondition();
	}
}
