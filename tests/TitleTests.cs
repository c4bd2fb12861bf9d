/*
 * Checks the title flow from boot: the windows that open over the title, the save slot list with
 * its new game and delete paths, and which options and daily present state survive Host.Restart.
 * Each test starts from Play.Fresh, and the last one also drives a fake clock and the current
 * culture.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Boot, the title windows, the save slots and what survives a restart.</summary>
public class TitleTests
{
	[Fact]
	public void BootShowsTheTitleWithItsMusic()
	{
		Play.Fresh();
		Assert.Equal(new[] { "Opening" }, Host.OpenMenus().Select(m => m.name));
		Assert.Equal("ARMY DEFENCE", Play.Text("Title"));
		Assert.Equal("Status", SoundPool.GetCurrentBGMID());
		Assert.Contains(Host.Buttons(), b => b.name == "GameStart");

		// Feeds scripted console input to the command line entry point, which must exit with 0.
		Console.SetIn(new System.IO.StringReader("move 3\nquit\n"));
		Assert.Equal(0, Program.Main(new[] { "--prefs", PlayerPrefs.FilePath }));
	}

	[Fact]
	public void OptionsAreKeptAndTheMoviesShowOnlyAfterTheEnding()
	{
		Play.Fresh();
		Play.Tap("Option");
		Assert.True(Play.IsOpen("OptionWindow"));
		Assert.DoesNotContain(Host.Buttons(), b => b.name == "ShowOpening");
		// Turning BGM off stops the music, and toggling VIBE vibrates once.
		Play.Tap("BGM");
		Play.Tap("VIBE");
		Assert.Equal("", SoundPool.GetCurrentBGMID());
		Assert.Equal(1, iPhoneUtils.VibrateCount);
		Play.Tap("Close");
		Assert.False(Play.IsOpen("OptionWindow"));

		// After a restart the options keep their values, and with the ending achieved both movie
		// buttons appear.
		GameData.SetEndingAchieved(true);
		Host.Restart();
		Assert.False(GameData.GetUseBGM());
		Assert.True(GameData.GetUseSE());
		Assert.True(GameData.GetUseVIBE());
		Play.Tap("Option");
		Assert.Equal(3, GUIManager.GetMenu("OptionWindow").GetComponent<Menu_Option>().ButtonBGM.GetComponent<UIButton>().GetState());
		Assert.Contains(Host.Buttons(), b => b.name == "ShowOpening");
		Assert.Contains(Host.Buttons(), b => b.name == "ShowEnding");
		Host.Back();
		Assert.False(Play.IsOpen("OptionWindow"));
	}

	[Fact]
	public void AnOpenWindowTakesTheFingerFromTheTitleUnderIt()
	{
		Play.Fresh();
		Play.Tap("Help");
		// While Help is open, the title buttons are out of reach: a tap by name is refused, and a
		// tap at a screen point opens nothing.
		Assert.NotNull(Host.Tap("GameStart"));
		Host.TapAt(240.0f, 350.0f);
		Assert.False(Play.IsOpen("SelectData"));
		Assert.DoesNotContain(Host.Buttons(), b => b.name == "GameStart");
	}

	[Fact]
	public void HelpListsItsSixPages()
	{
		Play.Fresh();
		Play.Tap("Help");
		Assert.Equal(6, Host.Texts().Count(t => t.window == "HelpWindow"));
		Play.Tap("Close");
		Assert.False(Play.IsOpen("HelpWindow"));
		Assert.True(Play.IsOpen("Opening"));
	}

	[Fact]
	public void NewGameStartsTheOpeningAndAUsedSlotLoadsIntoTheStatusScreen()
	{
		Play.Fresh();
		Play.Tap("GameStart");
		Assert.True(Play.IsOpen("SelectData"));
		// Four slots are free at first, and using slot 1 leaves three.
		Assert.Equal(4, Host.Buttons().Count(b => b.name == "NewGame"));
		Play.Tap("Data_1/NewGame");
		Assert.False(Play.IsOpen("SelectData"));
		Assert.NotNull(GameObject.Find("Opening(Clone)"));
		Assert.True(GameData.IsEnabled(1));
		// A new game stores stage 0 and puts sub weapon type 1 in slot 0.
		Assert.Equal(0, GameData.GetStage(1));
		Assert.Equal(1, Player.GetSubWeaponTypeID(0));

		Host.Restart();
		Play.Tap("GameStart");
		Assert.Equal(3, Host.Buttons().Count(b => b.name == "NewGame"));
		Assert.Equal("0", Play.Text("Stage/Value"));
		Play.Tap("Data_1/SaveDataUI");
		Assert.True(Play.IsOpen("MainMenu"));
		Assert.Equal(1, GameData.GetCurrentSlot());
	}

	[Fact]
	public void DeletingAsksTwiceAndNoKeepsTheSlot()
	{
		Play.Fresh();
		GameData.New(2);
		Play.Tap("GameStart");
		Play.Tap("Data_2/Delete");
		// Slot index 2 is shown to the player as number 3.
		Assert.Equal("Delete save data 3?", Play.Text("ConfirmText"));
		Play.Tap("DEL_No");
		Assert.False(Play.IsOpen("DeleteSaveData"));
		Assert.True(GameData.IsEnabled(2));

		Play.Tap("Data_2/Delete");
		// The first yes only moves on to a second question, and the slot is deleted only on the
		// second yes.
		Play.Tap("DEL_Yes");
		Assert.True(GameData.IsEnabled(2));
		Assert.NotEqual("Delete save data 3?", Play.Text("ConfirmText"));
		Play.Tap("DEL_Yes");
		Assert.False(GameData.IsEnabled(2));
		Assert.Equal(4, Host.Buttons().Count(b => b.name == "NewGame"));
		Play.Tap("SelectData/Back");
		Assert.True(Play.IsOpen("Opening"));
	}

	[Fact]
	public void TheDailyPresentComesBackOnANewDayOnlyWhateverTheDeviceLanguage()
	{
		Play.Fresh();
		DateTime aDay = new DateTime(2099, 1, 13);
		CultureInfo aCulture = CultureInfo.CurrentCulture;
		// At hour 10 the slot is created with the present available, and the present is then
		// marked as taken.
		AndroidJavaClass.Clock = aDay.AddHours(10);
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Host.Restart();
			GameData.New(0);
			GameData.Load(0);
			Assert.True(GameData.GetDailyPresentEnable());
			GameData.SetDailyPresentEnable(false);

			// Hour 23 of the same day, under another culture, keeps the present taken, while hour
			// 25, which falls on the next day, brings it back.
			AndroidJavaClass.Clock = aDay.AddHours(23);
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Host.Restart();
			Assert.Empty(PlayerLoop.Errors);
			GameData.Load(0);
			Assert.False(GameData.GetDailyPresentEnable());

			AndroidJavaClass.Clock = aDay.AddHours(25);
			Host.Restart();
			GameData.Load(0);
			Assert.True(GameData.GetDailyPresentEnable());
		}
		finally
		{
			// Restores the culture and clears the fake clock even when an assertion fails.
			CultureInfo.CurrentCulture = aCulture;
			AndroidJavaClass.Clock = null;
		}
	}
}
