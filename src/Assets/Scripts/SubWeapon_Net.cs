/*
 * Throws a net from the player's side to this object, growing it from zero to NetScale along an
 * arc. On landing it swaps the net for an explosion that enables the trigger for about 0.3
 * seconds, stopping each enemy that enters for StopSeconds. mNet and mExplosion mark the two
 * phases, and mSeconds is reset at the switch. The object destroys itself ExplosionSeconds after
 * landing.
 */
using UnityEngine;

public class SubWeapon_Net : MonoBehaviour {

    public float StopSeconds = 2;

    // 網
    public Transform Net = null;
    public Vector3 NetScale = Vector3.one;
    public float NetSeconds = 0.5f;
    
    // 爆発
    public Transform Explosion = null;
    public Vector3 ExplosionScale = Vector3.one;
    public float ExplosionSeconds = 2;
    
    public string Sound = null;
    public GameObject ExplosionParticle = null;

    // カットインエフェクト
    public GameObject CutinEffect = null;
    GameObject mCutinEffect = null;
    Animation mCutinAnimation = null;

    // 独自
    EL_ObjectLinker mObjectLinker = null;
    EL_FrameAnimation mFrameAnimation = null;
    Collider mCollider = null;
    Vector3 mPosition = Vector3.zero;
    Vector3 mThrowPosition = Vector3.zero;
    Transform mNet = null;
    Transform mExplosion  = null;
    float mSeconds = 0;
    /// <summary>
    /// Remaining time of the stop trigger; it goes negative after the window and keeps the collider
    /// off.
    /// </summary>
    float mAttackSeconds = 0;

    void Awake() {
        mObjectLinker = GetComponent<EL_ObjectLinker>();
        mFrameAnimation = GetComponent<EL_FrameAnimation>();
        mCollider = GetComponent<Collider>();
        mPosition = transform.position;
        mNet = null;
        mThrowPosition = Vector3.zero;
        mExplosion = null;
        mSeconds = 0;
        mAttackSeconds = 0;
        mCollider.enabled = false;
    }

    void Start() {

        // プレーヤーの位置から投げる位置を設定する
        Vector3 temp = Player.GetController().transform.position - mPosition;
        mThrowPosition.x = temp.x;
        temp.x = 0;
        // x is kept, and the y and z difference fold into a signed z distance with the sign of the
        // z difference.
        mThrowPosition.z = (temp.z > 0) ? temp.magnitude : -temp.magnitude;
        mThrowPosition.y = 0;

        mObjectLinker.Object = Net;
        mNet = mObjectLinker.Create();
        mNet.parent = transform;
        mNet.localPosition = mThrowPosition;
        mNet.localScale = NetScale;

        mFrameAnimation.Setup(mNet.GetComponent<Animation>());

		SoundPool.Play( Sound );
		
		// カットインエフェクトの表示
		EffectPool.GenerateUseSubWeaponCutin( 1 );
    }

    void Update() {
        
		// 攻撃判定コリジョン　無効化
		if (mAttackSeconds <= 0) {
			mCollider.enabled = false;
		}
		
        // 網投下中
        if (mNet != null) {
            if ( mSeconds < NetSeconds ) {
                // The net flies from the throw offset to the local origin. At rate 0.5 it is
                // halfway in x and z, at height 1.04, and half its full scale.
                float rate = mSeconds / NetSeconds;
                Vector3 delta = mThrowPosition;
                delta.x *= (1 - rate);
                delta.y = 0.04f + Mathf.Sin(Mathf.PI * rate);
                delta.z *= (1 - rate);
                mNet.localPosition = delta;
                mNet.localScale = NetScale * rate;
            } else {
                mObjectLinker.Object = Explosion;
                mExplosion = mObjectLinker.Create();
                mExplosion.parent = transform;
                mExplosion.localPosition = Vector3.zero;
                mExplosion.localRotation = Quaternion.Euler(0, 180, 0);
                mExplosion.localScale = ExplosionScale;
                mFrameAnimation.Setup(mExplosion.GetComponent<Animation>());
                mSeconds = 0;
				// Enabling the trigger here and disabling it in a later Update gives a short
				// window in which OnTriggerEnter can fire.
				mCollider.enabled = true;
				mAttackSeconds = 0.3f;
				
				if (ExplosionParticle != null) {
					GameObject particle = (GameObject)Object.Instantiate(ExplosionParticle);
					particle.gameObject.transform.parent = mExplosion.transform;
					particle.gameObject.transform.localPosition = Vector3.zero;
					particle.particleEmitter.Emit();
				}
				
                mNet = null;
            }
        }

        // 網爆発中
        if (mExplosion != null) {
            if (mSeconds >= ExplosionSeconds) {
                Destroy(gameObject);
            }
        }
        mSeconds += GameManager.GetTimeStep();
		mAttackSeconds -= GameManager.GetTimeStep();
    }

    // 当たり判定
    void OnTriggerEnter(Collider ioCollider) {
        EnemyController enemy = ioCollider.gameObject.GetComponent<EnemyController>();
        if (enemy == null) {
            return;
        }
        enemy.Disorder_Stop(StopSeconds);
    }
}
