/*
 * Serializable sub weapon record keyed by int ID, holding stats, cost and purchase state. It
 * checks shop conditions against the player's points and against other records looked up through
 * SubWeapons. It fetches its resources from SubWeapons by ID.
 */
using System;
using UnityEngine;


[Serializable]
public class SubWeapon : EL_IDMapValue<int>
{
	public int ID;
	public int Attack;
	public float KnockBackSpeed;
	public float ChargeSeconds;
	public float DelaySeconds;
	public int[] KeySubWeaponIDs;
	public int Cost;
	public bool IsPurchased;


	/// <summary>
	/// True only when Cost does not exceed the current points and every key sub weapon is already
	/// purchased. An empty key list adds no prerequisite.
	/// </summary>
	public bool IsPurchasable()
	{
		if (Cost > GameData.GetPoint()) {
			return false;
		}
		if (KeySubWeaponIDs.Length > 0) {
			foreach (int subWeaponID in KeySubWeaponIDs) {
				if (!SubWeapons.GetSubWeapon(subWeaponID).IsPurchased) {
					return false;
				}
			}
		}
		return true;
	}


	/// <summary>
	/// Same prerequisite check as IsPurchasable, without the cost test.
	/// </summary>
	public bool IsUnlocked()
	{
		if (KeySubWeaponIDs.Length > 0) {
			foreach (int subWeaponID in KeySubWeaponIDs) {
				if (!SubWeapons.GetSubWeapon(subWeaponID).IsPurchased) {
					return false;
				}
			}
		}
		return true;
	}


	public int GetID()
	{
		return ID;
	}


	/// <summary>
	/// Takes the first decimal digit of the ID, so ID 203 gives 2.
	/// </summary>
	public int GetTypeID()
	{
		return int.Parse(ID.ToString().Substring(0, 1));
	}


	public T_TYPE GetResource<T_TYPE>() where T_TYPE : UnityEngine.Object
	{
		return SubWeapons.GetSubWeaponResource<T_TYPE>(ID);
	}

	public T_TYPE GetTargetScopeResource<T_TYPE>() where T_TYPE : UnityEngine.Object
	{
		return SubWeapons.GetTargetScopeResource<T_TYPE>(ID);
	}

	public T_TYPE GetIconResource<T_TYPE>() where T_TYPE : UnityEngine.Object
    {
        return SubWeapons.GetSubWeaponIconResource<T_TYPE>(ID);
    }

    public T_TYPE GetIconResourceTypeB<T_TYPE>() where T_TYPE : UnityEngine.Object
    {
        return SubWeapons.GetSubWeaponIconResourceTypeB<T_TYPE>(ID);
    }
}
