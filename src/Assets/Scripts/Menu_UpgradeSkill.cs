/*
 * Shows one skill's upgrade panel: current and next level values, cost, and an upgrade button that
 * spends points. SetSkillID must be called before Open, because Open reads mSkillID for the
 * description key and UpdateStatus. UpdateStatus chooses one of three states: affordable, not
 * affordable (shop button blinks) or maxed. Update copies the blinking button colour to its
 * material while the animation plays.
 */
using UnityEngine;

/// <summary>
/// 스킬 강화 정보 박스 메뉴
/// </summary>
public class Menu_UpgradeSkill : Menu {
	public GameObject[] Images;
	public SpriteText Description;
	public SpriteText CurrentStatus;
	public SpriteText NextStatus;
	public SpriteText Cost;
	public GameObject Point;
	public SpriteText Message;
	public GameObject Upgrade;
	public GameObject UpgradeDisable;
	public GameObject UpgradeMax;
	public GameObject UpgradeArrow;
	public GameObject SkillSelection;
	public GameObject ShopButton;

	/// <summary>
	/// Looked up in Open only when ShopButton is assigned; null disables the blink and colour copy.
	/// </summary>
	private Animation mSBAnimation;
	private UIButton mShopUIButton;

	public SpriteText UpgradeText;
	public SpriteText UpgradeDisableText;
	public EZGUI_Button StartButton;
	
	private int mSkillID;
	/// <summary>
	/// Opaque white, restored on Close after the blink stops.
	/// </summary>
	private Color mDefaultIconColor = new Color(1f, 1f, 1f, 1f);

	public void SetSkillID(int iID) {
		mSkillID = iID;
	}

	public override void Open(GameObject iResumeObject, bool iIsAnimation) {
		base.Open(iResumeObject, iIsAnimation);
		AssignLocalizedStrings();

		if(ShopButton != null)
		{
			mSBAnimation = ShopButton.GetComponent<Animation>();
			mShopUIButton = ShopButton.GetComponent<UIButton>();
		}
		UpdateStatus();

		UpgradeArrow.active = false;
	}

	public override void Close(bool iIsAnimation) {
		if(mSBAnimation != null)
		{
			mSBAnimation.Stop();
			ShopButton.renderer.material.color = mDefaultIconColor;
		}

		SkillSelection.active = false;
		TutorialMenu.Next();
		base.Close(iIsAnimation);
	}

	private void AssignLocalizedStrings() {
		UpgradeText.Text = GameString.GetString("Upgrade");
		UpgradeDisableText.Text = GameString.GetString("UpgradeDisable");
		Description.Text = GameString.GetString(string.Format("Skill_{0:000}_Description", mSkillID));
	}
	
	protected override bool OnMenuButtonPressed(EZGUI_Button iButton) {
		if (base.OnMenuButtonPressed(iButton)) return true;

		bool isPressed = false;
		switch (iButton.name) {
		case "Upgrade":
			// 강화
			if (Upgrade.active) {
				Skill type = Skills.GetSkill(mSkillID);
				int level = Player.GetSkillLevel(mSkillID);
				// Levels are 1-based: at level L the next step's cost is Levels[L].
				GameData.AddPoint(-type.Levels[level].Cost);
				Player.SetSkillLevel(mSkillID, level + 1);
				SoundPool.Play("06_ChargeComp");

				UpgradeArrow.active = true;
				UpgradeArrow.animation.Play();
				// Refresh runs after the level change, so the panel shows the new current/next
				// pair.
				UpdateStatus();
				base.CallbackMessage("OnUpgrade");
				gameObject.animation.Play("SubMenu_Highlight");
			}

			isPressed = true;
			break;
		}

		return isPressed;
	}

	private void UpdateStatus() {
		Skill type = Skills.GetSkill(mSkillID);
		int index = 0;
		int level = Player.GetSkillLevel(mSkillID);
		// Level L maps to Levels[L-1], so the player level must be at least 1.
		Skill.Level levelInfo= type.Levels[level - 1];
		Skill.Level nextLevelInfo = null;
		bool enableUpgrade = false;
		bool disableUpgrade = false;

		if (type != null) {
			// Position of the skill in GetSkills picks which image to show; if it is not found,
			// index equals the count and no image is shown.
			foreach (Skill t in Skills.GetSkills()) {
				if (t.ID == type.ID) break;
				index++;
			}

			// Maxed when no next entry exists: with 3 levels, level 3 gives disableUpgrade.
			disableUpgrade = level >= type.Levels.Length;
			if (!disableUpgrade) {
				nextLevelInfo = type.Levels[level];
				enableUpgrade = nextLevelInfo.Cost <= GameData.GetPoint();
			}
		}

		for (int i = 0; i < Images.Length; i++) {
			Images[i].SetActiveRecursively(i == index);
		}

		string currentStatus = string.Empty, nextStatus = string.Empty;
		if (nextLevelInfo == null) {
			// Param is scaled by 1000, floored and left-aligned in width 4: 0.25 shows as "250 ".
			currentStatus =  string.Format("{0, -4}", Mathf.FloorToInt(levelInfo.Param * 1000f));
		}
		else {
			currentStatus = string.Format("{0, -4}", Mathf.FloorToInt(levelInfo.Param * 1000f));
			nextStatus = string.Format("{0, -4}", Mathf.FloorToInt(nextLevelInfo.Param * 1000f));
		}
		
		CurrentStatus.Text = currentStatus;
		NextStatus.Text = nextStatus;
		Cost.Text = nextLevelInfo != null ? nextLevelInfo.Cost.ToString() : string.Empty;
		Message.Hide(true);

		Upgrade.SetActiveRecursively(enableUpgrade);
		// Exactly one of the three button groups is shown.
		UpgradeDisable.SetActiveRecursively(!enableUpgrade && !disableUpgrade);
		UpgradeMax.SetActiveRecursively(disableUpgrade);

		if(!enableUpgrade && !disableUpgrade && mSBAnimation != null)
		{
			// Blinks the shop button only when the upgrade can't be afforded.
			mSBAnimation.Play("ShopButton_Blink");
		}
	}

	protected override void Update()
	{
		base.Update();
		
		if(mSBAnimation != null && mShopUIButton != null && mSBAnimation.isPlaying)
		{
			// The blink animates the UIButton colour, and this copies it onto the renderer each
			// frame.
			ShopButton.renderer.material.color = mShopUIButton.color;
		}
	}
}
