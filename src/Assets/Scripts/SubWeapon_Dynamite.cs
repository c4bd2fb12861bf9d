/*
 * Thrown dynamite sub weapon. Start places a dynamite model at an offset derived from the player's
 * position. Update flies it in an arc to this object's position over DynamiteSeconds, then swaps
 * in an explosion, opens the trigger for about 0.3 seconds and destroys the whole object after
 * ExplosionSeconds. Enemies inside the trigger take damage that falls off linearly with distance
 * from the spawn point.
 */
using UnityEngine;


public class SubWeapon_Dynamite : MonoBehaviour
{
	public float Attack;
	public float Range;
	public float KnockBack;
	public Transform Dynamite;
	public Vector3 DynamiteScale;
	public float DynamiteSeconds;
	public Transform Explosion;
	public string ExplosionSound;
	public Vector3 ExplosionScale;
	public float ExplosionSeconds;
    public GameObject ExplosionParticle;
	public GameObject CutinEffect;
	private GameObject mCutinEffect;
	private Animation mCutinAnimation;


	private EL_ObjectLinker mObjectLinker;
	private EL_FrameAnimation mFrameAnimation;
	private Collider mCollider;
	private Vector3 mPosition;
	private Vector3 mThrowPosition;
	private Transform mDynamite;
	private Transform mExplosion;
	private float mSeconds;
	/// <summary>
	/// Remaining hit window. The collider is switched off at the start of any Update where this is
	/// zero or less.
	/// </summary>
	private float mAttackSeconds;


	void Awake()
	{
		mObjectLinker = GetComponent<EL_ObjectLinker>();
		mFrameAnimation = GetComponent<EL_FrameAnimation>();
		mCollider = GetComponent<Collider>();
		mPosition = transform.position;
		mThrowPosition = Vector3.zero;
		mDynamite = null;
		mExplosion = null;
		mSeconds = 0.0f;
		mAttackSeconds = 0.0f;
		mCollider.enabled = false;
	}
	void Start()
	{
		// The offset keeps the x difference and folds the y and z difference into a signed z
		// distance. A difference of (2, 3, -4) gives x 2 and z -5, so the throw starts at local
		// (2, 0, -5).
		Vector3 range = Player.GetController().transform.position - mPosition;
		mThrowPosition.x = range.x;
		range.x = 0.0f;
		mThrowPosition.z = ((range.z > 0.0f)? range.magnitude : - range.magnitude);
		mThrowPosition.y = 0.0f;
		mObjectLinker.Object = Dynamite;
		mDynamite = mObjectLinker.Create();
		mDynamite.parent = transform;
		mDynamite.localPosition = mThrowPosition;
		mDynamite.localScale = DynamiteScale;
		mFrameAnimation.Setup(mDynamite.GetComponent<Animation>());

		EffectPool.GenerateUseSubWeaponCutin(0);
	}
	void Update()
	{
		if (mAttackSeconds <= 0.0f) {
			mCollider.enabled = false;
		}
		if (mDynamite != null) {
			if (mSeconds < DynamiteSeconds) {
				// The offset shrinks linearly to zero while the height follows a sine arc that
				// peaks at 1 halfway. The model spins 720 degrees per second about x.
				float rate = mSeconds / DynamiteSeconds;
				Vector3 position = mThrowPosition;
				position.x *= 1.0f - rate;
				position.y = Mathf.Sin(Mathf.PI * rate);
				position.z *= 1.0f - rate;
				mDynamite.localPosition = position;
				mDynamite.localRotation = Quaternion.Euler(720.0f * mSeconds, 0.0f, 30.0f);
			} else {
				mObjectLinker.Object = Explosion;
				mExplosion = mObjectLinker.Create();
				mExplosion.parent = transform;
				mExplosion.localPosition = Vector3.zero;
				mExplosion.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
				mExplosion.localScale = ExplosionScale;
				mFrameAnimation.Setup(mExplosion.GetComponent<Animation>());
				// mSeconds is reset so that it now measures the explosion's lifetime.
				mSeconds = 0.0f;
				SoundPool.Play(ExplosionSound);

                if (ExplosionParticle != null)
                {
                    GameObject particle = (GameObject)Instantiate(ExplosionParticle);
                    particle.gameObject.transform.parent = mExplosion.transform;
                    particle.gameObject.transform.localPosition = Vector3.zero;

                    particle.particleEmitter.Emit();
                }
				mCollider.enabled = true;
				mAttackSeconds = 0.3f;
				
				Destroy(mDynamite.gameObject);
				mDynamite = null;
			}
		}
		if (mExplosion != null) {
			if (mSeconds >= ExplosionSeconds) {
				GameObject.Destroy(gameObject);
			}
		}
		mSeconds += GameManager.GetTimeStep();
		mAttackSeconds -= GameManager.GetTimeStep();
	}
	void OnTriggerEnter(Collider iCollider)
	{
		EnemyController enemy = iCollider.gameObject.GetComponent<EnemyController>();
		if (enemy == null) {
			return;
		}
		// Distance is measured from the position cached in Awake. With Attack 100, Range 10 and an
		// enemy 4 away, damage is (int)(100 * 0.6) = 60; beyond Range no damage is dealt.
		float range = (enemy.transform.position - mPosition).magnitude;
		if (range > Range) {
			return;
		}
		int attack = (int)(Attack * (1.0f - (range / Range)));
		enemy.Damage(attack, KnockBack);
	}
}
