/*
 * Hit volume spawned for a sub weapon. Once Setup supplies the record, enemies entering its
 * trigger take that record's attack and knockback.
 */
using UnityEngine;


public class SubWeaponAttack : MonoBehaviour
{

	public float AttackSeconds;
	public float DestroySeconds;


	private SubWeapon mSubWeapon;
	private float mSeconds;


	public void Setup(SubWeapon iSubWeapon)
	{
		mSubWeapon = iSubWeapon;
	}
	void Awake()
	{
		mSubWeapon = null;
		mSeconds = 0.0f;
	}
	/// <summary>
	/// The timer advances after the checks. The collider switches off once AttackSeconds have
	/// elapsed, and the object is destroyed once DestroySeconds have elapsed.
	/// </summary>
	void Update()
	{
		if (mSeconds >= AttackSeconds) {
			collider.enabled = false;
		}
		if (mSeconds >= DestroySeconds) {
			GameObject.Destroy(gameObject);
		}
		mSeconds += GameManager.GetTimeStep();
	}
	void OnTriggerEnter(Collider iCollider)
	{
		if (mSubWeapon == null) {
			return;
		}
		EnemyController enemy = iCollider.gameObject.GetComponent<EnemyController>();
		if (enemy == null) {
			return;
		}
		enemy.Damage(mSubWeapon.Attack, mSubWeapon.KnockBackSpeed);
	}
}
