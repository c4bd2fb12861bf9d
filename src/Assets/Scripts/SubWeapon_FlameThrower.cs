/*
 * Throws a flamethrower object from the player's side to a fixed local point. It then spawns a
 * flame built from a chain of trigger spheres that damages, slows and burns enemies, and finally
 * shrinks the flame and destroys the whole object. Awake adds two frame animators, and Start
 * computes the throw offset and creates the thrower. Update runs phases keyed on which fields are
 * still set: a non-null mFlameThrower means flight, then a non-null mFlameAnimation means burning,
 * then only the timer runs while FlameEnd finishes. mSeconds is shared by every phase and by
 * OnTriggerEnter, and is reset to 0 at each phase change.
 */
using UnityEngine;
using System.Collections;

public class SubWeapon_FlameThrower : MonoBehaviour {

    public float SlowRate = 0.3f;
    public float SlowSeconds = 1;
    /// <summary>
    /// Full hit damage at the start of the flame phase, also passed on as the burn amount;
    /// OnTriggerEnter scales the hit part down as mSeconds grows.
    /// </summary>
    public int FrameDamage = 3;
    public float FrameDamageSeconds = 0.2f;

    // 火炎放射器
    public Transform FlameThrower = null;
    public Vector3 FlameThrowerPosition = Vector3.zero;
    public Vector3 FlameThrowerScale = Vector3.one;
    public float FlameThrowerSeconds = 1;
    
    // 炎
    public Transform Flame = null;
    public string FlameSound = null;
    public Vector3 FlamePosition = Vector3.zero;
    public Vector3 FlameScale = Vector3.one;
    public float FlameSeconds = 0.85f;
    public GameObject ExplosionParticle = null;

    // カットインエフェクト
    public GameObject CutinEffect = null;
    GameObject mCutinEffect = null;
    Animation mCutinAnimation = null;

    // 独自
    EL_ObjectLinker mObjectLinker = null;
    /// <summary>
    /// Holds the spawn world position until Start, then FlameThrowerPosition, the local point the
    /// thrower flies toward.
    /// </summary>
    Vector3 mPosition = Vector3.zero;
    Vector3 mThrowPosition = Vector3.zero;
    Transform mFlameThrower = null;
    EL_FrameAnimation mFlameThrowerAnimation = null;
    Transform mFlame = null;
    GameObject mFlameSound = null;
    EL_FrameAnimation mFlameAnimation = null;
    /// <summary>
    /// Timer of the current phase, advanced by GameManager's time step at the end of each Update.
    /// </summary>
    float mSeconds = 0;

    void Awake() {
        mObjectLinker = GetComponent<EL_ObjectLinker>();
        mPosition = transform.position;
        mThrowPosition = Vector3.zero;
        mFlameThrower = null;
        // Two separate animators are added here, one for the thrower and one for the flame;
        // mFlameAnimation later doubles as the burning-phase flag.
        mFlameThrowerAnimation = gameObject.AddComponent<EL_FrameAnimation>();
        mFlame = null;
        mFlameAnimation = gameObject.AddComponent<EL_FrameAnimation>();
        mSeconds = 0;
    }

    void Start() {

        // プレーヤーの位置から投げる位置を設定する
        Vector3 temp = Player.GetController().transform.position - mPosition;
        mThrowPosition.x = temp.x;
        temp.x = 0;
        mThrowPosition.z = (temp.z > 0) ? temp.magnitude : -temp.magnitude;
        mThrowPosition.y = 0;

        // 火炎放射器生成
        mPosition = FlameThrowerPosition;
        // Subtracting here keeps mPosition + mThrowPosition equal to the player offset, so the
        // thrower starts there and the flight shrinks only the difference.
        mThrowPosition -= mPosition;
        mObjectLinker.Object = FlameThrower;
        mFlameThrower = mObjectLinker.Create();
        mFlameThrower.parent = transform;
        mFlameThrower.localPosition = mPosition + mThrowPosition;
        mFlameThrower.localScale = FlameThrowerScale;
        mFlameThrowerAnimation.Setup(mFlameThrower.GetComponent<Animation>());

        // カットインエフェクトの表示
        EffectPool.GenerateUseSubWeaponCutin( 2 );
    }

    void Update() {

        // 火炎放射器
        if (mFlameThrower != null) {

            // 火炎放射器の移動処理
            if (mSeconds < FlameThrowerSeconds) {
                // With FlameThrowerSeconds 1 and mSeconds 0.5, rate is 0.5. The x and z offsets
                // are halved and y is sin(pi/2) = 1, the top of the arc; y replaces the offset's
                // own y.
                float rate = mSeconds / FlameThrowerSeconds;
                Vector3 delta = mThrowPosition;
                delta.x *= (1 - rate);
                delta.y = Mathf.Sin(Mathf.PI * rate);
                delta.z *= (1 - rate);
                mFlameThrower.localPosition = mPosition + delta;
                
            // 炎の生成
            } else {

                // 炎を生成
                mObjectLinker.Object = Flame;
                mFlame = mObjectLinker.Create();
                mFlame.parent = mFlameThrower;
                mFlame.localPosition = FlamePosition;
                mFlame.localRotation = Quaternion.Euler(new Vector3(0, 0, 25));
                // The flame starts at zero scale; FlameStart grows it to FlameScale.
                mFlame.localScale = Vector3.zero;

                float centerY = 0;
                float radius = 0.08f;

                // Builds ten trigger spheres whose radius grows by 0.08 each step, from 0.08 up to
                // 0.8. Their forward centres are the running sum of earlier radii: 0, 0.08, 0.24,
                // 0.48 and so on, giving a widening cone.
                for (int i = 0; i < 10; ++i) {
                
                    GameObject colliderObject = new GameObject();
                    // The tag and layer are copied from the root so the child colliders take part
                    // in the same collisions as this object.
                    colliderObject.tag = base.gameObject.tag;
                    colliderObject.layer = base.gameObject.layer;
                    Transform trans = colliderObject.transform;
                
                    trans.parent = mFlame;
                    trans.localPosition = Vector3.up * (radius - FlamePosition.y) + Vector3.forward * centerY;
                    trans.localRotation = Quaternion.identity;
                    trans.localScale = new Vector3(1, 1, 1);

                    SphereCollider c = colliderObject.AddComponent<SphereCollider>();
                    c.isTrigger = true;
                    c.radius = radius;
                    colliderObject.AddComponent<TriggerEventDispacher>().Setup(base.gameObject);

                    centerY += radius;
                    radius	+= 0.08f;
                }

                mFlameAnimation.Setup(mFlame.GetComponent<Animation>());

                if (ExplosionParticle != null) {
                    GameObject particle = (GameObject)Object.Instantiate(ExplosionParticle);
                    particle.gameObject.transform.parent = mFlameThrower.transform;
                    particle.gameObject.transform.localPosition = new Vector3(0, 0.5f, 1);
                    particle.particleEmitter.Emit();
                }

                mFlameSound = SoundPool.Play(FlameSound);
                StartCoroutine(FlameStart());

                // Clearing the thrower reference ends the flight phase, so the flame is created
                // only once.
                mFlameThrower = null;
                mSeconds = 0;
            }

        // 火炎放射中
        } else if (mFlameAnimation != null) {

            // 火炎の消滅処理
            if (mSeconds >= FlameSeconds) {
                StartCoroutine(FlameEnd());
                // Clearing the reference keeps FlameEnd from being started again on later frames.
                mFlameAnimation = null;
                mSeconds = 0;
            }
        }
        mSeconds += GameManager.GetTimeStep();
    }

    // 火炎の拡大
    IEnumerator FlameStart() {
        float seconds = 0;
        // Grows the flame linearly over 0.5 seconds of game time, then snaps it to the exact
        // FlameScale.
        while (seconds < 0.5f) {
            mFlame.localScale = Vector3.Lerp(Vector3.zero, FlameScale, seconds / 0.5f);
            seconds += GameManager.GetTimeStep();
            yield return 0;
        }
        mFlame.localScale = FlameScale;
    }

    // 火炎の縮小
    IEnumerator FlameEnd() {
        float seconds = 0;
        // Shrinks the flame and fades the flame sound's volume from 1 to 0 over 0.5 seconds, then
        // destroys the sound object and this whole object.
        while (seconds < 0.5f) {
            float rate = seconds / 0.5f;
            mFlame.localScale = Vector3.Lerp(FlameScale, Vector3.zero, rate);
            if(mFlameSound != null){
				mFlameSound.audio.volume = 1 - rate;
			}
            seconds += GameManager.GetTimeStep();
            yield return 0;
        }
        mFlame.localScale = Vector3.zero;
        Destroy(mFlameSound);
        Destroy(gameObject);
    }

    // 当たり判定
    void OnTriggerEnter(Collider ioCollider) {
        EnemyController enemy = ioCollider.gameObject.GetComponent<EnemyController>();
        if (enemy == null) {
            return;
        }
        // In the flame phase mSeconds counts from flame creation, so later hits deal less. With
        // FrameDamage 3 and FlameThrowerSeconds 1, a hit at 0.5 seconds deals (int)1.5 = 1; from
        // rate 0.9 on, (int)0.3 = 0. Slow and burn are still applied.
        float rate = mSeconds / FlameThrowerSeconds;
        if (rate > 0.9f) {
            rate = 0.9f;
        }
        int damage = (int)(FrameDamage * (1 - rate));
        enemy.Damage(damage, 0);
        enemy.Disorder_Slow(SlowRate, SlowSeconds);
        enemy.Disorder_Burn(FrameDamage, FrameDamageSeconds);
    }
}
