/*
 * Lets skill levels, the equipped weapon, the stage and the points be stepped up or down by
 * buttons, then redraws every value. The base menu handles a pressed button first, and only if it
 * declines is the button matched by object name. Any matched name marks a change, and the return
 * value tells the caller whether the press was handled.
 */
using UnityEngine;
using System;

public class Menu_Debug : Menu {
	//
	//	⇒ Inspector Variable

	public SpriteText Strength;
	public SpriteText Agility;
	public SpriteText PowerShot;
	public SpriteText MoveSpeed;
	public SpriteText WeaponID;
	public SpriteText[] SubWeaponIDs;

	public SpriteText Stage;
	public SpriteText Point;


	//
	//	⇒ Public Function

	override public void Open(GameObject iResumeObject, bool iIsAnimation) {
		base.Open(iResumeObject, iIsAnimation);

		// Each sub-weapon row's buttons are tagged with that row's position, so the first row's
		// buttons carry 0 and the next row's carry 1.
		int Index = 0;
		foreach (SpriteText subWeaponID in SubWeaponIDs) {
			EZGUI_Button[] pButtons = subWeaponID.GetComponentsInChildren<EZGUI_Button>();
			foreach (EZGUI_Button pButton in pButtons) {
				pButton.SetParameter<int>(Index);
			}
			Index++;
		}

		UpdateStatus();
	}





	//private static function, protected function

	override protected bool OnMenuButtonPressed(EZGUI_Button iButton) {
		if (base.OnMenuButtonPressed(iButton)) {
			return true;
		}

		bool isUpdate = false;

		// Skill IDs 1 to 4 map to the Strength, Agility, PowerShot and MoveSpeed labels shown by
		// UpdateStatus.
		switch (iButton.name) {
		case "StrengthUp":
			Player.SetSkillLevel(1, Player.GetSkillLevel(1) + 1);
			isUpdate = true;

			break;

		case "StrengthDown":
			Player.SetSkillLevel(1, Player.GetSkillLevel(1) - 1);
			isUpdate = true;

			break;

		case "AgilityUp":
			Player.SetSkillLevel(2, Player.GetSkillLevel(2) + 1);
			isUpdate = true;

			break;

		case "AgilityDown":
			Player.SetSkillLevel(2, Player.GetSkillLevel(2) - 1);
			isUpdate = true;

			break;

		case "PowerShotUp":
			Player.SetSkillLevel(3, Player.GetSkillLevel(3) + 1);
			isUpdate = true;

			break;

		case "PowerShotDown":
			Player.SetSkillLevel(3, Player.GetSkillLevel(3) - 1);
			isUpdate = true;

			break;

		case "MoveSpeedUp":
			Player.SetSkillLevel(4, Player.GetSkillLevel(4) + 1);
			isUpdate = true;

			break;

		case "MoveSpeedDown":
			Player.SetSkillLevel(4, Player.GetSkillLevel(4) - 1);
			isUpdate = true;

			break;

		case "WeaponIDUp":
			Weapon[] WeaponList = Weapons.GetWeapons();
			// The loop stops one short of the end, so the last weapon has no successor and the ID
			// stays as it was, although the display is still refreshed.
			for (int Index = 0 ; Index < WeaponList.Length - 1 ; ++Index) {
				if (WeaponList[Index].ID == Player.GetWeaponID()) {
					Weapon pWeapon = WeaponList[Index + 1];
					bool IsUnlocked = pWeapon.IsUnlocked;
					// The neighbouring weapon is marked unlocked only around the SetWeaponID call,
					// and its saved flag is restored right after, so its lock state is left as it
					// was.
					pWeapon.IsUnlocked = true;
					Player.SetWeaponID(pWeapon.ID);
					pWeapon.IsUnlocked = IsUnlocked;
					break;
				}
			}
			isUpdate = true;

			break;

		case "WeaponIDDown":
			Weapon[] Weapons2 = Weapons.GetWeapons();
			// Starting at 1 means the first weapon has no predecessor, so stepping down from it
			// does nothing.
			for (int Index = 1 ; Index < Weapons2.Length ; ++Index) {
				if (Weapons2[Index].ID == Player.GetWeaponID()) {
					Weapon pWeapon = Weapons2[Index - 1];
					bool IsUnlocked = pWeapon.IsUnlocked;
					pWeapon.IsUnlocked = true;
					Player.SetWeaponID(pWeapon.ID);
					pWeapon.IsUnlocked = IsUnlocked;
					break;
				}
			}
			isUpdate = true;

			break;

		case "StageUp":
			GameData.AddStage(1);
			isUpdate = true;

			break;

		case "StageDown":
			GameData.AddStage(-1);
			isUpdate = true;

			break;

		case "PointUp":
			// Points change in steps of 1000 in either direction.
			GameData.AddPoint(1000);
			isUpdate = true;

			break;

		case "PointDown":
			GameData.AddPoint(-1000);
			isUpdate = true;

			break;

		default:
			break;
		}

		if (isUpdate) {
			UpdateStatus();
		}

		return isUpdate;
	}

	private void UpdateStatus() {
		Strength.Text = Player.GetSkillLevel(1).ToString();
		Agility.Text = Player.GetSkillLevel(2).ToString();
		PowerShot.Text = Player.GetSkillLevel(3).ToString();
		MoveSpeed.Text = Player.GetSkillLevel(4).ToString();
		WeaponID.Text = string.Format("Weapon {0}", Player.GetWeaponID());

		for (int Index = 0 ; Index < SubWeaponIDs.Length ; ++Index) {
			// Produces labels such as "Sub[0] 3" for slot 0 holding sub-weapon 3.
			SubWeaponIDs[Index].Text = string.Format("Sub[{0}] {1}", Index, Player.GetSubWeaponID(Index));
		}

		Stage.Text = GameData.GetStage().ToString();
		Point.Text = GameData.GetPoint().ToString();
	}
}
