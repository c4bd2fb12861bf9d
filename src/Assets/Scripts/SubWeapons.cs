/*
 * Holds the sub-weapon type and sub-weapon tables as static arrays with ID lookups, and maps IDs
 * to Resources paths. Initialize copies the inspector arrays into the statics and builds the maps,
 * so every static getter depends on it having run.
 */
using UnityEngine;

public class SubWeapons : EL_Singleton<SubWeapons> {

	public SubWeaponType[] SubWeaponTypes = null;
	public SubWeapon[] SubWeaponList = null;
	
	const string SUB_WEAPON_RESOURCE_PATH_FORMAT = "SubWeapons/SubWeapon_{0:000}";
	const string TARGET_SCOPE_RESOURCE_PATH_FORMAT = "SubWeapons/TargetScope_{0:000}";
	const string SUB_WEAPON_ICON_RESOURCE_PATH_FORMAT = "SubWeapons/SubWeaponIcon_{0:000}";
	const string SUB_WEAPON_ICON_RESOURCE_PATH_FORMAT_B = "SubWeapons/SubWeaponIcon_{0:000}b";
	
	static SubWeaponType[] sSubWeaponTypes = null;
	public static SubWeaponType[] GetSubWeaponTypes() {
		return sSubWeaponTypes;
	}

	static EL_IDMap<int, SubWeaponType> sSubWeaponTypeMap = null;
	public static SubWeaponType GetSubWeaponType(int iID) {
		// Calling this before Initialize dereferences a null map and throws.
		return sSubWeaponTypeMap.Get(iID);
	}

	static SubWeapon[] sSubWeapons = null;
	public static SubWeapon[] GetSubWeapons() {
		return sSubWeapons;
	}
	
	static EL_IDMap<int, SubWeapon> sSubWeaponMap = null;
	public static SubWeapon GetSubWeapon(int iID) {
		return sSubWeaponMap.Get(iID);
	}
	
	public static SubWeapon GetSubWeaponFromTypeID(int iTypeID) {
		SubWeaponType type = GetSubWeaponType(iTypeID);
		if (type == null) {
			return null;
		}
		// Scans the type's IDs from last to first and returns the last-listed weapon that is
		// purchased, or null if none is.
		for (int i = type.SubWeaponIDs.Length - 1; i >= 0; --i) {
			SubWeapon subWeapon = GetSubWeapon(type.SubWeaponIDs[i]);
			if (subWeapon != null && subWeapon.IsPurchased) {
				return subWeapon;
			}
		}
		return null;
	}

	public static int GetIDForResource(int iID) {

		// 下二桁が3を超えるIDは、下二桁3のリソースを使用する
		if ((iID % 100) > 3) {
			// IDs keep their hundreds part and cap the last two digits at 3. For example, 105
			// becomes 103, while 102 and 99 stay unchanged.
			return (iID / 100) * 100 + 3;
		}
		return iID;
	}

	public static T_TYPE GetSubWeaponResource<T_TYPE>(int iID) where T_TYPE : UnityEngine.Object {
		iID = SubWeapons.GetIDForResource(iID);
		// Ids are padded to at least three digits, so 3 loads SubWeapons/SubWeapon_003.
		// Resources.Load gives null when no asset of that type exists at the path.
		return (T_TYPE)Resources.Load(string.Format(SUB_WEAPON_RESOURCE_PATH_FORMAT, iID), typeof(T_TYPE));
	}
	
	public static T_TYPE GetTargetScopeResource<T_TYPE>(int iID) where T_TYPE : UnityEngine.Object {
		iID = SubWeapons.GetIDForResource(iID);
		return (T_TYPE)Resources.Load(string.Format(TARGET_SCOPE_RESOURCE_PATH_FORMAT, iID), typeof(T_TYPE));
	}
	
	public static T_TYPE GetSubWeaponIconResource<T_TYPE>(int iID) where T_TYPE : UnityEngine.Object {
		iID = SubWeapons.GetIDForResource(iID);
		return (T_TYPE)Resources.Load(string.Format(SUB_WEAPON_ICON_RESOURCE_PATH_FORMAT, iID), typeof(T_TYPE));
	}
	
	public static T_TYPE GetSubWeaponIconResourceTypeB<T_TYPE>(int iID) where T_TYPE : UnityEngine.Object {
		iID = SubWeapons.GetIDForResource(iID);
		return (T_TYPE)Resources.Load(string.Format(SUB_WEAPON_ICON_RESOURCE_PATH_FORMAT_B, iID), typeof(T_TYPE));
	}

	protected override void Initialize() {

		// プーリング
		sSubWeaponTypes = SubWeaponTypes;
		sSubWeaponTypeMap = new EL_IDMap<int, SubWeaponType>(sSubWeaponTypes, 0);
		
		// プーリング
		sSubWeapons = SubWeaponList;
		sSubWeaponMap = new EL_IDMap<int, SubWeapon>(sSubWeapons, 0);

        // Initialize does all the work, so the component is disabled afterwards.
        this.enabled = false;
	}
}
