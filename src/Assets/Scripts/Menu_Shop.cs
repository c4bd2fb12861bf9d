/*
 * Runs the shop screen. Opening loads the daily-present state, sets localized texts, shows the
 * right present button and sets the native shop flag; closing clears that flag. Item buttons map
 * to indexes 0–6 and go to a debug grant in non-release builds or a native purchase otherwise. The
 * daily present, Back and Escape all return to the main menu.
 */
using UnityEngine;

public class Menu_Shop : Menu {
	public UIButton DailyPresentButton;
	public UIButton DailyPresentButtonDisable;
	public SpriteText DailyPresentText;
	public SpriteText CautionText;
	public GameObject AdsRemoverObject = null;
	public GameObject AdsRemoverHeader = null;

	public override void Open(GameObject iResumeObject, bool iIsAnimation) {
		base.Open(iResumeObject, iIsAnimation);
		GameData.LoadDailyPresentStatus();
		AssginLocalizedStrings();
		// Activating the whole hierarchy shows both present buttons, so UpdateDailyPresentStatus
		// must run afterwards to hide one of them.
		this.gameObject.SetActiveRecursively(true);
		UpdateDailyPresentStatus();
		Native.SetShopMenuButton(true);

		// This runs after the recursive activation, which would otherwise show the ads remover
		// header and item again.
		if(Property.release && Property.BundleIndex == 2)
		{
			AdsRemoverHeader.SetActiveRecursively(false);
			AdsRemoverObject.SetActiveRecursively(false);
		}
	}

	public override void Close(bool iIsAnimation) {

		Native.SetShopMenuButton(false);

		base.Close(iIsAnimation);
	}

	protected override void Update() {
		base.Update();

		if (!IsControl()) return;

		if (Input.GetKeyDown(KeyCode.Escape)) {
			Close(true);
			GUIManager.OpenMenu("MainMenu", null, true, true);
		}
	}

	protected override bool OnMenuButtonPressed(EZGUI_Button iButton) {
		if (base.OnMenuButtonPressed(iButton)) return true;

		bool isPressed = false;
		int itemIndex = -1;
		switch (iButton.name) {
		case "AdsRemover": itemIndex = 0; break;
		case "Item1": itemIndex = 1; break;
		case "Item2": itemIndex = 2; break;
		case "Item3": itemIndex = 3; break;
		case "Item4": itemIndex = 4; break;
		case "Item5": itemIndex = 5; break;
		case "Item6": itemIndex = 6; break;
		case "DailyGetButton":
			// The first receipt is saved even if the present is not currently enabled.
			if (GameData.IsDailyPresentFirst()) {
				GameData.SaveDailyPresentFirstReceived();
			}

			if (GameData.GetDailyPresentEnable()) {
				GameData.AddPoint(1000);
				// The present is disabled before the refresh, so the disabled button and text
				// replace the active one and a second press grants nothing.
				GameData.SetDailyPresentEnable(false);
				UpdateDailyPresentStatus();

				Native.TrackPageView("/daily_present");

				SoundPool.Play("41_BuyItem");

				Close(true);
				GUIManager.OpenMenu("MainMenu", null, true, true);
				Menu_MainMenu.StoneBlink = true;
			}
			break;
		case "Back":
			Close(true);
			GUIManager.OpenMenu("MainMenu", null, true, true);
			break;
		}

		if (itemIndex != -1) {
			PurchaseItem(itemIndex);
		}

		return isPressed;
	}

#region Private

	private void AssginLocalizedStrings() {
		DailyPresentText.Text = GameString.GetString("Shop_DailyPresent");
		CautionText.Text = GameString.GetString("Shop_Caution");
	}

	private void UpdateDailyPresentStatus() {
		if (GameData.GetDailyPresentEnable()) {
			DailyPresentButton.gameObject.SetActiveRecursively(true);
			DailyPresentButtonDisable.gameObject.SetActiveRecursively(false);
			DailyPresentText.Text = GameString.GetString("Shop_DailyPresent");
		}
		else {
			DailyPresentButton.gameObject.SetActiveRecursively(false);
			DailyPresentButtonDisable.gameObject.SetActiveRecursively(true);
			DailyPresentText.Text = GameString.GetString("Shop_DailyPresent_Disable");
		}
	}

	/// <summary>
	/// The index comes from the button name, for example "Item3" gives 3 and "AdsRemover" gives 0.
	/// </summary>
	private void PurchaseItem(int itemIndex) {
		if (!Property.release) {
			ItemShop.addPointDebug(itemIndex);
		}
		else {
			Native.RequestPurchase(itemIndex);
		}
	}

#endregion
}
