/*
 * Status menu shown between stages. It displays stage, points, the equipped weapon and
 * sub-weapons, and the skill and sub-weapon-type panels, and it sends button presses to child
 * menus, the shop or a new stage. Open caches animation and button components, keeps the status
 * BGM playing, refreshes everything through UpdateStatus, and decides between spawning the menu
 * tutorial and showing the daily present popup. Upgrade sub-menus are tracked in mSubMenu, apart
 * from the base class child; OnClose clears that slot and redraws. Update consumes the static
 * blink flags once, forces a periodic GC, syncs icon colors and handles the back key.
 */
using UnityEngine;

public class Menu_MainMenu : Menu
{
    public Transform WeaponIcon;
    public Transform[] SubWeaponIcons;
    public GameObject[] Skills;
    public GameObject[] SubWeaponTypes;
    public SpriteText Stage;
    public SpriteText Point;
    public SpriteText Equip;
    public SpriteText ParameterLabel;
    public SpriteText ParamAttack;
    public SpriteText ParamBullet;
    public SpriteText ParamKnockBack;
    public SpriteText ParamMove;
    public SpriteText SubWeaponLabel;
    public SpriteText SubWeaponBomb;
    public SpriteText SubWeaponNet;
    public SpriteText SubWeaponFire;
    public SpriteText SubWeaponMissile;
    public SpriteText SubWeaponHeli;
    public GameObject NewWeaponFrame;
    public GameObject SkillSelection;
    public GameObject SubweaponSelection;
    public GameObject MenuLayer300;
    public Transform DailyPresentLocator;
	private GameObject mDailyPresent;
    public GameObject Stone;

    /// <summary>
    /// One-shot request, public and static so other code can set it. Update plays the stone blink,
    /// redraws points and clears the flag.
    /// </summary>
    public static bool StoneBlink = false;
    private Animation mStoneAnimation;
    /// <summary>
    /// One-shot request consumed by Update the same way, to start the shop button blink.
    /// </summary>
    public static bool ShopBlinkLose = false;
    public GameObject Shop;
    private Animation mShopAnimation;
    private UIButton mShopUIButton;
    private Animation mNWAnimation;
    private UIButton mNWUIButton;
    private GameObject mMenuTutorial;
    public GameObject DailyPresentPopup;
    /// <summary>
    /// Static, so it lasts across openings. Together with mTutorialSlot it records that the
    /// tutorial was shown for one particular save slot.
    /// </summary>
    private static bool mTutorialDisplayed = false;

    /// <summary>
    /// Grey used for the shop icon whenever its blink animation is not playing.
    /// </summary>
    private Color mDefaultIconColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);

    /// <summary>
    /// Upgrade sub-menu currently open, kept apart from the BootChild child so it can be swapped or
    /// closed on its own.
    /// </summary>
    private Menu          mSubMenu = null;
    private static int mTutorialSlot = -1;

    /// <summary>
    /// Time.time of the last forced collection. Starting at 0 makes the first one run after about
    /// two seconds.
    /// </summary>
    private float    mGcTimer     = 0.0f;
	
	// ステータス画面
    public override void Open(GameObject iResumeObject, bool iIsAnimation)
    {
        base.Open(iResumeObject, iIsAnimation);
        mSubMenu = null;

        if (NewWeaponFrame != null)
        {
            mNWAnimation = NewWeaponFrame.GetComponent<Animation>();
            mNWUIButton = NewWeaponFrame.GetComponent<UIButton>();
        }

        if (Stone != null)
        {
            mStoneAnimation = Stone.GetComponent<Animation>();
        }

        if (Shop != null)
        {
            mShopAnimation = Shop.GetComponent<Animation>();
            mShopUIButton = Shop.GetComponent<UIButton>();
        }
        // The shop icon starts grey; Update gives it the button color only while the blink plays.
        Shop.renderer.material.color = mDefaultIconColor;

        // Change the music only when another track is current, so reopening this menu does not
        // restart the status BGM.
        if (!SoundPool.GetCurrentBGMID().Equals("Status"))
        {
            SoundPool.StopBGM();
            SoundPool.PlayBGM("Status");
        }

        // Selection highlights stay hidden until an upgrade button is pressed.
        SkillSelection.active = false;
        SubweaponSelection.active = false;



        AssignLocalizedStrings();
        UpdateStatus();

		// チュートリアルを表示したスロットと現在のスロットが違う場合は、チュートリアルを再表示できるようにする。
        if (mTutorialDisplayed && mTutorialSlot != -1 && mTutorialSlot != GameData.GetCurrentSlot())
        {
            mTutorialDisplayed = false;
        }

        // The tutorial is spawned only on stage 1. Its instance stays non-null, which keeps both
        // popup branches below from showing the popup.
        if (GameData.GetStage() == 1 && !mTutorialDisplayed)
        {
            mMenuTutorial = (GameObject)Instantiate(Resources.Load("Tutorial/MenuTutorial"));
            mMenuTutorial.GetComponent<TutorialMenu>().mainMenu = this;

            DailyPresentPopup.SetActiveRecursively(false);

            mTutorialSlot = GameData.GetCurrentSlot();
        }

        // With no tutorial, the first daily present always shows the popup. Later presents show it
        // only after stage 1, and also make the shop blink.
        if (GameData.IsDailyPresentFirst() && mMenuTutorial == null) // 1回目の選択
        {
            DailyPresentPopup.SetActiveRecursively(true);
        }
        else if (GameData.GetDailyPresentEnable() && mMenuTutorial == null && GameData.GetStage() > 1)
        {
            DailyPresentPopup.SetActiveRecursively(true);

            mShopAnimation.Play("ShopButton_Blink");
        }
        else
        {
            DailyPresentPopup.SetActiveRecursively(false);
        }
    }

    public override void Close(bool iIsAnimation)
    {
        // Close the upgrade sub-menu first, so it does not stay on screen after this menu closes.
        if (mSubMenu != null)
        {
            mSubMenu.Close(true);
            mSubMenu = null;
        }
        base.Close(iIsAnimation);
    }

    private void AssignLocalizedStrings()
    {
        Equip.Text = GameString.GetString("EquipLabel");
        ParameterLabel.Text = GameString.GetString("Parameter");
        ParamAttack.Text = GameString.GetString("Attack");
        ParamBullet.Text = GameString.GetString("BulletSpeed");
        ParamKnockBack.Text = GameString.GetString("KnockBack");
        ParamMove.Text = GameString.GetString("MoveSpeed");
        SubWeaponLabel.Text = GameString.GetString("SubWeapon");
        SubWeaponBomb.Text = GameString.GetString("Bomb");
        SubWeaponNet.Text = GameString.GetString("Net");
        SubWeaponFire.Text = GameString.GetString("FrameThrow");
        SubWeaponMissile.Text = GameString.GetString("Missile");
        SubWeaponHeli.Text = GameString.GetString("Helocopter");

        // Language indices 0 and 1 get a smaller, tighter knock-back label (size 16, spacing 0.8).
        // All others use 20 and 1.0.
        if (Property.LanguageIndex == 0 || Property.LanguageIndex == 1)
        {
            ParamKnockBack.SetCharacterSize(16);
            ParamKnockBack.CharacterSpacing = 0.8f;
        }
        else
        {
            ParamKnockBack.SetCharacterSize(20);
            ParamKnockBack.CharacterSpacing = 1.0f;
        }
    }
    
    private void AssiginSubweaponLabels()
    {
        
    }

    protected override bool OnMenuButtonPressed(EZGUI_Button iButton)
    {
        bool Result = false;

        // "Start" and "Back" are handled here before the sub-menu check below, so they work even
        // while an upgrade panel is open.
        if (iButton.name == "Start")
        {
            GameData.Save(true);
            GameManager.BeginStage();
            GUIManager.CloseMenu(name, null, true, true);
            Result = true;
            // A sub-menu still open at stage start is closed without animation.
            if (mSubMenu!= null && mSubMenu.GetComponent<Menu>().IsOpen())
            {
                mSubMenu.GetComponent<Menu>().Close(false);
            }
            if (mMenuTutorial != null)
            {
                Destroy(mMenuTutorial);
            }
        }

        if (iButton.name == "Back")
        {
            GameData.Save(false);
            GUIManager.CloseMenu(name, null, true, false);
            GUIManager.OpenMenu("Opening", null, true, true);
            Result = true;
            if (mMenuTutorial != null)
            {
                Destroy(mMenuTutorial);
            }
        }

        // "Start" and "Buy" still reach the switch while a sub-menu is open; other named buttons
        // go on to the parameter checks.
        bool isStart = iButton.name == "Start" || iButton.name == "Buy";

        if (iButton.name.StartsWith("DailyPresentPopup"))
        {
            // Any button whose name starts with "DailyPresentPopup" is renamed, so one case
            // handles them all. The rename stays on the object.
            iButton.name = "DailyPresentPopup";
        }

        // Opening the child menus and the shop is allowed only with no upgrade sub-menu open,
        // except for the buttons above. Doing so hides the tutorial and the popup.
        if (mSubMenu == null || isStart)
        {
            TutorialMenu.Hide();
            
            DailyPresentPopup.SetActiveRecursively(false);
            
            if (base.OnMenuButtonPressed(iButton))
            {
                return true;
            }

            switch (iButton.name)
            {
                // Already handled above; listed so they do nothing more here.
                case "Back":
                    break;
                case "Start":
                    break;
                case "SelectWeapon":
                case "GetNewWeapon":
                    // The weapon menu opens through BootChild and becomes the base child, which
                    // turns off input here until it closes. Opening it also clears the new-weapon
                    // flag.
                    BootChild(GUIManager.GetMenu("SelectWeapon"), true);
                    if (GameManager.GetNewWeaponFlag())
                    {
                        GameManager.SetNewWeaponFlag(false);                    
                    }
                    Result = true;
                    break;
                case "SelectSubWeapon":
                    BootChild(GUIManager.GetMenu("SelectSubWeapon"), true);
                    Result = true;
                    break;
                case "Buy":
                case "DailyPresentPopup":
                    GameData.Save(true);
                    GUIManager.CloseMenu(name, null, true, true);
                    // This menu is passed as the resume object. mTutorialDisplayed is set so
                    // coming back does not spawn the tutorial again.
                    GUIManager.OpenMenu("ShopWindow", this.gameObject, true, false);
                    mTutorialDisplayed = true;
                    Result = true;
                    break;
            }
        }

        // Sub-weapon icons and panels carry a SubWeaponType parameter. The shared upgrade menu
        // gets that type ID; another sub-menu that is open is closed before it is reopened.
        if (!Result && iButton.IsParameterType<SubWeaponType>())
        {
            SubWeaponType iType = iButton.GetParameter<SubWeaponType>();
            Menu_UpgradeSubWeapon Menu = (Menu_UpgradeSubWeapon)GUIManager.GetMenu("UpgradeSubWeapon");
            Menu.SetSubWeaponTypeID(iType.ID);
            if (mSubMenu != null && mSubMenu != Menu)
            {
                mSubMenu.Close(true);
                mSubMenu = null;
            }
            mSubMenu = Menu;
            mSubMenu.Open(this.gameObject, true);
            
            Result = true;

		    Vector3 pos;
            // The highlight position depends on which object was pressed: an icon clone under
            // "Icon" goes up three levels, a "Lock" object two, anything else one.
            if (iButton.gameObject.transform.parent.gameObject.name == "Icon")
            {
                pos = iButton.gameObject.transform.parent.parent.parent.localPosition;
            }
            else if (iButton.gameObject.name == "Lock")
            {
                pos = iButton.gameObject.transform.parent.parent.localPosition;
            }
            else
            {
                pos = iButton.gameObject.transform.parent.localPosition;
            }
            SubweaponSelection.gameObject.transform.localPosition = pos;
            SubweaponSelection.gameObject.active = true;
        }

        if (!Result && iButton.IsParameterType<Skill>())
        {
            Skill iSkill = iButton.GetParameter<Skill>();
            Menu_UpgradeSkill Menu = (Menu_UpgradeSkill)GUIManager.GetMenu("UpgradeSkill");
            Menu.SetSkillID(iSkill.ID);
            if (mSubMenu != null && mSubMenu != Menu)
            {
                mSubMenu.Close(true);
                mSubMenu = null;
            }
            mSubMenu = Menu;
            mSubMenu.Open(this.gameObject, true);

            Result = true;

            // Skill highlight offset from the pressed button: a button at (10,5,0) puts the
            // highlight at (7,6,-1).
            Vector3 pos = new Vector3(-3, 1, -1);
            SkillSelection.gameObject.transform.localPosition = iButton.gameObject.transform.localPosition + pos;
            SkillSelection.gameObject.active = true;
        }
        return Result;
    }

    private void OnUpgrade(Menu iMenu)
    {
        UpdateStatus();
    }

    protected override void Update()
    {
        base.Update();

        // Forces a generation-0 collection each time more than two seconds have passed.
        if (Time.time - mGcTimer > 2.0f)
        {
            System.GC.Collect(0);
            mGcTimer = Time.time;
        }

        // While a child menu has input or control is otherwise off, skip the rest, including the
        // back key.
        if (!IsControl())
        {
            return;
        }

        // small hack
        if (mDailyPresent != null && !GameData.IsDailyPresentFirst())
        {
            Destroy(mDailyPresent);
            mDailyPresent = null;
        }

        // While the new-weapon blink plays, the frame's material takes the color of its UIButton.
        if(mNWAnimation.isPlaying)
        {
            NewWeaponFrame.gameObject.renderer.material.color = mNWUIButton.color;
        }
        
        if (StoneBlink)
        {
            StoneBlink = false;
            if (mStoneAnimation != null)
            {
                mStoneAnimation.Play("MainMemu_Stone_Blink");
            }
            Point.Text = GameData.GetPoint().ToString();
        }
        if (ShopBlinkLose)
        {
            ShopBlinkLose = false;
            if (mShopAnimation != null)
            {
                mShopAnimation.Play("ShopButton_Blink");
            }
        }
        // Same color mirroring for the shop icon, falling back to grey when the blink stops.
        if (mShopAnimation.isPlaying)
        {
            Shop.renderer.material.color = mShopUIButton.color;
        }
        else
        {
            Shop.renderer.material.color = mDefaultIconColor;
        }

		// The back key first boots the debug menu. Only when no GameDebug instance exists and
		// MenuLayer300 has nothing beneath it does it save and return to the opening menu.
		if(Input.GetKeyDown(KeyCode.Escape)) {
            GameDebug.BootDebugMenu(this.gameObject);
			if (EL_Singleton<GameDebug>.GetInstance() == null) {
				Transform[] Subs = MenuLayer300.GetComponentsInChildren<Transform>();
				if (Subs.Length == 1) {
                    GameData.Save(false);

                    if (mMenuTutorial != null)
                    {
                        Destroy(mMenuTutorial);
                    }

					GUIManager.CloseMenu(name, null, true, false);
					GUIManager.OpenMenu("Opening", null, true, true);
				}
			}
        }
    }

    public bool IsHavingSubMenu()
    {
        // GetComponentsInChildren includes MenuLayer300's own Transform, so a length of 1 means no
        // sub-menu is beneath it.
        Transform[] Subs = MenuLayer300.GetComponentsInChildren<Transform>();
        if (Subs.Length == 1)
        {
            return false;
        }

        return true;
    }

    protected override void OnClose(Menu iMenu)
    {
        // Forget the sub-menu when it is the one closing. The base call then clears the child slot
        // if it matches, and the display is redrawn.
        if (mSubMenu == iMenu)
        {
            mSubMenu = null;
        }
        base.OnClose(iMenu);
        UpdateStatus();
    }

    private void UpdateStatus()
    {
        Stage.Text = GameData.GetStage().ToString();
        Point.Text = GameData.GetPoint().ToString();


        // Destroy is deferred to the end of the frame, so the old icons can be removed while their
        // parent is iterated.
        foreach (Transform Transform in WeaponIcon)
        {
            Destroy(Transform.gameObject);
        }
        Weapon iWeapon = Player.GetWeapon();
        if (iWeapon != null)
        {
            Transform Transform = iWeapon.GetIconResourceTypeB<Transform>();
            Transform Clone = (Transform)Instantiate(Transform);
            Clone.parent = WeaponIcon;
            Clone.localPosition = Vector3.zero;
            Clone.localRotation = Quaternion.identity;
            Clone.localScale = Transform.localScale;

			// The cloned icon becomes a button named "SelectWeapon", so tapping it opens the
			// weapon menu through the switch above.
			EZGUI_Button button = Clone.gameObject.AddComponent<EZGUI_Button>();
			button.name = "SelectWeapon";
			button.useClickSound = true;
			button.ClickSoundName ="32_MenuButton";
        }
        if (GameManager.GetNewWeaponFlag())
        {
            NewWeaponFrame.gameObject.SetActiveRecursively(true);
            mNWAnimation.Play("NewWeaponFrame_Blink");
        }
        else
        {
            NewWeaponFrame.gameObject.SetActiveRecursively(false);
        }

        // SubWeaponIcons needs at least Game.SUB_WEAPON_SLOT_MAX entries. Sub-weapon icons are
        // drawn at 85% of the source scale.
        for (int i = 0; i < Game.SUB_WEAPON_SLOT_MAX; i++)
        {
            foreach (Transform Transform in SubWeaponIcons[i])
            {
                Destroy(Transform.gameObject);
            }
            SubWeapon iSubWeapon = Player.GetSubWeapon(i);
            if (iSubWeapon != null)
            {
                Transform Transform = iSubWeapon.GetIconResource<Transform>();
                Transform Clone = (Transform)Instantiate(Transform);
                Clone.parent = SubWeaponIcons[i];
                Clone.localPosition = Vector3.zero;
                Clone.localRotation = Quaternion.identity;
                Clone.localScale = Transform.localScale * 0.85f;

				EZGUI_Button button = Clone.gameObject.AddComponent<EZGUI_Button>();
				button.name = "SelectSubWeapon";
				button.useClickSound = true;
				button.ClickSoundName ="32_MenuButton";
            }
        }


        for (int i = 0; i < Skills.Length; i++)
        {
            // Panels are paired with skills by index, so Skills must not be longer than the skill
            // list. global:: is needed because the field Skills hides the class of the same name.
            UpdateSkill(Skills[i], global::Skills.GetSkills()[i]);
        }

        for (int i = 0; i < SubWeaponTypes.Length; i++)
        {
            UpdateSubWeaponType(SubWeaponTypes[i], SubWeapons.GetSubWeaponTypes()[i]);
        }
    }

    private void UpdateSkill(GameObject iSkillObject, Skill iSkill)
    {
        Transform[] Transforms = iSkillObject.GetComponentsInChildren<Transform>();

        foreach (Transform Transform in Transforms)
        {
            if (Transform.name == "Value")
            {
                int Level = Player.GetSkillLevel(iSkill.ID);
                // A level equal to the number of levels shows "MAX": with 5 levels, level 5 shows
                // "MAX" and level 2 shows "+ 2".
                Transform.GetComponent<SpriteText>().Text = Level == iSkill.Levels.Length ? "MAX" : string.Format("+ {0}", Level);
            }
            EZGUI_Button uiButton = Transform.GetComponent<EZGUI_Button>();
            if (uiButton != null)
            {
                // Every button in the panel carries the skill, so any tap on it reaches the Skill
                // branch of OnMenuButtonPressed.
                uiButton.SetParameter<Skill>(iSkill);
            }
        }
    }

    private void UpdateSubWeaponType(GameObject iSubWeaponType, SubWeaponType iType)
    {
        SubWeapon iWeapon = SubWeapons.GetSubWeaponFromTypeID(iType.ID);
        bool IsLocked = false;
        int LevelIndex = 0;
        if (iWeapon != null)
        {
            // LevelIndex becomes the owned weapon's position in SubWeaponIDs plus one: owning the
            // first ID gives 1. The search expects that ID to be in the list.
            for (LevelIndex = 0; iType.SubWeaponIDs[LevelIndex] != iWeapon.ID; LevelIndex++) ;
            LevelIndex++;

        }
        else
        {
            // Nothing of this type is owned, so LevelIndex stays 0. The type counts as locked when
            // its first weapon is missing or not unlocked.
            iWeapon = SubWeapons.GetSubWeapon(iType.SubWeaponIDs[0]);
            IsLocked = (iWeapon == null || !iWeapon.IsUnlocked());
        }

        Transform[] Transforms = iSubWeaponType.GetComponentsInChildren<Transform>();

        foreach (Transform Transform in Transforms)
        {
            if (Transform.name == "Name")
            {
                // The ID is padded to three digits: ID 7 gives "SubWeaponType_007_Name".
                Transform.GetComponent<SpriteText>().Text = GameString.GetString(string.Format("SubWeaponType_{0:000}_Name", iType.ID));
            }
            if (Transform.name == "Value")
            {
                string Value = string.Empty;
                if (IsLocked)
                {
                    Value = GameString.GetString("LockedText");
                }
                else if (LevelIndex == 0)
                {
                    Value = GameString.GetString("UnpurchasedText");
                }
                else if (LevelIndex <= 3)
                {
                    Value = LevelIndex == iType.SubWeaponIDs.Length ? "MAX" : string.Format("LV {0}", LevelIndex);
                }
                else
                {
                    Value = LevelIndex == iType.SubWeaponIDs.Length ? "MAX" : string.Format("LV 3 + {0}", LevelIndex - 3);
                }
                Transform.GetComponent<SpriteText>().Text = Value;
            }
            else if (Transform.name == "Lock")
            {
                // The lock overlay is active exactly when the type is locked.
                Transform.gameObject.SetActiveRecursively(IsLocked);
            }
            else if (Transform.name == "Icon")
            {
                foreach (Transform Transform2 in Transform)
                {
                    Destroy(Transform2.gameObject);
                }

                // An unowned but unlocked type shows its first weapon's icon. The clone carries
                // the type parameter, so tapping it opens the upgrade menu.
                if (iWeapon != null)
                {
                    Transform Source = iWeapon.GetIconResourceTypeB<Transform>();
                    Transform Clone = (Transform)Instantiate(Source);
                    Clone.parent = Transform;
                    Clone.localPosition = Vector3.zero;
                    Clone.localRotation = Quaternion.identity;
                    Clone.localScale = Source.localScale;
                    EZGUI_Button Button = Clone.gameObject.AddComponent<EZGUI_Button>();
                    Button.SetParameter<SubWeaponType>(iType);
					Button.useClickSound = true;
					Button.ClickSoundName = "32_MenuButton";	
                }
            }

            EZGUI_Button uiButton = Transform.GetComponent<EZGUI_Button>();
            if (uiButton != null)
            {
                // Every button under the panel gets the type, so any tap on it opens that type's
                // upgrade menu.
                uiButton.SetParameter<SubWeaponType>(iType);
            }
        }
    }
}
