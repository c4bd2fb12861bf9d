/*
 * Drives the status screen through taps by name and reads back the texts, buttons and saved values
 * it shows. Each test calls Play.Fresh and then Play.StatusScreen, which makes save slot 0 with a
 * stage and a stone count, puts sub weapon type 1 in slot 0, and loads it from the title. The
 * tests then change data directly or through windows and check that the screen and GameData agree.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The status screen and the windows it opens.</summary>
public class StatusTests
{
	/// <summary>
	/// Gives the sub weapon type in each of the three slots, with 0 for an empty slot, so right
	/// after StatusScreen it reads 1, 0, 0.
	/// </summary>
	static int[] Slots() { return Enumerable.Range(0, 3).Select(Player.GetSubWeaponTypeID).ToArray(); }

	[Fact]
	public void StatusScreenShowsTheSlotAndTheMenuTutorialMovesOnAsWindowsClose()
	{
		Play.Fresh();
		Play.StatusScreen(1, 5000);
		Assert.Equal("1", Play.Text("MainMenu/Stage"));
		Assert.Equal("5000", Play.Text("MainMenu/Point"));
		// A fresh slot starts with skill 1 at level 1 and sub weapon type 1 at its first level,
		// while type 2 stays locked.
		Assert.Equal("+ 1", Play.Text("Skill_1/Value"));
		Assert.Equal("LV 1", Play.Text("SubWeaponType_1/Value"));
		Assert.Equal("Locked", Play.Text("SubWeaponType_2/Value"));
		Assert.Contains(Host.Buttons(), b => b.name == "SelectWeapon");
		Assert.NotNull(EL_Singleton<TutorialMenu>.GetInstance());
		Assert.False(Host.IsShown(GUIManager.GetMenu("MainMenu").GetComponent<Menu_MainMenu>().DailyPresentPopup));
		Play.Tap("SelectWeapon");
		Play.Tap("SelectWeapon/Close");
		// Closing the weapon window moves the tutorial on to index 1.
		Assert.Equal(1, EL_Singleton<TutorialMenu>.GetInstance().Index);
		Play.Tap("SelectWeapon");
		Play.Tap("Skill_1");

		Play.Tap("MainMenu/Back");
		Assert.Empty(PlayerLoop.Errors);
		Assert.True(Play.IsOpen("Opening"));
		// Leaving for the title keeps the 5000 stones stored in slot 0.
		Assert.Equal(5000, GameData.GetPoint(0));
	}

	[Fact]
	public void DailyPresentPopupLeadsToTheShopWhoseGiftComesOnceADay()
	{
		Play.Fresh();
		Play.StatusScreen(2, 0);
		Play.Tap("DailyPresentPopupButton");
		Assert.True(Play.IsOpen("ShopWindow"));
		Play.Tap("DailyGetButton");
		// The gift adds 1000 to the 0 stones the slot began with, and the shop hands back to the
		// main menu with the popup gone.
		Assert.Equal(1000, GameData.GetPoint());
		Assert.True(Play.IsOpen("MainMenu"));
		Assert.False(Host.IsShown(GUIManager.GetMenu("MainMenu").GetComponent<Menu_MainMenu>().DailyPresentPopup));
		Play.Tap("Buy");
		Assert.DoesNotContain(Host.Buttons(), b => b.name == "DailyGetButton");
		Assert.Contains(Host.Buttons(), b => b.name == "DailyGetButtonDisable");
		Play.Tap("ShopWindow/Back");
		Assert.True(Play.IsOpen("MainMenu"));
	}

	[Fact]
	public void PurchasesGoToTheBillingHelperWhichAnswersUnpaid()
	{
		Play.Fresh();
		Play.StatusScreen(2, 100);
		Play.Tap("Buy");
		AndroidJavaClass.Calls.Clear();
		Play.Tap("Item3");
		Play.Tap("AdsRemover");
		// Runs 120 frames so that any reply has time to arrive, yet neither stones nor ad removal
		// are granted.
		Play.Until(() => false, 2.0f);
		Assert.Equal(new[] { "InAppBillingHelper.requestMarket", "InAppBillingHelper.requestMarket" }, AndroidJavaClass.Calls);
		Assert.Equal(100, GameData.GetPoint());
		Assert.False(GameData.IsAdsRemoved());

		// Calling buyItem directly credits the third point item: 100 + 60000 = 60100.
		EL_Singleton<GameData>.GetInstance().gameObject.AddComponent<ItemShop>().buyItem(ItemShop.GetItemID(ItemShop.ITEM_POINT3));
		Assert.Equal(60100, GameData.GetPoint());
	}

	[Fact]
	public void SelectingAWeaponEquipsOnlyUnlockedOnes()
	{
		Play.Fresh();
		Play.StatusScreen(5, 0);
		Weapons.GetWeapon(2).IsUnlocked = true;
		Play.Tap("SelectWeapon");
		// A locked weapon only shows how to unlock it, and weapon 1 stays equipped.
		Play.Tap("Weapon_3/Lock");
		Assert.Equal("Clear stage 10 to unlock.", Play.Text("SelectWeapon/Description"));
		Assert.Equal(1, Player.GetWeaponID());
		Play.Tap("WeaponIcon_002b(Clone)");
		Assert.Equal(2, Player.GetWeaponID());
		Assert.Contains("weapon 2  sub weapons 101 0 0", Host.Screen());
		Menu_SelectWeapon aMenu = GUIManager.GetMenu("SelectWeapon").GetComponent<Menu_SelectWeapon>();
		Assert.Equal(aMenu.Weapons[1].transform, aMenu.Equiping.parent);
		Play.Tap("MainMenu/Start");
		Assert.False(Play.IsOpen("SelectWeapon"));
		Assert.Equal(2, GameData.GetWeaponID(0));
	}

	[Fact]
	public void SubWeaponsAreEquippedSwappedAndTakenOffByDragging()
	{
		Play.Fresh();
		Play.StatusScreen(5, 0);
		SubWeapons.GetSubWeapon(102).IsPurchased = true;
		SubWeapons.GetSubWeapon(201).IsPurchased = true;
		SubWeapons.GetSubWeapon(301).IsPurchased = true;
		Play.Tap("SelectSubWeapon");
		Play.Tap("SubWeaponIcon_301b(Clone)");
		Assert.NotEmpty(Play.Text("SelectSubWeapon/Description"));

		// Traced from 1, 0, 0, each icon dropped on a slot moves into it: 201 from the list fills
		// slot 2 to give 1, 0, 2; then 102 moves from slot 0 to slot 1 to give 0, 1, 2; then 201
		// moves from slot 2 to slot 0 to give 2, 1, 0.
		Host.Drag("SubWeapon_2/SubWeaponUI/Icon/SubWeaponIcon_201b(Clone)", "Slot_2");
		Assert.Equal(new[] { 1, 0, 2 }, Slots());
		Host.Drag("Slot_0/SlotUI/Icon/SubWeaponIcon_102b(Clone)", "Slot_1");
		Assert.Equal(new[] { 0, 1, 2 }, Slots());
		Host.Drag("Slot_2/SlotUI/Icon/SubWeaponIcon_201b(Clone)", "Slot_0");
		Assert.Equal(new[] { 2, 1, 0 }, Slots());
		Assert.Null(Host.Drag("SubWeapon_3/SubWeaponUI/Icon/SubWeaponIcon_301b(Clone)", "Slot_2"));
		Assert.Equal(new[] { 2, 1, 3 }, Slots());
		// Dropping a slot icon outside any slot takes it off, which leaves 0 in that slot.
		Host.Drag("Slot_0/SlotUI/Icon/SubWeaponIcon_201b(Clone)", "SelectSubWeapon/Description");
		Assert.Equal(new[] { 0, 1, 3 }, Slots());
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void SkillsCostStonesUpToTheTopLevel()
	{
		Play.Fresh();
		Play.StatusScreen(5, 300);
		Play.Tap("Skill_1");
		Play.Tap("Skill_2");
		Assert.StartsWith("Agility", Play.Text("UpgradeSkill/Description"));
		Play.Tap("Skill_1");
		// 300 stones pay for exactly one level: skill 1 goes from 1 to 2, leaving 300 - 300 = 0,
		// so the upgrade button gives way to its disabled form and the shop button blinks.
		Play.Tap("Upgrade");
		Assert.Equal(2, Player.GetSkillLevel(1));
		Assert.Equal(0, GameData.GetPoint());
		Assert.Equal("+ 2", Play.Text("Skill_1/Value"));
		Assert.DoesNotContain(Host.Buttons(), b => b.name == "Upgrade");
		Assert.True(Host.IsShown(GUIManager.GetMenu("UpgradeSkill").GetComponent<Menu_UpgradeSkill>().UpgradeDisable));
		Assert.True(GUIManager.GetMenu("MainMenu").GetComponent<Menu_MainMenu>().Shop.animation.IsPlaying("ShopButton_Blink"));
		Play.Tap("Buy");
		Assert.True(Play.IsOpen("ShopWindow"));
		Assert.False(Play.IsOpen("UpgradeSkill"));
		Play.Tap("ShopWindow/Back");

		// After the skill is set to its top level, both a value above that top and 0 leave it at
		// the top.
		Player.SetSkillLevel(1, Skills.GetSkill(1).Levels.Length);
		Player.SetSkillLevel(1, Skills.GetSkill(1).Levels.Length + 1);
		Player.SetSkillLevel(1, 0);
		Assert.Equal(Skills.GetSkill(1).Levels.Length, Player.GetSkillLevel(1));
		Play.Tap("Skill_1");
		Assert.True(Host.IsShown(GUIManager.GetMenu("UpgradeSkill").GetComponent<Menu_UpgradeSkill>().UpgradeMax));
	}

	[Fact]
	public void SubWeaponsAreBoughtLevelByLevelOnceTheirKeysArePurchased()
	{
		Play.Fresh();
		Play.StatusScreen(5, 100000);
		Player.SetSubWeaponTypeID(0, 0);
		Assert.False(SubWeapons.GetSubWeapon(201).IsUnlocked());
		Assert.False(SubWeapons.GetSubWeapon(201).IsPurchasable());
		// Type 2 stays locked until its key, Dynamite level 2, has been bought.
		Play.Tap("SubWeaponType_2/UI/Lock");
		Assert.Equal("Buy Dynamite LV 2 to unlock.", Play.Text("UpgradeSubWeapon/Message"));
		Play.Tap("UpgradeSubWeapon/Close");

		Play.Tap("SubWeaponIcon_101b(Clone)");
		// Upgrading type 1 buys 102, which in turn unlocks 201.
		Play.Tap("Upgrade");
		Assert.True(SubWeapons.GetSubWeapon(102).IsPurchased);
		Assert.Equal("LV 2", Play.Text("SubWeaponType_1/Value"));
		Assert.True(SubWeapons.GetSubWeapon(201).IsUnlocked());
		Play.Tap("UpgradeSubWeapon/Close");

		Play.Tap("SubWeaponIcon_201b(Clone)");
		Assert.Equal("Net can be bought now.", Play.Text("UpgradeSubWeapon/Message"));
		Play.Tap("Upgrade");
		// After these purchases, slots 0 and 1 hold types 1 and 2.
		Assert.Equal(new[] { 1, 2, 0 }, Slots());
		Player.SetSubWeaponTypeID(2, 2);
		// Setting slot 2 to type 2, which slot 1 already holds, changes nothing.
		Assert.Equal(new[] { 1, 2, 0 }, Slots());
		// Each tap buys the next level of type 2 after its first one, until the window shows MAX.
		foreach (int aID in SubWeapons.GetSubWeaponType(2).SubWeaponIDs.Skip(1))
		{
			Play.Tap("Upgrade");
			Assert.True(SubWeapons.GetSubWeapon(aID).IsPurchased);
		}
		Assert.True(Host.IsShown(GUIManager.GetMenu("UpgradeSubWeapon").GetComponent<Menu_UpgradeSubWeapon>().UpgradeMax));
		Assert.Equal("MAX", Play.Text("SubWeaponType_2/Value"));
		Play.Tap("MainMenu/Start");
		Assert.True(GameManager.IsStage());
		Assert.False(Play.IsOpen("UpgradeSubWeapon"));
	}
}
