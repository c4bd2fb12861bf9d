/*
 * Sets up the slot controllers for a stage from the player's equipped sub weapons. It forwards
 * slot button presses to the player controller only when that slot is usable.
 */
using UnityEngine;

public class SubWeaponSelector : EZGUI_Controller
{
	private Vector3 defaultPos = new Vector3(0.0f, -300.0f, 0.0f);
	private Vector3 noAdsPos = new Vector3(0.0f, -350.0f, 0.0f);

	public SubWeaponController[] SubWeaponControllers;

	public void InitializationForTheStage()
	{
		for (int i = 0; i < Game.SUB_WEAPON_SLOT_MAX; i ++) {
            SubWeaponControllers[i].ResetEffect();
            EffectPool.ResetUseSubWeaponCutin();

			// Slots without a weapon are hidden, and Setup with null still clears any previous
			// icon.
			if (Player.GetSubWeapon(i) == null) {
				SubWeaponControllers[i].gameObject.active = false;
			} else {
				SubWeaponControllers[i].gameObject.active = true;
			}
			SubWeaponControllers[i].Setup(Player.GetSubWeapon(i));
		}

		// When ads are removed, the panel sits 50 units lower, at -350 instead of -300.
		if (GameData.IsAdsRemoved ()) {
			gameObject.transform.localPosition = noAdsPos;
		} else {
			gameObject.transform.localPosition = defaultPos;
		}
	}
	public override void OnButtonPressed(EZGUI_Button iButton)
	{
		SubWeaponController controller = iButton.GetParameter<SubWeaponController>();
		if (!controller.IsUsable()) {
			return;
		}
		Player.GetController().UseSubWeapon(controller);
	}
}
