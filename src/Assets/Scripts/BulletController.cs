/*
 * Moves a player bullet along its own forward direction each frame and decides what happens on
 * contact. The bullet is destroyed when it hits a wall, lands a counted hit on an enemy, or
 * travels past the current bullet distance in z. Touching other objects leaves it flying, but
 * compensation enemy bullets it touches are removed. A kill also spawns a pooled hit effect.
 */
using UnityEngine;


public class BulletController : MonoBehaviour
{

	public Transform HitEffect;
	public float DestroySeconds;

	public string Sound;
	public int SoundCullingCount = 0;


	private Transform mTransform;
	private Vector3 mPosition;
	/// <summary>
	/// Set once the bullet has damaged an enemy. Destroy only takes effect at the end of the frame,
	/// so this flag makes further trigger events before then return early.
	/// </summary>
	private bool mIsAttacked;


	void Awake()
	{
		mTransform = transform;
		mPosition = mTransform.position;
		mIsAttacked = false;
		BulletPool.BulletCount++;
	}
	void Update()
	{
		float speed = Game.BULLET_SPEED * GameManager.GetTimeStep();
		mPosition += mTransform.rotation * (Vector3.forward * speed);
		mTransform.position = mPosition;
		if (mPosition.z > Game.CurrentBulletDistance) {
			Destroy(gameObject);
		}
	}
	void OnTriggerEnter(Collider iCollider)
	{
        if (iCollider.gameObject.layer != Game.LayerNumber(Game.Layer.WALL))
        {
            if (mIsAttacked)
            {
                return;
            }
			EnemyController enemy = iCollider.gameObject.GetComponent<EnemyController>();
			if (enemy == null)
			{
				EnemyBulletController enemyBullet = iCollider.gameObject.GetComponent<EnemyBulletController>();
				if (enemyBullet != null && enemyBullet.IsCompensation) {
					Destroy(enemyBullet.gameObject);
				}
				return;
			}
			// A false result from Damage means the hit did not count, so the bullet survives and
			// keeps flying.
			if (!enemy.Damage(Player.GetAttack(), Player.GetKnockBackSpeed())) {
				return;
			}
			Vector3 position = Vector3.zero;
			position.x = (enemy.transform.position.x - mPosition.x) / enemy.transform.localScale.x;
			position.y = 0.5f;
			position.z = enemy.GetEnemy().MinRange;
			if (enemy.IsDead()) {
				// The effect faces the camera turned 180 degrees about Y, plays as a frame
				// animation and removes itself after DestroySeconds.
				GameObject effect = EL_ObjectPool<EffectPool>.Generate(
					HitEffect.gameObject,
					mPosition,
					Camera.main.transform.rotation * Quaternion.Euler(0.0f, 180.0f, 0.0f)
				);
				effect.AddComponent<EL_FrameAnimation>();
				effect.AddComponent<AutoDestroy>().DestroySeconds = DestroySeconds;
			}
			mIsAttacked = true;
        }

		Destroy(gameObject);
	}
}
