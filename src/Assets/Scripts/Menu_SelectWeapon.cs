/*
 * Runs the weapon selection screen: each entry of Weapons is filled from Weapons.GetWeapons in the
 * same order and tagged with that weapon's ID. A press on an unlocked weapon saves it as the
 * player's weapon and moves the Equiping marker under that entry. A press on a locked one, or on
 * its Lock overlay, shows the level that unlocks it.
 */
using UnityEngine;

public class Menu_SelectWeapon : Menu {
	public SpriteText Title;
	public SpriteText Description;
	public Transform Equiping;
	public GameObject[] Weapons;
	public EZGUI_Button StartButton;

	// Initialize 
	public override void Open(GameObject iResumeObject, bool iIsAnimation) {
		base.Open(iResumeObject, iIsAnimation);
		AssignLocalizedStrings();
		UpdateWeapons();
		// Runs after UpdateWeapons so that the marker and description match the freshly built
		// entries.
		UpdateSelected(Player.GetWeaponID());
	}

	public override void Close(bool isAnimation) {
		TutorialMenu.Next();
		base.Close(isAnimation);
	}

	private void AssignLocalizedStrings() {
		Title.Text = GameString.GetString("MenuUpgradeWeapon_Title");
	}

	protected override bool OnMenuButtonPressed(EZGUI_Button iButton) {
		if (base.OnMenuButtonPressed(iButton)) return true;

		bool isClick = false;
		if (iButton.IsParameterType<int>()) {
			// The Lock overlay reports its weapon's ID, so pressing it shows the unlock
			// requirement instead of selecting.
			if (iButton.name.Equals("Lock")){
				UpdateLockDescription(iButton.GetParameter<int>());
			}
			else {
				
				Weapon weapon = global::Weapons.GetWeapon(iButton.GetParameter<int>());
				if(weapon.IsUnlocked) {
					Player.SetWeaponID(iButton.GetParameter<int>());
					UpdateSelected(Player.GetWeaponID());
				}else{
					UpdateLockDescription(iButton.GetParameter<int>());
				}
			}

			// Returns true for every int-parameter press, including locked ones that change
			// nothing.
			isClick = true;
		}

		return isClick;
	}

	void UpdateWeapons() {
		for (int i = 0; i < Weapons.Length; i++) {
			UpdateWeapon(Weapons[i], i);
		}
	}

	void UpdateWeapon(GameObject iWeapon, int iIndex) {
		Weapon weapon = null;
		Weapon[] weapons = global::Weapons.GetWeapons();
		// Entries beyond the weapon list get parameter 0, a hidden lock and an empty icon.
		if (iIndex < weapons.Length) {
			weapon = weapons[iIndex];
		}

		// Parameter 추가
		foreach (EZGUI_Button button in iWeapon.GetComponentsInChildren<EZGUI_Button>()) {
			button.SetParameter<int>(weapon != null ? weapon.ID : 0);
		}
		
		foreach (Transform childTransform in iWeapon.GetComponentsInChildren<Transform>()) {
			if (childTransform.name == "Lock") {
				childTransform.gameObject.SetActiveRecursively(weapon != null && !weapon.IsUnlocked);
			}
			else if (childTransform.name == "Icon") {
				foreach (Transform ct in childTransform) {
					Destroy(ct.gameObject);
				}
				if (weapon == null) continue;

				Transform resource = weapon.GetIconResourceTypeB<Transform>();
				Transform t = (Transform)Instantiate(resource);
				t.parent = childTransform;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				// Icons here use 0.8 scale.
				t.localScale = resource.localScale * 0.8f;

				EZGUI_Button parameterEnabledButton = t.gameObject.AddComponent<EZGUI_Button>();
				parameterEnabledButton.SetParameter<int>(weapon.ID);
				parameterEnabledButton.useClickSound = true;
				parameterEnabledButton.ClickSoundName = "32_MenuButton";
			}
		}
	}

	void UpdateSelected(int iID) {
		Weapon weapon = global::Weapons.GetWeapon(iID);
		bool unlocked = weapon != null && weapon.IsUnlocked;
		string description = string.Empty;
		if (weapon != null) {
			// Each stat is added only when positive, with a trailing space as separator.
			if (weapon.AttackRate > 0) description += string.Format(GameString.GetString("Weapon_AttackFormat"), weapon.AttackRate) + " ";
			if (weapon.MoveSpeedRate > 0) description += string.Format(GameString.GetString("Weapon_MoveSpeedFormat"), weapon.MoveSpeedRate) + " ";
			// Shows extra shots beyond the first: BulletOfTimes 3 shows 2, and 1 adds nothing.
			if ( (weapon.BulletOfTimes-1) > 0 ) description += string.Format(GameString.GetString("Weapon_MultiShotFormat"), weapon.BulletOfTimes-1);
		}
		Description.Text = description;

		Weapon[] weapons = global::Weapons.GetWeapons();
		for (int i = 0; i < weapons.Length; i++) {
			if (weapons[i].ID == iID) {
				// Assumes Weapons[i] is aligned with GetWeapons order, as UpdateWeapon builds it;
				// if no ID matches, the marker stays where it was.
				Equiping.parent = Weapons[i].transform;
				// Offsets the marker 3 units along negative z from the entry.
				Equiping.localPosition = Vector3.back * 3f;
				Equiping.localRotation = Quaternion.identity;
				Equiping.localScale = new Vector3(1f, 1f, 1f);
				break;
			}
		}
	}
	void UpdateLockDescription( int iID) {
		Weapon weapon = global::Weapons.GetWeapon(iID);
		// Leaves the current text unchanged when the ID has no weapon.
		if ( weapon != null ) {
			Description.Text =  string.Format( GameString.GetString("Weapon_UnlockDescription"), global::Weapons.GetWeapon(iID).UnlockLevel); 
		}
	}
}
