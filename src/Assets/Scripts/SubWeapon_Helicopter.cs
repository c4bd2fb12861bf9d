/*
 * Flies a helicopter under constant acceleration and, after HelicopterSeconds, drops a MissileSet
 * by MissileCount grid of SubWeapon_Missile objects one at a time, every MissileSeconds. Once the
 * last missile is dropped, it waits until every one has destroyed itself and then destroys this
 * object. mSeconds first times the flight delay and is then reused as the drop interval.
 */
using UnityEngine;

public class SubWeapon_Helicopter : MonoBehaviour {

	public Transform Helicopter = null;
	public string HelicopterSound = null;
	public Vector3 HelicopterScale = Vector3.one;
	public Vector3 HelicopterPosition = Vector3.zero;
	public Vector3 HelicopterVelocity = Vector3.zero;
	public Vector3 HelicopterAccelerate = new Vector3(0, 9.8f, 0);
	public float HelicopterSeconds = 0.85f;

	public Transform Missile = null;
	public int MissileAttack = 200;
	public float MissileRange = 4.25f;
	public int MissileCount = 5;
	public int MissileSet = 5;
	public int MissileSetSpanX = 2;
	public int MissileSetSpanZ = -2;
	public float MissileSeconds = 0.6f;
	public GameObject ExplosionParticle1 = null;
	public GameObject ExplosionParticle2 = null;
	
	// カットインエフェクト
	public GameObject CutinEffect = null;
	GameObject mCutinEffect = null;
	Animation mCutinAnimation = null;
	
	// 独自
	EL_ObjectLinker mObjectLinker = null;
	EL_FrameAnimation mFrameAnimation = null;
	Transform mHelicopter = null;
	Transform[] mMissiles = null;
	int mMissileCount = 0;
	bool mIsAttack = false;
	float mSeconds = 0;
	GameObject mHeliParticle = null;
	
	void Awake() {
		mObjectLinker = GetComponent<EL_ObjectLinker>();
		mFrameAnimation = GetComponent<EL_FrameAnimation>();
		mHelicopter = null;
		// The array is sized from the inspector values as they stand at Awake, one slot per
		// missile in the grid.
		mMissiles = new Transform[MissileCount * MissileSet];
		mMissileCount = 0;
		mIsAttack = false;
		mSeconds = 0;
	}

	void Start() {

		Transform thisTransform = transform;
        Vector3 thisPosition = thisTransform.position;

		Vector3 heliPosition = thisPosition;
		heliPosition.y = 0;
		heliPosition.z = 0;

		thisTransform.position = heliPosition;

        // ヘリコプターの生成
        mObjectLinker.Object = Helicopter;
        mHelicopter = mObjectLinker.Create();
        mHelicopter.parent = transform;
		mHelicopter.localPosition = HelicopterPosition;
		mHelicopter.localRotation = Quaternion.identity;
        mHelicopter.localScale = HelicopterScale;

		heliPosition = mHelicopter.position;
        thisTransform.position = thisPosition;
        mHelicopter.position = heliPosition;
		
		HelicopterPosition = mHelicopter.localPosition; 
		
        mFrameAnimation.Setup(mHelicopter.GetComponent<Animation>());

		SoundPool.Play( HelicopterSound );
		
		// カットインエフェクトの表示
		EffectPool.GenerateUseSubWeaponCutin( 4 );
	}

	void Update() {

        float timeStep = GameManager.GetTimeStep();

		// ヘリ移動処理
        if (mHelicopter != null) {

            // 加速しながら移動する
            HelicopterVelocity += (HelicopterAccelerate * timeStep);
			HelicopterPosition += HelicopterVelocity * timeStep;
			mHelicopter.localPosition = HelicopterPosition;

            if (mIsAttack == false && mSeconds >= HelicopterSeconds) {
				// Priming mSeconds to MissileSeconds makes the first missile drop on this same
				// frame.
				mSeconds = MissileSeconds;
				mIsAttack = true;
            }
        }

        // ミサイル投下
		if (mIsAttack) {
			int count = MissileSet * MissileCount;

			// 段につき数制限ありの投下処理
			if (mMissileCount < count) {

				// mSeconds is reset after each drop, so at most one missile spawns per frame while
				// MissileSeconds is above 0.
				while (mMissileCount < count && mSeconds >= MissileSeconds) {
					int set = mMissileCount / MissileCount;
					int setIndex = mMissileCount % MissileCount;

					Vector3 pos = Vector3.zero;
					// Centres the grid on the origin. With the defaults (span 2, count 5) columns
					// fall at x = -4, -2, 0, 2, 4, and rows, with span -2 over 5 sets, at z = 4,
					// 2, 0, -2, -4.
					pos.x = MissileSetSpanX * setIndex - MissileSetSpanX * (MissileCount - 1) * 0.5f;
					pos.z = MissileSetSpanZ * set - MissileSetSpanZ * (MissileSet - 1) * 0.5f;

					mObjectLinker.Object = Missile;
					mMissiles[mMissileCount] = mObjectLinker.Create();
				    mMissiles[mMissileCount].localPosition = pos;
				    mMissiles[mMissileCount].localRotation = Quaternion.identity;

				    SubWeapon_Missile component = mMissiles[mMissileCount].GetComponent<SubWeapon_Missile>();
				    component.Setup( MissileAttack, MissileRange, mHelicopter.position + Vector3.forward );
					// Even and odd drops alternate between the two explosion particles.
					component.ExplosionParticle = ((mMissileCount % 2 == 0)) ? ExplosionParticle1 : ExplosionParticle2;

					pos.x += MissileSetSpanX;

					++mMissileCount;

					mSeconds = 0;
				}

			// 投下済みミサイルの存在チェック
			} else {
				bool hasMissile = false;
				// Each missile destroys its own object after exploding, and a destroyed Unity
				// object compares equal to null. The loop therefore finds a non-null entry only
				// while some missile still exists.
				foreach (Transform missile in mMissiles) {
					if (missile != null) {
						hasMissile = true;
						break;
					}
				}

                if (hasMissile == false) {
                    Destroy(gameObject);
                }
			}
		}
		mSeconds += timeStep;
	}
}
