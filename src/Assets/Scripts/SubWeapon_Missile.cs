/*
 * Flies a missile model along a curved arc from a start point to this object's position, then
 * replaces it with an explosion that briefly enables a sphere trigger sized to the blast range.
 * Setup must be called after the object is placed, since it reads transform.position and creates
 * the model; until then Update only advances the timers. The object destroys itself
 * ExplosionSeconds after the blast.
 */
using UnityEngine;

public class SubWeapon_Missile : MonoBehaviour {

	public Transform Missile = null;
	public string MissileSound = null;
	public Vector3 MissileScale = Vector3.one;
	public float MissileSeconds = 0.5f;
	
	public Transform Explosion = null; 
	public string ExplosionSound = null;
	public Vector3 ExplosionScale = Vector3.one;
	public float ExplosionSeconds = 2;
	public GameObject ExplosionParticle = null;

    // 独自	
	EL_ObjectLinker mObjectLinker = null;
	EL_FrameAnimation mFrameAnimation = null;
	SphereCollider mCollider = null;
	Vector3 mPosition = Vector3.zero;
	Vector3 mThrowPosition = Vector3.zero;
    float mCurve = 0;
    Transform mMissile = null;
    Transform mExplosion  = null;
	float mAttack = 0;
	float mRange = 0;
	float mSeconds = 0;
	float mAttackSeconds = 0;
	
	void Awake() {
		mObjectLinker = GetComponent<EL_ObjectLinker>();
		mFrameAnimation = GetComponent<EL_FrameAnimation>();
		mCollider = GetComponent<SphereCollider>();
		mPosition = Vector3.zero;
		mThrowPosition = Vector3.zero;
		// Random sideways bow for this missile, added at the middle of the flight.
		mCurve = Random.Range( -0.5f, 0.5f );
		mMissile = null;
		mExplosion = null;
		mAttack = 0;
		mRange = 0;
		mSeconds = 0;
		mAttackSeconds = 0;
		mCollider.enabled = false;
	}
    
    public void Setup(float iAttack, float iRange, Vector3 iStartPoint) {

        mAttack = iAttack;
        mRange = iRange;

        mPosition = transform.position;

        // 爆発半径をコライダに反映
        mCollider.radius = mRange;

        // 発射位置をミサイルを飛ばす座標に変換
        Vector3 position = iStartPoint - mPosition;

        mThrowPosition.x = position.x;
        position.x = 0;

        Quaternion me = transform.rotation;
        Vector3 up = me * Vector3.up;
        Vector3 forward = me * Vector3.forward;

        up.Normalize();
        forward.Normalize();

        mThrowPosition.y = Vector3.Dot(up, position);
        mThrowPosition.z = Vector3.Dot(forward, position);

        if (Vector3.Cross(up, position).x > 0) {
            mThrowPosition.y *= -1;
        }
        if (Vector3.Cross(forward, position).x > 0) {
            mThrowPosition.z *= -1;
        }

        mObjectLinker.Object = Missile;
        mMissile = mObjectLinker.Create();
        mMissile.parent = transform;
        mMissile.localPosition = mThrowPosition;
        mMissile.localScale = MissileScale;

        mFrameAnimation.Setup(mMissile.GetComponent<Animation>());

		SoundPool.Play( MissileSound );
    }

	void Update() {
		
		// 攻撃判定コリジョン　無効化
		if (mAttackSeconds <= 0) {
			mCollider.enabled = false;
		}
		
		// 投下中
        if (mMissile != null) {
		    // 移動処理
		    if (mSeconds < MissileSeconds) {

			    // x and z shrink by cos(pi/2 * rate) while y falls linearly and gains a sin arc.
			    // At rate 0.5, x is about 0.707 of its start plus the full mCurve, and y is half
			    // its start plus 1.
			    float rate = mSeconds / MissileSeconds;
				float sin = Mathf.Sin( Mathf.PI * rate );
				float cos = Mathf.Cos( Mathf.PI * 0.5f * rate );
			
				Vector3 delta = mThrowPosition;
			    delta.x *= cos;
			
			    delta.y = (delta.y * (1 - rate)) + sin;
			    delta.z *= cos;
			    delta.x += (mCurve * sin);

				Vector3 pos = mMissile.position;
				mMissile.localPosition = delta;
				// Aiming past the new position along the step just taken points the missile along
				// its direction of travel.
				mMissile.LookAt(pos + (mMissile.position - pos) * 2);
            // 爆発生成
            } else {

				mObjectLinker.Object = Explosion;
				mExplosion = mObjectLinker.Create();
				mExplosion.parent = transform;
				mExplosion.localPosition = Vector3.zero;
                mExplosion.localRotation = Quaternion.Euler(0, 180, 0);
				// The blast visual is scaled by the range, so it matches the trigger radius set in
				// Setup.
				mExplosion.localScale = ExplosionScale * mRange;
				mFrameAnimation.Setup(mExplosion.GetComponent<Animation>());
				
				mSeconds = 0;
				
				if (ExplosionParticle != null) {
					GameObject particle = (GameObject)Object.Instantiate(ExplosionParticle);
					particle.gameObject.transform.parent = mExplosion.transform;
					particle.gameObject.transform.localPosition = Vector3.zero;
					particle.particleEmitter.Emit();
				}

				SoundPool.Play( ExplosionSound );

				mCollider.enabled = true;
				// The window counts down by the same time step as mSeconds, so the trigger stays
				// on for about 0.3 seconds of game time.
				mAttackSeconds = 0.3f;
				
				Destroy(mMissile.gameObject);
				mMissile = null;
			}
        }
		
		// 爆発エフェクト中
		if (mExplosion != null) {
			if (mSeconds >= ExplosionSeconds) {
			    Destroy(gameObject);
			}
		}
        mSeconds += GameManager.GetTimeStep();
		mAttackSeconds -= GameManager.GetTimeStep();
	}

	// 当たり判定
	void OnTriggerEnter( Collider ioCollider ) {
		EnemyController enemy = ioCollider.gameObject.GetComponent<EnemyController>();
		if (enemy == null) {
			return;
		}
		// Each enemy entering the trigger during the blast window takes the attack truncated to an
		// int; a non-enemy collider is ignored.
		enemy.Damage((int)mAttack, 0);
	}
}
