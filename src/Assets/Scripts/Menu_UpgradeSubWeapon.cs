/*
 * Shows the upgrade screen for one sub-weapon type and buys its next level. SetSubWeaponTypeID has
 * to pick the type before Open, because Open calls UpdateStatus. UpdateStatus finds the owned
 * level and the next SubWeapon in the type's ID list, then sets every label, icon and button from
 * them. Pressing the enabled Upgrade button spends points, marks the next level purchased, equips
 * a newly bought type and reruns UpdateStatus. The shop button blinks while the next level is
 * neither locked nor purchasable. Update copies the button's color onto its renderer during the
 * blink, and Close restores white.
 */
using UnityEngine;

public class Menu_UpgradeSubWeapon : Menu
{
    public GameObject   LockIcon;
    public Transform    Icon;
    public SpriteText   CurrentStatus;
    public SpriteText   NextStatus;
    public SpriteText   Cost;
    public GameObject   Point;
    public SpriteText   Message;
    public GameObject   Upgrade;
    public GameObject   UpgradeDisable;
    public GameObject   UpgradeMax;
    public GameObject   UpgradeArrow;
    public GameObject   ArrowIcon;
    public GameObject   ShopButton;
    public GameObject   SubweaponSelection;

    private Animation       mSBAnimation;
    private UIButton        mShopUIButton;
    /// <summary>
    /// White, written back to the shop button's material in Close after a blink.
    /// </summary>
    private Color           mDefaultIconColor           = new Color( 1.0f, 1.0f, 1.0f, 1.0f );

    public   SpriteText     UpgradeText;
    public   SpriteText     UpgradeDisableText;
    public   EZGUI_Button   StartButton;


    /// <summary>
    /// Resting local position of NextStatus, captured on the first Open. Vector3.zero means it has
    /// not been captured yet.
    /// </summary>
    private Vector3         NextStatusPos;

    // ============================================================ //
    // private variable
    // ============================================================ //
    private int mTypeID;

        // NextSubWeapon

    private SubWeapon  mNextSubWeapon;

    
    // ============================================================ //
    // request
    // ============================================================ //
    public void SetSubWeaponTypeID( int iID )
    {
        // Takes effect on the next Open or upgrade, both of which rebuild the display through
        // UpdateStatus.
        mTypeID = iID;
    }

    // ============================================================ //
    // handler
    // ============================================================ //
    public override void Open( GameObject iResumeObject, bool iIsAnimation ) 
    {
        base.Open (iResumeObject, iIsAnimation);

        // Captured only once, because UpdateStatus may shift NextStatus 30 units to the right, and
        // a later read could pick up the shifted position.
        if ( NextStatusPos == Vector3.zero )
        {
            NextStatusPos = NextStatus.transform.localPosition;
        }

        // localize string         
        AssignLocalizedStrings();

        if ( ShopButton != null )
        {
            mSBAnimation   = ShopButton.GetComponent<Animation>();
            mShopUIButton  = ShopButton.GetComponent<UIButton>();
        }

        this.UpdateStatus();
       
        // The arrow appears only after a purchase, so it is hidden on every open.
        UpgradeArrow.active = false;
    }

    public override void Close( bool iIsAnimation )
    {
        if ( mSBAnimation != null )
        {
            // A blink stopped midway leaves whatever color Update last copied, so the material is
            // reset to white.
            mSBAnimation.Stop();
            ShopButton.renderer.material.color = mDefaultIconColor;
        }

        SubweaponSelection.active = false;

        TutorialMenu.Next();

        base.Close (iIsAnimation);
    }

    // localize string
    private void AssignLocalizedStrings()
    {
        UpgradeDisableText.Text = GameString.GetString( "UpgradeDisable" );
    }

    protected override bool OnMenuButtonPressed( EZGUI_Button iButton )
    {
        // Buttons the base menu handles stop here.
        if ( base.OnMenuButtonPressed( iButton ) ) return true;

        switch ( iButton.name )
        {
        case "Upgrade" :
            // Upgrade is active only when UpdateStatus found the next level purchasable. A press
            // in any other state does nothing, but it is still reported as handled.
            if ( Upgrade.active )
            {
                // Buy
                GameData.AddPoint( -mNextSubWeapon.Cost );
                mNextSubWeapon.IsPurchased = true;

                // Equipment
                for ( int i = 0; i < Game.SUB_WEAPON_SLOT_MAX; ++i )
                {
                    // A slot value of 0 means empty. A first purchase lands in the first empty
                    // slot. For a type already equipped elsewhere, the duplicate check in
                    // Player.SetSubWeaponTypeID refuses the empty slot, so the slots stay
                    // unchanged. With no empty slot, nothing is equipped.
                    int subWeaponID   = Player.GetSubWeaponTypeID( i );

                    if ( subWeaponID == 0 )
                    {
                        // Equipment !
                        Player.SetSubWeaponTypeID( i, mNextSubWeapon.GetTypeID() );
                        break;
                    }
                }

                // Sound
                SoundPool.Play( "33_MenuUp" );

                // Display
                this.UpgradeArrow.active = true;
                this.UpgradeArrow.animation.Play();
                // Recomputed after the purchase so the screen moves on to the following level or
                // to the max state.
                this.UpdateStatus();

                // For Tutorial
                gameObject.animation.Play( "SubMenu_Highlight" );
                CallbackMessage( "OnUpgrade" );
            }
            return true;
        }

        return false;
    }
    
    // ============================================================ //
    // private function
    // ============================================================ //
    private void UpdateStatus()
    {
        // Weapon Status.
        SubWeaponType subWeaponType = SubWeapons.GetSubWeaponType( mTypeID );
        // subWeapon is this type's current SubWeapon, or null when GetSubWeaponFromTypeID finds
        // none.
        SubWeapon     subWeapon     = SubWeapons.GetSubWeaponFromTypeID( mTypeID );
        mNextSubWeapon = null;

        if ( subWeapon != null )
        {
            // The loop stops one short of the end, so the last ID never gets a successor, and
            // holding it leaves mNextSubWeapon null, which means max level. Example: with three
            // IDs, holding the second gives the third as next, and holding the third gives null.
            for ( int i = 0; i < subWeaponType.SubWeaponIDs.Length - 1; ++i )
            {
                if ( subWeaponType.SubWeaponIDs[i] == subWeapon.ID )
                {
                    mNextSubWeapon = SubWeapons.GetSubWeapon( subWeaponType.SubWeaponIDs[i + 1] );
                }
					
            }
        }
        else
        {
            // With nothing held, the type's first level is the candidate.
            mNextSubWeapon = SubWeapons.GetSubWeapon( subWeaponType.SubWeaponIDs[0] );
        }
            

        bool isMaxLevel     = (mNextSubWeapon == null);
        bool isPurchasable  = !isMaxLevel && mNextSubWeapon.IsPurchasable();
        // Locked means nothing is held and the first level is neither purchasable nor unlocked.
        bool isLock         = (subWeapon == null) && !isPurchasable && !mNextSubWeapon.IsUnlocked();

        // The level is the 1-based position of the held ID in the list, and 0 means none. Example:
        // holding the third ID gives level 3.
        int subWeaponLevel  = 0;
        if ( subWeapon != null )
        {
            while ( subWeaponType.SubWeaponIDs[subWeaponLevel] != subWeapon.ID ) ++subWeaponLevel;
            ++subWeaponLevel;
        }

        // Setup Icon.
        foreach ( Transform child in Icon )
        {
            // Earlier icon instances are cleared before a new one is added below.
            Destroy( child.gameObject );
        }

        // Setup Status.
        string currentStatusString = string.Empty;
        string nextStatusString    = string.Empty;
        string keySubWeaponString  = string.Empty;

        if ( subWeapon != null )
        {
            if ( mNextSubWeapon == null )
            {
                // Held at max, only the current level shows; NextStatus is hidden further down.
                currentStatusString = string.Format( GameString.GetString( "LevelFormat" ), subWeaponLevel );
            }
            else if ( subWeaponLevel < 3 )
            {
                // Levels 1 and 2 show level numbers. NextStatus goes back to its captured position
                // in case the other branch shifted it.
                currentStatusString = string.Format( GameString.GetString( "LevelFormat" ), subWeaponLevel );
                nextStatusString    = string.Format( GameString.GetString( "LevelFormat" ), subWeaponLevel + 1);

                NextStatus.transform.localPosition = NextStatusPos;
                if ( Property.LanguageIndex == 1 )
                {
                    // For language index 1 the current label is sized 24 here and 19.2 in the
                    // charge branch.
                    CurrentStatus.SetCharacterSize(24.0f);
                }
            }
            else
            {
                // From level 3 on, the next upgrade shows as a charge reduction of (level - 2) *
                // 10 percent: level 3 shows 10%, level 4 shows 20%.
                currentStatusString = GameString.GetString( "Subweapon_Charge_Shorten" );
                nextStatusString    = ( subWeaponLevel - 2 ) * 10 + "%";

                NextStatus.transform.localPosition = NextStatusPos;
                // The shift is 30 units from the captured position, never from the current one, so
                // repeated updates do not add up.
                NextStatus.transform.Translate( Vector3.right * 30 );
                if ( Property.LanguageIndex == 1 )
                {
                    CurrentStatus.SetCharacterSize(19.2f);
                }
            }
        }

        if ( mNextSubWeapon != null )
        {
            // Joins the names of the next level's KeySubWeaponIDs with the localized separator,
            // for the lock message only. Example: IDs 5 and 12 look up SubWeapon_005_Name and
            // SubWeapon_012_Name.
            foreach ( int keySubWeaponID in mNextSubWeapon.KeySubWeaponIDs )
            {
                if ( keySubWeaponString.Length > 0 )
                {
                    keySubWeaponString += GameString.GetString( "KeySubWeaponSeparator" );
                }
                keySubWeaponString += GameString.GetString( string.Format( "SubWeapon_{0:000}_Name", keySubWeaponID ) );
            }
        }

        CurrentStatus.Text  = currentStatusString;
        NextStatus   .Text  = nextStatusString;
        Cost         .Text  = ( mNextSubWeapon != null ) ? mNextSubWeapon.Cost.ToString() : string.Empty;

        // Display
        NextStatus .Hide( isLock || isMaxLevel );

        if ( isLock )
        {
            Message.Text  = string.Format( GameString.GetString( "MenuUpgradeSubWeapon_Message" ), keySubWeaponString );
            Message.Hide( false );
        }
        else
        {
            Message.Text  = "RGBA(0,0,0,1)" + GameString.GetString( string.Format( "SubWeaponType_{0:000}_Name", mTypeID ) ) + GameString.GetString( "UpgradeLevel0_Purchase" );
            // The purchase prompt with the type name shows only when nothing is held.
            Message.Hide( !(subWeaponLevel == 0) );
        }

        if ( subWeaponLevel == 0 )
        {
            // Level 0 gets the first-purchase label; any held level gets the plain upgrade label.
            UpgradeText.Text = GameString.GetString( "UpgradeLevel0_Button" );
        }
        else
        {
            UpgradeText.Text = GameString.GetString( "Upgrade" );
        }

        // Upgrade shows when purchasable, UpgradeDisable when neither locked, purchasable nor max,
        // and UpgradeMax at max. ArrowIcon shows only for held levels 1 and 2.
        LockIcon    .SetActiveRecursively( isLock );
        Point       .SetActiveRecursively( !isLock && !isMaxLevel );
        Upgrade     .SetActiveRecursively( isPurchasable );
        UpgradeDisable.SetActiveRecursively( !isLock && !isPurchasable && !isMaxLevel );
        UpgradeMax  .SetActiveRecursively( isMaxLevel );
        ArrowIcon   .SetActiveRecursively( !isLock && subWeaponLevel != 0 && subWeaponLevel < 3);

        if ( subWeapon != null )
        {
            // A held type shows its current level's icon at normal color.
            Transform resource = subWeapon.GetIconResourceTypeB<Transform>();
            Transform icon     = (Transform)GameObject.Instantiate( resource );
            icon.parent        = Icon;
            icon.localPosition = Vector3.zero;
            icon.localRotation = Quaternion.identity;
            icon.localScale    = resource.localScale;
        }
        else
        {
            Transform resource = mNextSubWeapon.GetIconResourceTypeB<Transform>();
            Transform icon     = (Transform)GameObject.Instantiate( resource );
                      // With nothing held, the first level's icon is greyed to half color and half
                      // alpha.
                      icon.GetComponent<UIButton>().SetColor( new Color( 0.5f, 0.5f, 0.5f, 0.5f ) );
            icon.parent        = Icon;
            icon.localPosition = Vector3.zero;
            icon.localRotation = Quaternion.identity;
            icon.localScale    = resource.localScale;
        }

        // Same condition as UpgradeDisable, with the extra need for the shop button's Animation.
        if ( !isLock && !isPurchasable && !isMaxLevel && mSBAnimation != null )
        {
            mSBAnimation.Play( "ShopButton_Blink" );
        }
    }

    // ============================================================ //
    // MonoBehavior methods
    // ============================================================ //
    protected override void Update()
    {
        base.Update();

        // Only while the blink plays, the button component's color is copied to the renderer
        // material every frame.
        if ( mSBAnimation != null && mShopUIButton != null && mSBAnimation.isPlaying )
        {
            ShopButton.renderer.material.color = mShopUIButton.color;
        }
    }

}
