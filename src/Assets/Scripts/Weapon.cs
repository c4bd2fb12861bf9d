/*
 * Serializable weapon record keyed by ID through GetID for ID maps. Each resource getter forwards
 * this ID to the matching static loader on Weapons.
 */
using UnityEngine;
using System;

[Serializable]
public class Weapon : EL_IDMapValue<int> {

	public int ID;
	public float Distance = 0;
	public string Name = null;
	public string Description = null;
	public float AttackRate = 1;
	public float MoveSpeedRate = 1;
    public int BulletOfTimes = 1;
	public bool IsUnlocked = false;
	public int UnlockLevel = 0;

	// ID取得
	public int GetID() {
		return ID;
	}

	// 武器用リソースを取得
	public T_TYPE GetResource<T_TYPE>() where T_TYPE : UnityEngine.Object {
		return Weapons.GetWeaponResource<T_TYPE>(ID);
	}

	// 弾リソースを取得
	public T_TYPE GetBulletResource<T_TYPE>() where T_TYPE : UnityEngine.Object {
		return Weapons.GetBulletResource<T_TYPE>(ID);
	}

	// アイコンリソースを取得
	public T_TYPE GetIconResource<T_TYPE>() where T_TYPE : UnityEngine.Object {
		return Weapons.GetIconResource<T_TYPE>(ID);
	}

	// アイコンBリソースを取得
	public T_TYPE GetIconResourceTypeB<T_TYPE>() where T_TYPE : UnityEngine.Object {
		return Weapons.GetIconResourceTypeB<T_TYPE>(ID);
	}
}
