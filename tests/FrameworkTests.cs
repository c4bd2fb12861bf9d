/*
 * Checks save slots that refuse bad indexes and survive a restart, an enemy action that switches
 * again while being entered, and the messages a window sends to the object that opened it. Each
 * test begins with Play.Fresh, so no saved data carries over between tests.
 */
using UnityEngine;
using Xunit;

/// <summary>The save slots, the enemy state machines and the window messages that the game rests on.</summary>
public class FrameworkTests
{
	[Fact]
	public void SaveSlotsRefuseUsedOrOutOfRangeSlotsAndKeepWhatWasSaved()
	{
		Play.Fresh();
		Assert.False(GameData.New(-1));
		// Valid slots run from 0 to SLOT_MAX - 1, so both -1 and SLOT_MAX are refused.
		Assert.False(GameData.New(GameData.SLOT_MAX));
		Assert.True(GameData.New(2));
		// A slot already in use cannot be created a second time.
		Assert.False(GameData.New(2));

		GameData.Load(2);
		GameData.SetStage(12);
		GameData.SetPoint(3456);
		GameData.SetRetry(7);
		Weapons.GetWeapon(2).IsUnlocked = true;
		Player.SetWeaponID(2);
		SubWeapons.GetSubWeapon(101).IsPurchased = true;
		SubWeapons.GetSubWeapon(102).IsPurchased = true;
		Player.SetSubWeaponTypeID(1, 1);
		Player.SetSkillLevel(3, 4);
		GameData.Save(false);

		// Restart reloads everything from the saved preferences, so the checks below see only what
		// Save wrote.
		Host.Restart();
		Assert.True(GameData.Load(2));
		Assert.Equal(12, GameData.GetStage());
		Assert.Equal(3456, GameData.GetPoint());
		Assert.Equal(7, GameData.GetRetry());
		Assert.True(Weapons.GetWeapon(2).IsUnlocked);
		Assert.Equal(2, Player.GetWeaponID());
		// Slot 1 holds type 1, and with both 101 and 102 bought the slot resolves to sub weapon
		// 102.
		Assert.Equal(102, Player.GetSubWeaponID(1));
		Assert.Equal(0, Player.GetSubWeaponTypeID(0));
		Assert.Equal(4, Player.GetSkillLevel(3));
		GameData.Save(true);
		// A new slot starts empty and does not inherit the 3456 stones of slot 2.
		Assert.True(GameData.New(3));
		GameData.Load(3);
		Assert.Equal(0, GameData.GetPoint());

		GameData.Delete(2);
		Assert.False(GameData.IsEnabled(2));
		Assert.False(GameData.Load(2));
	}

	[Fact]
	public void EnemyActionsRunThroughTheStateMachineIncludingAChangeMadeWhileEntering()
	{
		Play.Fresh();
		GameData.New(0);
		GameData.Load(0);
		GameData.SetStage(1);
		GameObject aObject = EnemyPool.Generate(Enemies.GetEnemy(1), EnemyPoints.GetPoint(2).position, EnemyPoints.GetPoint(2).rotation);
		EnemyController aEnemy = aObject.GetComponent<EnemyController>();
		PlayerLoop.Frame();
		Assert.Equal(EnemyAction.INVATION, aEnemy.GetAction());
		Assert.True(aEnemy.GetVelocity() > 0.0f);

		// Entering the jump switches straight on to IDLE, so the jump becomes the previous action
		// while the upward speed it set stays in place.
		aEnemy.ChangeAction(EnemyAction.INVATION_JUMP);
		Assert.Equal(EnemyAction.IDLE, aEnemy.GetAction());
		Assert.Equal(EnemyAction.INVATION_JUMP, aEnemy.GetPreviousAction());
		Assert.Equal(0.0f, aEnemy.GetVelocity());
		Assert.True(aEnemy.GetUpVelocity() > 0.0f);
	}

	class Recorder : MonoBehaviour
	{
		public System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();
		void OnOpen(Menu iMenu) { Messages.Add("OnOpen " + iMenu.name); }
		void OnOpened(Menu iMenu) { Messages.Add("OnOpened " + iMenu.name); }
		void OnClose(Menu iMenu) { Messages.Add("OnClose " + iMenu.name); }
		void OnClosed(Menu iMenu) { Messages.Add("OnClosed " + iMenu.name); }
	}

	[Fact]
	public void WindowsTellTheObjectThatOpenedThemAfterTheirClipsAndNothingToANullOne()
	{
		Play.Fresh();
		Recorder aRecorder = new GameObject("Recorder").AddComponent<Recorder>();
		Menu aDialog = GUIManager.GetMenu("OptionWindow");

		Assert.True(GUIManager.OpenMenu("OptionWindow", aRecorder.gameObject));
		Assert.Equal(new[] { "OnOpen OptionWindow" }, aRecorder.Messages);
		// OnOpen arrives at once, but the window takes no input until its clip ends, which must
		// happen within 60 frames.
		Assert.False(aDialog.IsControl());
		Assert.True(Play.Until(() => aDialog.IsControl(), 1.0f));
		Assert.Equal("OnOpened OptionWindow", aRecorder.Messages[1]);

		aDialog.Close(true);
		Assert.Equal("OnClose OptionWindow", aRecorder.Messages[2]);
		// OnClose arrives at once, yet the window counts as open until its closing clip ends.
		Assert.True(aDialog.IsOpen());
		Assert.True(Play.Until(() => !aDialog.IsOpen(), 1.0f));
		Assert.Equal("OnClosed OptionWindow", aRecorder.Messages[3]);

		// With a null receiver, opening and closing send nothing, so the count stays at 4 and no
		// error is raised.
		aDialog.Open(null, false);
		aDialog.Close(null, false);
		Assert.Equal(4, aRecorder.Messages.Count);
		Assert.Empty(PlayerLoop.Errors);
	}
}
