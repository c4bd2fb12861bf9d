/*
 * Drives the player character during a stage. At the start it turns to face forward; while
 * attacking it moves toward the touch point and fires; on result it walks back to center and turns
 * to play a win motion. Each frame Update picks one mode in priority order start, result, attack,
 * idle, from flags set by StartStage, SetStart, SetAttack and StartWin. Weapon data, fire span and
 * move speed come from Player, and Awake registers this object there as the controller. LateUpdate
 * eases the HP gauge toward HP/MaxHP, recolors gauge and face, and plays damage cut-ins.
 */
using System;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // ============================================================ //
    // Define
    // ============================================================ //
    private const string MOTION_IDLE  = "idling";
    private const string MOTION_ATTACK= "attack";
    private const string MOTION_WIN   = "win";
    private const string MOTION_WIN1  = "win1";
    private const string MOTION_WIN2  = "win2";
    private const string MOTION_WIN3  = "win3";

    // ============================================================ //
    // editor setup
    // ============================================================ //
    public SubWeaponMarker  SubWeaponMarker;
    public Transform        Gauges;
    public Transform        Faces;
    public Transform        MuzzleFlash;
    public float            GaugeSpeed;
    public float            MoveWidth;
    public float            TurnSpeed;

    // ============================================================ //
    // private variable
    // ============================================================ //
    private Transform           mTransform;
    private Animation           mAnimation;
    
    private GameObject          mWeaponObject;
    private Animation           mWeaponAnimation;
    private int                 mBulletOfTimes;
    private GameObject          mBulletResource;
    private Transform           mMuzzle;
    /// <summary>
    /// Up to three muzzle-flash anchors from the weapon model; mCenterCount is how many leading
    /// entries were found.
    /// </summary>
    private Transform[]         mCenter;
    private int                 mCenterCount;
    /// <summary>
    /// Screen y of the world origin, the lowest screen point a touch can aim at.
    /// </summary>
    private float               mScreenPointLimitY;

    private bool                mIsAttack;
    private bool                mIsIdling;
    /// <summary>
    /// mFireIndex picks the bullet's fan angle and flash anchor; mFireDelaySeconds counts down to
    /// the next shot.
    /// </summary>
    private int                 mFireIndex;
    private float               mFireSpan;
    private float               mFireAngleSpan;
    private float               mFireAngleStart;
    private float               mFireDelaySeconds;
    private SubWeaponMarker     mSubWeaponMarker;
    private float               mGaugeScale;
    
    private bool                mIsResult;
    private bool                mIsStart;

    /// <summary>
    /// Each flag is set once the damage cut-in for its HP band has played; StartStage clears them.
    /// </summary>
    private bool                mIsDamaged100;
    private bool                mIsDamaged75;
    private bool                mIsDamaged50;
    private bool                mIsDamaged25;
    
    // ============================================================ //
    // request
    // ============================================================ //
    public void StartStage()
    {
        // default setting.
        Vector3 position = mTransform.localPosition; position.x = 0.0f;
        mTransform.localPosition = position;
        // Starts facing away at yaw 180; after SetStart, the start branch of Update turns it to
        // yaw 0.
        mTransform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

        this.SetAttack( false );
        mAnimation.CrossFade( MOTION_IDLE );

        mIsIdling     = true;
        mIsResult     = false;
        mIsStart      = false;
        mIsDamaged100 = false;
        mIsDamaged75  = false;
        mIsDamaged50  = false;
        mIsDamaged25  = false;

        // Gauge and face begin in the green state.
        InitializeColor( this.Gauges );
        InitializeColor( this.Faces );
    }
    
    public void SetStart()
    {
        // Begins the turn; attacking starts only when the turn reaches yaw 0.
        mIsStart = true;
    }
    
    public void StartWin()
    {
        this.SetAttack( false );
        mAnimation.CrossFade( MOTION_IDLE );
        mIsIdling  = true;
        
        mIsStart   = false;
        // Result mode walks back to x 0 and then turns to yaw 180.
        mIsResult  = true;
    }

    public void SetAttack( bool iIsAttack )
    {
        mIsAttack = iIsAttack;

        if ( mWeaponObject != null )
        {
            // The weapon model is visible only while attacking.
            mWeaponObject.SetActiveRecursively( mIsAttack );
        }
    }

    // ============================================================ //
    // operator
    // ============================================================ //
    public void UpdateWeapon()
    {
        // destroy weapon model.
        if ( mWeaponObject != null )
        {
            // Any old weapon model is removed first, so only one exists at a time.
            Destroy( mWeaponObject );
            mWeaponObject  = null;
            mWeaponAnimation = null;
            mBulletOfTimes = 0;
            mBulletResource = null;

            mIsIdling      = true;
        }

        Weapon weapon        = Player.GetWeapon();
        mWeaponObject        = (GameObject)GameObject.Instantiate( weapon.GetResource<GameObject>() );
        mWeaponObject.transform.parent        = mTransform;
        mWeaponObject.transform.localPosition = new Vector3( 0.0f, 0.5f, 0.0f );
        mWeaponObject.transform.localRotation = Quaternion.identity;
        mWeaponAnimation  = mWeaponObject.GetComponentInChildren<Animation>();
        mBulletOfTimes    = weapon.BulletOfTimes;
        mBulletResource   = weapon.GetBulletResource<GameObject>();

        mWeaponObject.GetComponent<EL_FrameAnimation>().Setup( mWeaponObject.GetComponentInChildren<Animation>() );

        // Anchors are looked up by name once the model exists. mCenter has to be allocated
        // already, which Awake does before its call.
        mCenter[0]        = this.SearchTransform( mWeaponObject, "center00" );
        mCenter[1]        = this.SearchTransform( mWeaponObject, "center01" );
        mCenter[2]        = this.SearchTransform( mWeaponObject, "center02" );
        mCenterCount      = 0;
        // Counts leading anchors and stops at the first missing one. center00 and center01 found
        // with center02 missing gives 2; a missing center00 gives 0.
        while ( mCenterCount < mCenter.Length )
        {
            if ( mCenter[mCenterCount] == null )
            {
                break;
            }
            ++mCenterCount;
        }

        // Setup Fire.
        mFireIndex        = 0;
        // The weapon's shots share the player's fire span: a span of 0.3 with 3 bullets fires
        // every 0.1 seconds.
        mFireSpan         = Player.GetFireSpan() / mBulletOfTimes;
        mFireAngleSpan    = 4.0f;
        // Centers the fan on 0 degrees. 3 bullets give a start of -4, so shots go at -4, 0 and 4
        // degrees in turn; 1 bullet gives 0.
        mFireAngleStart   = -( mFireAngleSpan * ( mBulletOfTimes - 1 ) ) * 0.5f;
        mFireDelaySeconds = mFireSpan;
    }

    public void UseSubWeapon( SubWeaponController  iController )
    {
        // Setup SubWeapon Marker
        mSubWeaponMarker = (SubWeaponMarker)Instantiate( SubWeaponMarker, Vector3.zero, Game.GROUND_SLOPE_ROTATION );
        // While the marker exists, Update neither moves nor fires, and the game camera is put into
        // sub-weapon mode.
        mSubWeaponMarker.transform.parent = EL_Singleton<GameManager>.GetInstance().transform;
        mSubWeaponMarker.Setup( iController );
    }

    // ============================================================ //
    // MonoBehavior methods.
    // ============================================================ //
    private void Awake()
    {
        mTransform         = transform;
        mAnimation         = GetComponentInChildren<Animation>();
        mWeaponObject      = null;
        mWeaponAnimation   = null;
        mBulletOfTimes     = 0;
        mBulletResource    = null;
        // Muzzle is searched on the player's own hierarchy, unlike the weapon's anchors.
        mMuzzle            = SearchTransform( gameObject, "Muzzle" );
        mCenter            = new Transform[3];
        mCenterCount       = 0;

        mScreenPointLimitY = 0;
        mIsAttack          = false;
        mIsIdling          = true;
        mFireIndex         = 0;
        mFireSpan          = 0;
        mFireAngleSpan     = 0;
        mFireAngleStart    = 0;
        mFireDelaySeconds  = 0;

        mSubWeaponMarker   = null;
        mGaugeScale        = 0.0f;

        mIsResult          = false;
        mIsStart           = false;

        // Set Controller.
        Player.SetController( this );

        // Must come after the field setup above, since UpdateWeapon fills mCenter.
        this.UpdateWeapon();
    }

    private void Start()
    {
        mScreenPointLimitY = Camera.main.WorldToScreenPoint( Vector3.zero ).y;

        GetComponent<EL_FrameAnimation>().Setup( mAnimation );
    }

    private Transform SearchTransform( GameObject iObject, string iName )
    {
        // Returns the first match in GetComponentsInChildren order, which includes iObject itself;
        // null when no name matches.
        foreach ( Transform component in iObject.GetComponentsInChildren<Transform>() )
        {
            if ( component.name == iName )
                return component;
        }

        return null;
    }

    private void Update()
    {
        // Paused frames skip everything, including the fire countdown at the end.
        if ( GameManager.IsPause() ) return;

        // 作戦兵器設置中のみカメラを移動する.
        GameCamera.SetSubWeapon( mSubWeaponMarker != null );

        // Opening.
        if ( mIsStart )
        {
            // eulerAngles gives 0..360, so yaw is folded into -180..180 to turn toward 0. A yaw of
            // 180 stays 180 and decreases: with TurnSpeed 10 it goes 180, 170, and so on down to
            // 0.
            Vector3 angle = mTransform.localRotation.eulerAngles;
            while ( angle.y < -180.0f ) angle.y += 360.0f;
            while ( angle.y >  180.0f ) angle.y -= 360.0f;

            if ( angle.y < 0.0f )
            {
                angle.y = Mathf.Min( angle.y + TurnSpeed, 0.0f );
            }
            else
            {
                angle.y = Mathf.Max( angle.y - TurnSpeed, 0.0f );
            }
            mTransform.localRotation = Quaternion.Euler( angle );

            // Exactly 0 is reached because Min and Max clamp the last step.
            if ( angle.y == 0.0f )
            {
                SetAttack( true );
                mIsStart   = false;
            }
        }
        // Result.
        else if ( mIsResult )
        {
            // Walks back to x 0 first. Turning starts only once x is exactly 0, which the clamped
            // step reaches.
            Vector3 position = mTransform.localPosition;
            if ( position.x == 0.0f )
            {
                Vector3 angle = mTransform.localRotation.eulerAngles;
                while ( angle.y < 0.0f   ) angle.y += 360.0f;
                while ( angle.y > 360.0f ) angle.y -= 360.0f;

                // Here yaw stays in 0..360, so starting from 0 it climbs to 180.
                if ( angle.y < 180.0f )
                {
                    angle.y = Mathf.Min( angle.y + TurnSpeed, 180.0f );
                }
                else
                {
                    angle.y = Mathf.Max( angle.y - TurnSpeed, 180.0f );
                }
                mTransform.localRotation = Quaternion.Euler( angle );

                // Waits for the game camera animation to finish before the win motion.
                if ( angle.y == 180.0f && GameCamera.IsAnimation() == false )
                {
                    // Later rolls override earlier ones, giving win3 2%, win2 0.98 × 0.10 = 9.8%,
                    // and win1 and win 44.1% each.
                    string _motion = MOTION_WIN;
                    if ( UnityEngine.Random.Range( 0, 100 ) < 50 ) _motion = MOTION_WIN1;
                    if ( UnityEngine.Random.Range( 0, 100 ) < 10 ) _motion = MOTION_WIN2;
                    if ( UnityEngine.Random.Range( 0, 100 ) <  2 ) _motion = MOTION_WIN3;

                    mAnimation.Play( _motion );
                    mIsResult  = false;
                }
            }
            else
            {
                float moveStep = Player.GetMoveSpeed() * GameManager.GetTimeStep();
                if ( position.x < 0.0f )
                {
                    position.x = Mathf.Min( position.x + moveStep, 0.0f );
                }
                else
                {
                    position.x = Mathf.Max( position.x - moveStep, 0.0f );
                }
                mTransform.localPosition = position;
            }
        }
        // Attack.
        else if ( mIsAttack )
        {
            // Move.
            if ( mSubWeaponMarker == null )
            {
                EL_InputManager.Touch touch = new EL_InputManager.Touch();
                if ( EL_InputManager.GetTouch( ref touch ) )
                {
                    Vector2 screenPoint = touch.position;
                    // Touches below the limit are raised to it before the ray is cast.
                    screenPoint.y       = Mathf.Max( screenPoint.y, mScreenPointLimitY );
                    Ray     ray         = Camera.main.ScreenPointToRay( screenPoint );
                    LayerMask layerMask = Game.LayerMask( Game.Layer.RAY_RECEIVER );
                    RaycastHit hit;
                    // Only hits on the RAY_RECEIVER layer move the player.
                    if ( Physics.Raycast( ray, out hit, float.PositiveInfinity, layerMask ) )
                    {
                        float moveMax   = MoveWidth * 0.5f;
                        Vector3 position = mTransform.localPosition;

                        float moveStep   = Player.GetMoveSpeed() * GameManager.GetTimeStep();
                        // Moves toward the hit x by at most moveStep per frame, then clamps to
                        // ±MoveWidth/2: with MoveWidth 6, x stays between -3 and 3.
                        float moveValue  = Mathf.Clamp( hit.point.x - position.x, -moveStep, moveStep );

                        position.x = Mathf.Clamp( position.x + moveValue, -moveMax, moveMax );
                        mTransform.localPosition = position;
                    }
                }

                // Play Attack Motion.
                if ( mIsIdling )
                {
                    // Switches to the attack motion once, when leaving idle.
                    mAnimation.CrossFade( MOTION_ATTACK );
                    if ( mWeaponAnimation != null )
                    {
                        mWeaponAnimation.Play();
                    }
                    mIsIdling = false;
                }

                // Bullet Generate and Rotation.
                if ( mFireDelaySeconds <= 0.0f )
                {
                    // One bullet per shot, turned to the current fan angle and then tilted by the
                    // ground slope rotation.
                    Quaternion bulletRotation = Quaternion.Euler( 0.0f, mFireAngleStart + mFireAngleSpan * mFireIndex, 0.0f ) * Game.GROUND_SLOPE_ROTATION;
                    EL_ObjectPool<BulletPool>.Generate( mBulletResource, mMuzzle.position, bulletRotation );

                        Transform muzzleFlash = (Transform)GameObject.Instantiate( MuzzleFlash );
                        // Flash anchors cycle with mFireIndex: 3 bullets over 2 anchors use
                        // anchors 0, 1, 0.
                        muzzleFlash.parent = mCenter[mFireIndex % mCenterCount];
                        muzzleFlash.localPosition = Vector3.zero;
                        muzzleFlash.localRotation = Quaternion.identity;
                        muzzleFlash.gameObject.AddComponent<EL_FrameAnimation>();
                        // The flash is removed after half a second.
                        Destroy( muzzleFlash.gameObject, 0.5f );

                    mFireIndex = ( mFireIndex + 1 ) % mBulletOfTimes;
                    mFireDelaySeconds = mFireSpan;
                }
            }
        }
        // Idling.
        else if ( !mIsIdling )
        {
            // Reached when neither attacking nor already idle: returns to the idle motion and
            // stops the weapon animation.
            mAnimation.CrossFade( MOTION_IDLE );
            if ( mWeaponAnimation != null )
            {
                mWeaponAnimation.Stop();
            }
            mIsIdling = true;
        }
        
        // Down Time.
        mFireDelaySeconds = Mathf.Max( mFireDelaySeconds - GameManager.GetTimeStep(), 0.0f );
    }

    private void LateUpdate()
    {
        // Fraction of HP; 30 of 120 gives 0.25.
        float gauge = (float)Player.GetHP() / Player.GetMaxHP();
        if ( gauge != mGaugeScale )
        {
            float differential = gauge - mGaugeScale;
            // A gap over 0.01 closes by a GaugeSpeed fraction per frame; within 0.01 the gauge
            // snaps to the target and stops updating. Example: GaugeSpeed 0.2, target 0.1, scale
            // 1.0 gives 0.82, then 0.676.
            if ( differential > 0.01f || differential < -0.01f )
            {
                differential *= GaugeSpeed / 1.0f;
            }
            mGaugeScale += differential;
            
            Vector3 scale = Gauges.localScale;
            scale.x = mGaugeScale;
            Gauges.localScale = scale;

            this.SelectColor( this.Gauges );
            this.SelectColor( this.Faces );

            // The red alert is requested on every frame the gauge moves while below 0.2.
            if ( mGaugeScale < 0.2f )
            {
                ScreenFilter.StartRedAlermShort();
            }

            // Easing crosses bands over several frames, so one large hit can play several cut-ins;
            // 0.82 then 0.676 trigger bands 0 and 1.
            this.ExecuteDamageEffect();
        }
    }

    private void SelectColor( Transform iParent )
    {
        // Child names pick the band: Green at 0.5 and above, Yellow from 0.2 to below 0.5, Red
        // below 0.2. Other children are left alone.
        foreach ( Transform one in iParent )
        {
            if ( one.name == "Green" )
            {
                one.gameObject.SetActiveRecursively( mGaugeScale >= 0.5f );
            }
            else if ( one.name == "Yellow" )
            {
                one.gameObject.SetActiveRecursively( mGaugeScale < 0.5f && mGaugeScale >= 0.2f );
            }
            else if ( one.name == "Red" )
            {
                one.gameObject.SetActiveRecursively( mGaugeScale < 0.2f );
            }
        }
    }
    
    private void InitializeColor( Transform iParent )
    {
        foreach ( Transform one in iParent )
        {
            if ( one.name == "Green" )
            {
                one.gameObject.SetActiveRecursively( true );
            }
            else if ( one.name == "Yellow" )
            {
                one.gameObject.SetActiveRecursively( false );
            }
            else if ( one.name == "Red" )
            {
                one.gameObject.SetActiveRecursively( false );
            }
        }
    }

    private void ExecuteDamageEffect()
    {
        // Cut-ins play only while attacking, each band at most once until StartStage clears the
        // flags. The bands do not overlap, so one frame plays at most one.
        if ( this.mIsAttack )
        {
            if ( !this.mIsDamaged100 && mGaugeScale <  1.0f && mGaugeScale >= 0.75f )
            {
                EffectPool.GeneratePlayerDamageCutin(0);
                mIsDamaged100 = true;
            }
            if ( !this.mIsDamaged75  && mGaugeScale < 0.75f && mGaugeScale >= 0.5f  )
            {
                EffectPool.GeneratePlayerDamageCutin(1);
                mIsDamaged75  = true;
            }
            if ( !this.mIsDamaged50  && mGaugeScale <  0.5f && mGaugeScale >= 0.2f  )
            {
                EffectPool.GeneratePlayerDamageCutin(2);
                mIsDamaged50  = true;
            }
            if ( !this.mIsDamaged25  && mGaugeScale <  0.2f && mGaugeScale >= 0.0f  )
            {
                EffectPool.GeneratePlayerDamageCutin(3);
                mIsDamaged25  = true;
            }
        }
    }
}
