using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵のコントローラー.
/// </summary>
public class EnemyController : MonoBehaviour {
	/// <summary>
	/// 重力加速度.
	/// </summary>
	private const float GRAVITY = -9.8f;
	/// <summary>
	/// モーションのフェードタイム.
	/// </summary>
	private const float MOTION_FADE_TIME = 0.3f;
	/// <summary>
	/// ノックバックの減衰率.
	/// </summary>
	private const float KNOCK_BACK_FRICTION = 0.1f;
	/// <summary>
	/// ノックバック速度の下限.
	/// </summary>
	private const float KNOCK_BACK_SPEED_MIN = 1.0f;
	/// <summary>
	/// 炎上ダメージ間隔.
	/// </summary>
	private const float BURN_DAMAGE_SPAN = 1.0f;
	/// <summary>
	/// HPゲージ.
	/// </summary>
	public Transform HPLocator = null;
	/// <summary>
	/// 攻撃時間.
	/// </summary>
	public float AttackTime = 0.0f;
	/// <summary>
	/// 攻撃速度.
	/// </summary>
	public float AttackSpan = 0.0f;
	/// <summary>
	/// ノックバック耐性.
	/// </summary>
	public float KnockBackResist = 0.0f;
	/// <summary>
	/// 遠距離攻撃.
	/// </summary>
	public GameObject DistanceAttack = null;
	/// <summary>
	/// 遠距離攻撃時間.
	/// </summary>
	public float DistanceAttackTime = 0.0f;
	/// <summary>
	/// 遠距離攻撃速度.
	/// </summary>
	public float DistanceAttackSpan = 0.0f;
	/// <summary>
	/// アクティブな遠距離攻撃.
	/// </summary>
	private GameObject mActiveDistanceAttack = null;
	/// <summary>
	/// 移動サウンド.
	/// </summary>
	public string MoveSound = null;
	/// <summary>
	/// 移動サウンド間隔.
	/// </summary>
	public float MoveSoundSpan = 0.0f;
	/// <summary>
	/// ボスか.
	/// </summary>
	public bool IsBoss = false;
	/// <summary>
	/// スコア.
	/// </summary>
	public int ScorePoint = 0;
	/// <summary>
	/// 角度.
	/// </summary>
	public float CurveAngle = 0.0f;
	/// <summary>
	/// 弯曲の強さ.
	/// </summary>
	public float CurveStrength = 0.0f;
	/// <summary>
	/// Transform.
	/// </summary>
	private Transform mTransform = null;
	/// <summary>
	/// アニメーション.
	/// </summary>
	private EL_FrameAnimation mFrameAnimation = null;
	/// <summary>
	/// アニメーション.
	/// </summary>
	private Animation mAnimation = null;
	/// <summary>
	/// StateMachine.
	/// </summary>
	private EL_FSM2<EnemyAction, EnemyController> mFSM = null;
	/// <summary>
	/// アクションマップ.
	/// </summary>
	private static Dictionary<EnemyAction, EL_FSMState2<EnemyAction, EnemyController>> sActionMap = null;
	/// <summary>
	/// AI.
	/// </summary>
	private EnemyAI mAI = null;
	/// <summary>
	/// 前フレームからの時間.
	/// </summary>
	private float mTimeStep = 0.0f;
	/// <summary>
	/// アクション実行秒数.
	/// </summary>
	private float mActionSeconds = 0.0f;
	/// <summary>
	/// 基本回転値.
	/// </summary>
	private Quaternion mBaseRotation = new Quaternion();
	/// <summary>
	/// ライン上の位置.
	/// </summary>
	private Vector3 mLinePosition = new Vector3();
	/// <summary>
	/// 正弦波の振幅.
	/// </summary>
	private float mSineAmplitude = 0.0f;
	/// <summary>
	/// 正弦波角度.
	/// </summary>
	private float mSineAngle = 0.0f;
	/// <summary>
	/// 正弦波角度速度.
	/// </summary>
	private float mSineAngleVelocity = 0.0f;
	/// <summary>
	/// 敵.
	/// </summary>
	private Enemy mEnemy = null;
	/// <summary>
	/// 敵HP.
	/// </summary>
	private EnemyHP mEnemyHP = null;
	/// <summary>
	/// 速度.
	/// </summary>
	private float mSpeed = 0.0f;
	/// <summary>
	/// HP.
	/// </summary>
	private int mHP = 0;
	/// <summary>
	/// 最大HP;
	/// </summary>
	private int mMaxHP = 0;
	/// <summary>
	/// HP残量.
	/// </summary>
	private float mHPRate = 0.0f;
	/// <summary>
	/// 定位範囲.
	/// </summary>
	private float mRange = 0.0f;
	/// <summary>
	/// 横位置.
	/// </summary>
	private float mSide = 0.0f;
	/// <summary>
	/// 高さ.
	/// </summary>
	private float mHeight = 0.0f;
	/// <summary>
	/// 奥行.
	/// </summary>
	private float mDistance = 0.0f;
	/// <summary>
	/// 横移動速度.
	/// </summary>
	private float mVelocity = 0.0f;
	/// <summary>
	/// 高さ移動速度.
	/// </summary>
	private float mUpVelocity = 0.0f;
	/// <summary>
	/// ノックバック中か.
	/// </summary>
	private bool mIsKnockBack = false;
	/// <summary>
	/// ノックバック速度.
	/// </summary>
	private float mKnockBackSpeed = 0.0f;
	/// <summary>
	/// 攻撃遅延.
	/// </summary>
	private float mAttackDelay = 0.0f;
	/// <summary>
	/// 攻撃済み.
	/// </summary>
	private bool mIsAttacked = false;
	/// <summary>
	/// 遠距離攻撃か.
	/// </summary>
	private bool mIsDistance = false;
	/// <summary>
	/// 総経過秒数.
	/// </summary>
	private float mSeconds = 0.0f;
	/// <summary>
	/// 移動サウンド中か.
	/// </summary>
	private bool mIsMoveSound = false;
	/// <summary>
	/// 移動サウンド秒数.
	/// </summary>
	private float mMoveSeconds = 0.0f;
	/// <summary>
	/// Vector3.
	/// </summary>
	private Vector3 mVector3 = new Vector3();
	/// <summary>
	/// 倒れているか.
	/// </summary>
	private bool mIsDead = false;
	/// <summary>
	/// 停止秒数.
	/// </summary>
	private float mStopSeconds = 0.0f;
	/// <summary>
	/// 減速レート.
	/// </summary>
	private float mSlowRate = 0.0f;
	/// <summary>
	/// 減速秒数.
	/// </summary>
	private float mSlowSeconds = 0.0f;
	/// <summary>
	/// 炎上時のダメージ.
	/// </summary>
	private int mBurnDamage = 0;
	/// <summary>
	/// 炎上秒数.
	/// </summary>
	private float mBurnSeconds = 0.0f;
	/// <summary>
	/// 炎上ダメージ秒数.
	/// </summary>
	private float mBurnDamageSeconds = 0.0f;
	/// <summary>
	/// 炎上エフェクト.
	/// </summary>
	private Transform mBurnEffect = null;
	/// <summary>
	/// 敵データを取得.
	/// </summary>
	/// <returns></returns>
	public Enemy GetEnemy() {
		return mEnemy;
	}
	/// <summary>
	/// 前フレームからの時間を取得.
	/// </summary>
	/// <returns></returns>
	public float GetTimeStep() {
		return mTimeStep;
	}
	/// <summary>
	/// 速度を取得.
	/// </summary>
	/// <returns></returns>
	public float GetSpeed() {
		return mSpeed;
	}
	/// <summary>
	/// HPを取得.
	/// </summary>
	/// <returns></returns>
	public int GetHP() {
		return mHP;
	}
	/// <summary>
	/// 最大HPを取得.
	/// </summary>
	/// <returns></returns>
	public int GetMaxHP() {
		return mMaxHP;
	}
	/// <summary>
	/// HP残量を取得.
	/// </summary>
	/// <returns></returns>
	public float GetHPRate() {
		return mHPRate;
	}
	/// <summary>
	/// 基本回転値を取得.
	/// </summary>
	/// <returns></returns>
	public Quaternion GetBaseRotation() {
		return mBaseRotation;
	}
	/// <summary>
	/// ライン上の位置を取得.
	/// </summary>
	/// <returns></returns>
	public Vector3 GetLinePosition() {
		return mLinePosition;
	}
	/// <summary>
	/// 現在のアクションを取得.
	/// </summary>
	/// <returns></returns>
	public EnemyAction GetAction() {
		return mFSM.GetCurrentState();
	}
	/// <summary>
	/// 過去のアクションを取得.
	/// </summary>
	/// <returns></returns>
	public EnemyAction GetPreviousAction() {
		return mFSM.GetPreviousState();
	}
	/// <summary>
	/// アクション実行秒数を取得.
	/// </summary>
	/// <returns></returns>
	public float GetActionSeconds() {
		return mActionSeconds;
	}
	/// <summary>
	/// 定位範囲に到達しているか.
	/// </summary>
	/// <returns></returns>
	public bool IsAttackRange() {
		return mDistance == mRange;
	}
	/// <summary>
	/// 攻撃可能か.
	/// </summary>
	/// <returns></returns>
	public bool IsAttackable() {
		return mAttackDelay == 0.0f;
	}
	
	/// <summary>
	/// 攻撃済みか設定.
	/// </summary>
	/// <param name="iIsAttacked"></param>
	public void SetAttacked(bool iIsAttacked) {
		mIsAttacked = iIsAttacked;
	}
	/// <summary>
	/// 攻撃済みか取得.
	/// </summary>
	/// <returns></returns>
	public bool IsAttacked() {
		return mIsAttacked;
	}
	/// <summary>
	/// 遠距離攻撃か設定.
	/// </summary>
	/// <param name="iIs"></param>
	public void SetDistance(bool iIs) {
		mIsDistance = iIs;
	}
	/// <summary>
	/// 攻撃アニメーションを取得.
	/// </summary>
	/// <returns></returns>
	public string GetAttackMotion() {
		return mIsDistance ? "attack1" : "attack";
	}
	/// <summary>
	/// 攻撃時間を取得.
	/// </summary>
	/// <returns></returns>
	public float GetAttackTime() {
		return mIsDistance ? DistanceAttackTime : AttackTime;
	}
	/// <summary>
	/// 攻撃速度を取得.
	/// </summary>
	/// <returns></returns>
	public float GetAttackSpan() {
		return mIsDistance ? DistanceAttackSpan : AttackSpan;
	}
	/// <summary>
	/// 倒れているか.
	/// </summary>
	/// <returns></returns>
	public bool IsDead() {
		return mIsDead;
	}
	/// <summary>
	/// 設定.
	/// </summary>
	/// <param name="iEnemy"></param>
	public void Setup(Enemy iEnemy) {
		mEnemy = iEnemy;
		mSpeed = mEnemy.Speed;
		mMaxHP = mEnemy.HP;
		mHP = mMaxHP;
		mHPRate = 1.0f;
		mIsDead = false;
		StageCorrection correction = StageCorrections.GetCurrentStageCorrection();
		if(correction != null) {
			mSpeed = correction.GetSpeed(mEnemy.Speed);
			mMaxHP = correction.GetHP(mEnemy.HP);
			mHP = mMaxHP;
			// The correction is added to the serialized resist value, so each Setup call adds it
			// once more.
			KnockBackResist += correction.KnobackResist;
			// Only enemies with ID 4 or 7 get this extra multiplier, applied on top of the
			// corrected speed.
			if(iEnemy.ID == 4 || iEnemy.ID == 7) {
				mSpeed = mSpeed * correction.GetExtraSpeedGainRate();
			}
		}
		// Must follow the assignment of mEnemy, since SetRange clamps with its MinRange and
		// MaxRange. Enemies start at their farthest allowed range.
		SetRange(mEnemy.MaxRange);
		// Captured once here. Line-step actions rotate relative to this value.
		mBaseRotation = mTransform.localRotation;
		// A new gauge is created and parented under HPLocator on every Setup call.
		Transform enemyHP = (Transform)Instantiate(Enemies.GetEnemyHP());
		enemyHP.parent = HPLocator;
		enemyHP.localPosition = Vector3.zero;
		mEnemyHP = enemyHP.GetComponent<EnemyHP>();
	}
	/// <summary>
	/// ダメージが有効か.
	/// </summary>
	/// <returns></returns>
	public bool IsEnableDamage() {
		// Dead enemies, and enemies farther than DAMAGE_DISTANCE, reject both damage and
		// disorders.
		if(mHP == 0) {
			return false;
		}
		if(mDistance > Game.DAMAGE_DISTANCE) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// ダメージを与える.
	/// </summary>
	/// <param name="iDamage"></param>
	/// <returns></returns>
	public bool Damage(int iDamage, float iKnockBackSpeed) {
		if(IsEnableDamage() == false) {
			return false;
		}
		// HP floors at 0. mMaxHP is nonzero here because mHP > 0 passed the check above and never
		// exceeds it. For example, 30 / 120 gives a rate of 0.25.
		mHP = Mathf.Max(mHP - iDamage, 0);
		mHPRate = (float)mHP / mMaxHP;
		//スライダー変更
		mEnemyHP.Set(mHPRate);
		if(mHP > 0) {
			// Resist is subtracted and the result floored at 0. For example, speed 5 with resist 2
			// gives 3. A zero speed still sets the flag, and Update clears it on the next moving
			// frame.
			mKnockBackSpeed = iKnockBackSpeed - KnockBackResist;
			if(mKnockBackSpeed < 0.0f) {
				mKnockBackSpeed = 0.0f;
			}
			mIsKnockBack = true;
		} else {
				// Clearing the disorders stops burn ticks and removes the stop shake and the
				// slowdown. Clearing mBurnSeconds also lets Update destroy the burn effect.
				mIsDead = true;
				mStopSeconds = 0.0f;
				mSlowSeconds = 0.0f;
				mBurnSeconds = 0.0f;
				ChangeAction(EnemyAction.DETH);
				EffectPool.GenerateDethEffect(mTransform.position, mEnemy.ID);
				SoundPool.Play("28_EnemyDeath");
				PointPool.PushPoint(ScorePoint);
				ComboNumber.Add();
				if(mActiveDistanceAttack != null) {
					Destroy(mActiveDistanceAttack);
				}
		}
		// The AI is notified on both non-lethal and lethal hits.
		mAI.OnDamage();
		return true;
	}
	/// <summary>
	/// 速度を加算.
	/// </summary>
	/// <param name="deltaSpeed">Delta speed.</param>
	public float AddSpeed(float deltaSpeed){
		mSpeed += deltaSpeed;
		return mSpeed;
	}
	/// <summary>
	/// 停止か.
	/// </summary>
	/// <returns></returns>
	public bool IsDisorder_Stop() {
		return mStopSeconds > 0.0f;
	}
	/// <summary>
	/// 減速か.
	/// </summary>
	/// <returns></returns>
	public bool IsDisorder_Slow() {
		return mSlowSeconds > 0.0f;
	}
	/// <summary>
	/// 炎上か.
	/// </summary>
	/// <returns></returns>
	public bool IsDisorder_Burn() {
		return mBurnSeconds > 0.0f;
	}
	/// <summary>
	/// 停止させる.
	/// </summary>
	/// <param name="iSeconds"></param>
	public void Disorder_Stop(float iSeconds) {
		if(IsEnableDamage() == false) {
			return;
		}
		// Reapplying replaces the remaining time rather than adding to it.
		mStopSeconds = iSeconds;
	}
	/// <summary>
	/// 減速させる.
	/// </summary>
	public void Disorder_Slow(float iRate, float iSeconds) {
		if(IsEnableDamage() == false) {
			return;
		}
		mSlowRate = iRate;
		mSlowSeconds = iSeconds;
	}
	/// <summary>
	/// 炎上させる.
	/// </summary>
	public void Disorder_Burn(int iDamage, float iSeconds) {
		if(IsEnableDamage() == false) {
			return;
		}
		mBurnDamage = iDamage;
		mBurnSeconds = iSeconds;
		// Resetting the tick timer delays the first burn tick by a full BURN_DAMAGE_SPAN. The
		// effect is created only once and reused while it exists.
		mBurnDamageSeconds = 0.0f;
		if(mBurnEffect == null) {
			Transform burnEffect = Enemies.GetBurnEffect();
			mBurnEffect = (Transform)Instantiate(burnEffect);
			mBurnEffect.parent = mTransform;
			mBurnEffect.localPosition = Vector3.zero;
			mBurnEffect.localRotation = Quaternion.identity;
			mBurnEffect.localScale = burnEffect.localScale;
		}
	}
	/// <summary>
	/// 定位範囲を設定.
	/// </summary>
	/// <param name="iRange"></param>
	public void SetRange(float iRange) {
		mRange = Mathf.Clamp(iRange, mEnemy.MinRange, mEnemy.MaxRange);
	}
	/// <summary>
	/// 攻撃.
	/// </summary>
	public void Attack() {
		if(mIsDistance) {
			// The bullet is kept in mActiveDistanceAttack so that death can destroy it. A melee
			// attack instead damages the player at once.
			GameObject body = EL_ObjectPool<EffectPool>.Generate(DistanceAttack, mTransform.position, mTransform.rotation);
			EnemyBulletController controller = body.GetComponent<EnemyBulletController>();
			controller.Setup(mEnemy.Attack);
			mActiveDistanceAttack = body;
		} else {
			Player.AddHP(-mEnemy.Attack);
			SoundPool.Play("27_EnemyBulletHit");
			EL_CameraQuake cameraQuake = Camera.main.GetComponent<EL_CameraQuake>();
			cameraQuake.Quake(0.2f);
			if(GameData.GetUseVIBE()) {
				iPhoneUtils.Vibrate();
			}
		}
		// The cooldown uses the span of whichever attack type was just used.
		mAttackDelay = GetAttackSpan();
		mIsAttacked = true;
	}
	/// <summary>
	/// ライン上の位置を設定.
	/// </summary>
	/// <param name="iPosition"></param>
	public void SetLinePosition(Vector3 iPosition) {
		mLinePosition = iPosition;
	}
	/// <summary>
	/// 速度を設定.
	/// </summary>
	/// <param name="iVelocity"></param>
	public void SetVelocity(float iVelocity) {
		mVelocity = iVelocity;
	}
	/// <summary>
	/// 速度を取得.
	/// </summary>
	/// <returns></returns>
	public float GetVelocity(){
		return mVelocity;
	}
	/// <summary>
	/// 高さ速度を設定.
	/// </summary>
	/// <param name="iVelocity"></param>
	public void SetUpVelocity(float iVelocity) {
		mUpVelocity = iVelocity;
	}
	public float GetUpVelocity(){
		return mUpVelocity;
	}
	
	/// <summary>
	/// 正弦波の振幅を設定.
	/// </summary>
	/// <param name="iAmplitude"></param>
	public void SetSineAmplitude(float iAmplitude) {
		mSineAmplitude = iAmplitude;
	}
	/// <summary>
	/// 正弦波の振幅を取得.
	/// </summary>
	/// <returns></returns>
	public float GetSineAmplitude() {
		return mSineAmplitude;
	}
	/// <summary>
	/// 正弦波角度を設定.
	/// </summary>
	/// <param name="iAngle"></param>
	public void SetSineAngle(float iAngle) {
		mSineAngle = iAngle;
	}
	/// <summary>
	/// 正弦波角度を取得.
	/// </summary>
	/// <returns></returns>
	public float GetSineAngle() {
		return mSineAngle;
	}
	/// <summary>
	/// 正弦波角度速度を設定.
	/// </summary>
	/// <param name="iVelocity"></param>
	public void SetSineAngleVelocity(float iVelocity) {
		mSineAngleVelocity = iVelocity;
	}
	/// <summary>
	/// Vector3を設定.
	/// </summary>
	/// <param name="iVector3"></param>
	public void SetVector3(Vector3 iVector3) {
		mVector3 = iVector3;
	}
	/// <summary>
	/// Vector3を取得.
	/// </summary>
	/// <returns></returns>
	public Vector3 GetVector3() {
		return mVector3;
	}
	/// <summary>
	/// 移動サウンドを設定.
	/// </summary>
	/// <param name="iIsSound"></param>
	public void SetMoveSound(bool iIsSound) {
		mIsMoveSound = iIsSound;
		if(mIsMoveSound) {
			// Resetting the timer to 0 makes the sound play on the next frame that is not stopped.
			mMoveSeconds = 0.0f;
		}
	}
	/// <summary>
	/// モーション実行.
	/// </summary>
	/// <param name="iName"></param>
	public void SetMotion(string iName) {
		SetMotion(iName, MOTION_FADE_TIME);
	}
	/// <summary>
	/// モーション実行.
	/// </summary>
	/// <param name="iName"></param>
	/// <param name="iFadeTime"></param>
	public void SetMotion(string iName, float iFadeTime) {
		// mAnimation stays null until Start, so motion calls made before then do nothing.
		if(mAnimation == null) {
			return;
		}
		mAnimation.CrossFade(iName, iFadeTime);
	}
	/// <summary>
	/// モーション再生中か.
	/// </summary>
	/// <param name="iName"></param>
	/// <returns></returns>
	public bool IsPlayMotion(string iName) {
		if(mAnimation == null) {
			return false;
		}
		return mAnimation.IsPlaying(iName);
	}
	/// <summary>
	/// モーション時間を取得.
	/// </summary>
	/// <param name="iName"></param>
	/// <returns></returns>
	public float GetMotionTime(string iName) {
		AnimationState state = GetAnimationState(iName);
		if(state != null) {
			return state.time;
		}
		return 0.0f;
	}
	/// <summary>
	/// アクションを変更.
	/// </summary>
	/// <param name="iAction"></param>
	public void ChangeAction(EnemyAction iAction) {
		// Requesting the current action is ignored. Enter is not rerun, and the action timer keeps
		// counting.
		if(iAction != mFSM.GetCurrentState()) {
			mFSM.ChangeState(iAction);
			mActionSeconds = 0.0f;
		}
	}
	/// <summary>
	/// モーションを取得.
	/// </summary>
	/// <param name="iName"></param>
	/// <returns></returns>
	private AnimationState GetAnimationState(string iName) {
		if(mAnimation != null) {
			foreach(AnimationState state in mAnimation) {
				if(state.name == iName) {
					return state;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 起動時処理.
	/// </summary>
	private void Awake() {
		mTransform = transform;
		mFrameAnimation = GetComponent<EL_FrameAnimation>();
		// The Animation is looked up in Start instead of here.
		mAnimation = null;
		// The state instances are static and shared by every enemy, so per-enemy data must live on
		// this controller.
		mFSM = new EL_FSM2<EnemyAction, EnemyController>(this, GetActionMap());
		mAI = GetComponent<EnemyAI>();
		mTimeStep = 0.0f;
		mActionSeconds = 0.0f;
		mBaseRotation = Quaternion.identity;
		mLinePosition = mTransform.position;
		mSineAmplitude = 0.2f;
		mSineAngle = 0.0f;
		mSineAngleVelocity = 0.0f;
		mEnemy = null;
		mEnemyHP = null;
		mSpeed = 0.0f;
		mHP = 0;
		mMaxHP = 0;
		mHPRate = 0.0f;
		mRange = 0.0f;
		mSide = 0.0f;
		mHeight = 0.0f;
		// Enemies begin at GROUND_DISTANCE until Update pulls them toward mRange.
		mDistance = Game.GROUND_DISTANCE;
		mVelocity = 0.0f;
		mUpVelocity = 0.0f;
		mIsKnockBack = false;
		mKnockBackSpeed = 0.0f;
		mAttackDelay = 0.0f;
		mIsAttacked = false;
		mIsDistance = false;
		mSeconds = 0.0f;
		mIsMoveSound = false;
		mMoveSeconds = 0.0f;
		mStopSeconds = 0.0f;
		mSlowRate = 0.0f;
		mSlowSeconds = 0.0f;
		mBurnDamage = 0;
		mBurnSeconds = 0.0f;
		mBurnDamageSeconds = 0.0f;
		mBurnEffect = null;
		// Places the object at its computed position immediately, before the first Update.
		UpdateTransform();
	}
	/// <summary>
	/// 開始時処理.
	/// </summary>
	private void Start() {
		mAnimation = GetComponentInChildren<Animation>();
		mFrameAnimation.Setup(mAnimation);
		ChangeAction(EnemyAction.IDLE);
	}
	/// <summary>
	/// 移動処理.
	/// </summary>
	private void Update() {
		if(GameManager.IsPause()) {
			return;
		}

		// Nothing moves or ticks until Setup has supplied enemy data.
		if(mEnemy == null) {
			return;
		}

		// timeStep is unscaled and drives burn ticks, knockback, gravity, the move sound and the
		// disorder timers. mTimeStep is scaled by the slow rate and drives actions, forward
		// motion, sway and the attack cooldown.
		float timeStep = GameManager.GetTimeStep();
		mTimeStep = timeStep;
		if(IsDisorder_Slow()) {
			mTimeStep *= mSlowRate;
		}
		// Stop freezes the animation, and slow plays it at mSlowRate. Stop takes priority.
		mFrameAnimation.SetSpeed(IsDisorder_Stop() ? 0.0f : IsDisorder_Slow() ? mSlowRate : 1.0f);

		if(IsDisorder_Burn()) {
			// The loop runs several ticks if a long frame carried the timer past more than one
			// span. If a tick kills the enemy, the remaining ticks are rejected by IsEnableDamage.
			while(mBurnDamageSeconds >= BURN_DAMAGE_SPAN) {
				Damage(mBurnDamage, mKnockBackSpeed);
				mBurnDamageSeconds -= BURN_DAMAGE_SPAN;
			}
			mBurnDamageSeconds += timeStep;
		} else if(mBurnEffect != null) {
			Destroy(mBurnEffect.gameObject);
			mBurnEffect = null;
		}

		// While stopped, actions, movement and the attack cooldown all pause, but the disorder
		// timers below still run.
		if(IsDisorder_Stop() == false) {
			mFSM.Execute();
			mActionSeconds += mTimeStep;
			float distance = mVelocity * mTimeStep;
			if(mIsKnockBack) {
				// Knockback replaces forward motion and pushes the enemy back using the unscaled
				// step. Speed drops by 10% per frame, for example 10, 9, 8.1, and knockback ends
				// once the speed is at or below 1.
				distance = -mKnockBackSpeed * timeStep;
				mSineAngleVelocity = 0.0f;
				mKnockBackSpeed -= mKnockBackSpeed * KNOCK_BACK_FRICTION;
				if(mKnockBackSpeed <= KNOCK_BACK_SPEED_MIN) {
					mKnockBackSpeed = 0.0f;
					mIsKnockBack = false;
				}
			}
			// Distance never goes below mRange. An enemy that arrives lands exactly on mRange,
			// which is what makes the equality test in IsAttackRange hold.
			mDistance = Mathf.Max(mDistance - distance, mRange);
			mHeight = Mathf.Max(mHeight + mUpVelocity * mTimeStep, 0.0f);
			mSineAngle += mSineAngleVelocity * mTimeStep;
			mSide = Mathf.Sin(mSineAngle) * mSineAmplitude;
			// Height is updated with the current velocity before this check. An upward velocity
			// set by an action therefore lifts the enemy before being zeroed on the ground.
			if(mHeight == 0.0f) {
				mUpVelocity = 0.0f;
			} else {
				mUpVelocity += GRAVITY * timeStep;
			}
			// Floored at exactly 0 so that IsAttackable can compare with ==.
			mAttackDelay = Mathf.Max(mAttackDelay - mTimeStep, 0.0f);
			if(mIsMoveSound) {
				mMoveSeconds-= timeStep;
				if(mMoveSeconds <= 0.0f) {
					SoundPool.Play(MoveSound);
					// If MoveSoundSpan is 0, the sound plays on every frame.
					mMoveSeconds = MoveSoundSpan;
				}
			}
		}
		// Runs even while stopped so that the stop shake stays visible.
		UpdateTransform();
		mStopSeconds = Mathf.Max(mStopSeconds - timeStep, 0.0f);
		mSlowSeconds = Mathf.Max(mSlowSeconds - timeStep, 0.0f);
		mBurnSeconds = Mathf.Max(mBurnSeconds - timeStep, 0.0f);
		mSeconds += timeStep;
	}
	/// <summary>
	/// Transformを更新.
	/// </summary>
	private void UpdateTransform() {
		Vector3 position = mLinePosition;
		position.x += mSide;
		position.y += mHeight;
		if(IsDisorder_Stop()) {
			// The shake has an amplitude of 0.02 and uses sin(t·30π), which gives 15 cycles per
			// second.
			position.x += 0.02f * Mathf.Sin(mSeconds * Mathf.PI * 30.0f);
		}
		// Depth is applied along the slope rotation, and the side and height offsets are added on
		// top.
		mTransform.position = position + Game.GROUND_SLOPE_ROTATION * (Vector3.forward * mDistance);
	}
	/// <summary>
	/// アクションマップを取得.
	/// </summary>
	/// <returns></returns>
	private static Dictionary<EnemyAction, EL_FSMState2<EnemyAction, EnemyController>> GetActionMap() {
		// Built lazily on the first Awake and shared by all later enemies.
		if(sActionMap == null) {
			sActionMap = new Dictionary<EnemyAction, EL_FSMState2<EnemyAction, EnemyController>>();
			sActionMap.Add(EnemyAction.IDLE, new EnemyAction_Idle());
			sActionMap.Add(EnemyAction.INVATION, new EnemyAction_Invation());
			sActionMap.Add(EnemyAction.INVATION_CURVE, new EnemyAction_InvationCurve());
			sActionMap.Add(EnemyAction.INVATION_JUMP, new EnemyAction_InvationJump());
			sActionMap.Add(EnemyAction.INVATION_LINE_STEP, new EnemyAction_InvationLineStep());
			sActionMap.Add(EnemyAction.INVATION_SLIDE, new EnemyAction_InvationSlide());
			sActionMap.Add(EnemyAction.LINE_STEP, new EnemyAction_LineStep());
			sActionMap.Add(EnemyAction.ATTACK, new EnemyAction_Attack());
			sActionMap.Add(EnemyAction.BURST_ATTACK, new EnemyAction_BurstAttack());
			sActionMap.Add(EnemyAction.DETH, new EnemyAction_Deth());
			sActionMap.Add(EnemyAction.BACK, new EnemyAction_Back());
			sActionMap.Add(EnemyAction.BACK_LINE_STEP, new EnemyAction_BackLineStep());
			sActionMap.Add(EnemyAction.BACK_CURVE, new EnemyAction_BackCurve());
		}
		return sActionMap;
	}
}
