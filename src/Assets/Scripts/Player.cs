/*
 * Keeps the player's stats and equipment in static fields, read and changed through static
 * methods. Initialize resets them: HP 0, MaxHP from the inspector, the default weapon, empty
 * sub-weapon slots and every skill at level 1, then runs CalculateStatus. CalculateStatus derives
 * attack, fire span, move speed and knockback from the skill levels and the current weapon, so it
 * has to run again after either changes. InitializationForTheStage refills HP to the maximum.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : EL_Singleton<Player>
{
    /// <summary>
    /// Copied into sMaxHP by Initialize. The four IDs name the skills that CalculateStatus reads.
    /// </summary>
    public int  MaxHP;
    public int  StrengthID;
    public int  AgilityID;
    public int  PowerShotID;
    public int  MoveSpeedID;

    // static variable
    private static int                  sMaxHP;
    private static int                  sHP = 0;
    private static int                  sAttack;
    private static float                sFireSpan;             // Only Gun.
    private static float                sMoveSpeed;            // MoveSpeed.
    private static float                sKnockBackSpeed;       // KnockBack.
    private static int                  sWeaponID;
    /// <summary>
    /// One type ID per slot, Game.SUB_WEAPON_SLOT_MAX long; 0 marks an empty slot.
    /// </summary>
    private static int[]                sSubWeaponTypeIDs;
    private static Dictionary<int, int> sSkillLevelMap;     // key:skillID, value:skillLevel
    private static PlayerController     sPlayerController;


    // for the GameManager ============================================ //
    public static void      InitializationForTheStage()
    {
        // Initialize leaves HP at 0; this refills it to sMaxHP.
        sHP = sMaxHP;
    }

    // access ========================================================= //
    public static int   GetHP()
    {
        return sHP;
    }
    
    public static int GetMaxHP()
    {
        return sMaxHP;
    }

    public static int   GetAttack()
    {
        return sAttack;
    }

    public static float GetFireSpan()
    {
        return sFireSpan;
    }

    public static float GetMoveSpeed()
    {
        return sMoveSpeed;
    }
    
    public static float GetKnockBackSpeed()
    {
        return sKnockBackSpeed;
    }
    
    public static int GetWeaponID()
    {
        return sWeaponID;
    }

    public static Weapon GetWeapon()
    {
        return Weapons.GetWeapon( GetWeaponID() );
    }

    public static int GetSubWeaponTypeID( int iIndex )
    {
        return sSubWeaponTypeIDs[iIndex];
    }

    public static SubWeaponType GetSubWeaponType( int iIndex )
    {
        return SubWeapons.GetSubWeaponType( Player.GetSubWeaponTypeID( iIndex ) );
    }

    public static int GetSubWeaponID( int iIndex )
    {
        // Returns 0 when the slot's type has no SubWeapon from SubWeapons.GetSubWeaponFromTypeID.
        return GetSubWeapon( iIndex ) != null ? GetSubWeapon( iIndex ).ID : 0;
    }

    public static SubWeapon GetSubWeapon( int iIndex )
    {
        return SubWeapons.GetSubWeaponFromTypeID( Player.GetSubWeaponTypeID( iIndex ) );
    }


    public static int GetSkillLevel( int iID )
    {
        // Uses the dictionary indexer, so a skill ID not added by Initialize throws
        // KeyNotFoundException.
        return sSkillLevelMap[ iID ];
    }

    public static PlayerController GetController()
    {
        return sPlayerController;
    }

    // change setting status ========================================== //
    public static void SetHP( int iHP )
    {
        // Clamped to 0..max, so AddHP with a negative amount acts as damage: HP 3 plus -5 gives 0.
        sHP = Mathf.Clamp( iHP, 0, GetMaxHP() );
    }

    public static void AddHP( int iHP )
    {
        SetHP( GetHP() + iHP );
    }

    public static void SetWeaponID( int iID )
    {
        Weapon weapon = Weapons.GetWeapon( iID );
        // Unknown or locked weapons are ignored without notice, and CalculateStatus is not rerun
        // here.
        if ( weapon == null ) return;

        if ( !weapon.IsUnlocked ) return;

        sWeaponID = iID;
    }

    public static void	SetSubWeaponTypeID( int iIndex, int iID )
    {
        if ( iID == 0 )
        {
            // 0 always clears the slot without further checks.
            sSubWeaponTypeIDs[iIndex] = 0;
            return;
        }

        SubWeapon subWeapon = SubWeapons.GetSubWeaponFromTypeID( iID );
        if ( subWeapon == null ) return;

        // Check Duplicate.
        for ( int i = 0; i < sSubWeaponTypeIDs.Length; ++i )
        {
            // The target slot itself is skipped. Setting a slot to the type it already holds
            // succeeds, while a type held in another slot is refused, which keeps each type in at
            // most one slot.
            if ( i == iIndex ) continue; // focus index.

            if ( sSubWeaponTypeIDs[i] == iID )
            {
                return;
            }
        }
        sSubWeaponTypeIDs[iIndex] = iID;
    }

    public static void SetSkillLevel( int iID, int iLevel )
    {
        Skill skill = Skills.GetSkill( iID );
        if ( skill == null ) return;

        // Levels are 1-based and capped at the number of defined levels, which keeps the index in
        // GetSkillParameter in range.
        if ( iLevel <= 0                  ) return;
        if ( iLevel >  skill.Levels.Length) return;

        sSkillLevelMap[ iID ] = iLevel;
    }

    public static float GetSkillParameter( int iID )
    {
        Skill skill = Skills.GetSkill( iID );
        if ( skill == null ) return 0.0f;

        // Level 1 reads Levels[0].
        return skill.Levels[ sSkillLevelMap[ iID ] - 1 ].Param;
    }

    // calculation status ============================================= //
    public static void	CalculateStatus( Player iPlayer = null )
    {
        // Without an argument, the singleton instance supplies the skill IDs.
        if ( iPlayer == null ) { iPlayer = EL_Singleton<Player>.GetInstance(); }

        sAttack         = (int)Player.GetSkillParameter( iPlayer.StrengthID );
        sFireSpan       = Player.GetSkillParameter( iPlayer.AgilityID );
        sMoveSpeed      = Player.GetSkillParameter( iPlayer.MoveSpeedID );
        sKnockBackSpeed = Player.GetSkillParameter( iPlayer.PowerShotID );

        Weapon weapon   = Weapons.GetWeapon( sWeaponID );
        // Attack is truncated twice: a skill parameter of 10.7 becomes 10, and an AttackRate of
        // 1.25 then gives 12.
        sAttack         = (int)(sAttack    * weapon.AttackRate );
        sMoveSpeed     *= weapon.MoveSpeedRate;
    }

    public static void SetController( PlayerController iController )
    {
        sPlayerController = iController;
    }

    // ============================================================ //
    // Override methods.
    // ============================================================ //
    protected override void Initialize()
    {
        // create default upgrade data.
        sHP             = 0;                                        // Current HP.
        sMaxHP          = MaxHP;                                    // MaxHP.
        
        sAttack         = 0;                                        // Attack.
        sFireSpan       = 1.0f;                                     // Only Gun.
        sMoveSpeed      = 1.0f;                                     // MoveSpeed.
        sKnockBackSpeed = 0.0f;                                     // KnockBack.

        sWeaponID       = Weapons.GetDefaultWeapon().ID;          // Equipment Weapon ID.
        sSubWeaponTypeIDs = new int[Game.SUB_WEAPON_SLOT_MAX];      // Equipment SubWeapon TypeID.

        sSkillLevelMap    = new Dictionary<int, int>();             // key:skillID, value:skillLevel
        sPlayerController = null;

        foreach ( Skill skill in Skills.GetSkills() )
        {
            // Every known skill starts at level 1, so GetSkillLevel and GetSkillParameter find an
            // entry for it.
            sSkillLevelMap.Add( skill.ID, 1 );
        }

        // calculation
        CalculateStatus( this );
    }

}
