/*
 * Places a launch pad at the player's offset from the spawn point, then fires MissileCount
 * SubWeapon_Missile objects one per MissileSeconds. Each missile starts one unit above the pad.
 * When the last is fired, this object waits until every missile has destroyed itself and then
 * destroys itself too.
 */
using UnityEngine;

public class SubWeapon_LaunchPad : MonoBehaviour {
	
	public Transform LaunchPad = null;
	public Vector3 LaunchPadScale = Vector3.one;
	
	public Transform Missile = null;
	public float MissileSpread = 0.2f;
	public int MissileAttack = 500;
	public float MissileRange = 6;
	public int MissileCount = 15;
	public float MissileSeconds = 0.1f;
	public GameObject ExplosionParticle1 = null;
	public GameObject ExplosionParticle2 = null;

	// カットインエフェクト
	public GameObject CutinEffect = null;
	GameObject mCutinEffect = null;
	Animation mCutinAnimation = null;
	
	// 独自
	EL_ObjectLinker mObjectLinker = null;
	Vector3 mPosition = Vector3.zero;
	Transform mLaunchPad = null;
	Transform[] mMissiles = null;
	int mMissileCount = 0;
	float mSeconds = 0;
	
	void Awake() {
		mObjectLinker = GetComponent<EL_ObjectLinker>();
		mPosition = transform.position;
		mLaunchPad = null;
		mMissiles = new Transform[MissileCount];
		mMissileCount = 0;
		// Starting the timer at MissileSeconds lets the first missile fire on the first Update.
		mSeconds = MissileSeconds;
	}

	void Start() {
		
		// プレーヤーの位置からランチパッドの位置を設定する
        Vector3 temp = Player.GetController().transform.position - mPosition;
        Vector3 position = temp;
        temp.x = 0;
		position.y = 0;
        // Same folding as the other throw weapons: x is kept, and the y and z difference become a
        // signed z distance.
        position.z = (temp.z > 0) ? temp.magnitude : -temp.magnitude;
		
		mObjectLinker.Object = LaunchPad;
		mLaunchPad = mObjectLinker.Create();
		mLaunchPad.parent = transform;
		mLaunchPad.localPosition = position;
		mLaunchPad.localScale = LaunchPadScale;
		
		// カットインエフェクトの表示
		EffectPool.GenerateUseSubWeaponCutin( 3 );
	}

	void Update() {
		if (mMissileCount < MissileCount) {

			// ランチパッドからミサイルを生成する
			while (mMissileCount < MissileCount && mSeconds >= MissileSeconds) {

                // 拡散角度
                float increment = 120;
                // Each missile gets its own 120-degree sector, shifted by a random amount inside
                // it. For example, missile 1 lands between 120 and 240 degrees, so successive
                // missiles move around the circle by thirds.
                float angle = increment * mMissileCount;
                Quaternion q = Quaternion.Euler(0, angle + Random.Range( 0, increment ), 0);

                // ミサイル拡散
                Vector3 pos = (mMissileCount == 0) ? Vector3.zero : q * (Vector3.forward * MissileSpread);

                // ミサイルを生成する指定の処理
				mObjectLinker.Object = Missile;
				mMissiles[mMissileCount] = mObjectLinker.Create();
				mMissiles[mMissileCount].localPosition = pos;

				SubWeapon_Missile component = mMissiles[mMissileCount].GetComponent<SubWeapon_Missile>();
				component.Setup(MissileAttack, MissileRange, mLaunchPad.position + Vector3.up);
				component.ExplosionParticle = ((mMissileCount % 2 == 0)) ? ExplosionParticle1 : ExplosionParticle2;
				
				++mMissileCount;
				
				// Resetting to 0 limits firing to one missile per frame while MissileSeconds is
				// above 0.
				mSeconds = 0;
			}
		} else {

            // 投下済みミサイルの存在チェック
            bool hasMissile = false;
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
		mSeconds += GameManager.GetTimeStep();
	}
}
