using UnityEngine;

/// <summary>
/// Weapons.
/// 武器Manager.
/// 
/// -- iNo --
/// 武器の固有ナンバー。武器のプレハブ読み込み等に使用します。
/// 初期武器は0, 以降 1～ で武器を追加してください。
/// 武器プレハブ名: 
///   Assets/Resources/Weapons/Weapon_{No.3}.prefab
/// iNoの値に例えば 2 (007 となる) が指定されていたら
/// プレハブ名は  Weapon_007.prefab  になります。
/// 
/// ブレットプレハブ名: 
///   Assets/Resources/Bullets/Bullet_{No.3}.prefab
/// 
/// 武器アイコンテクスチャ名: 
///   Assets/Resources/Weapons/WeaponIcon_{No.3}.png
/// </summary>
public class Weapons : EL_Singleton<Weapons>
{
	//-- Variables --

	private const string WEAPON_RESOURCE_PATH_FORMAT = "Weapons/Weapon_{0:000}";
	private const string BULLET_RESOURCE_PATH_FORMAT = "Bullets/Bullet_{0:000}";
	private const string ICON_RESOURCE_PATH_FORMAT = "Weapons/WeaponIcon_{0:000}";
    private const string ICON_RESOURCE_PATH_FORMAT_B = "Weapons/WeaponIcon_{0:000}b";

	/// <summary> 武器リスト </summary>
	public Weapon[] WeaponList;
	static EL_IDMap<int, Weapon> sWeaponMap;

	//-- Functions --

	/// <summary> リスト取得 </summary>
	static Weapon[] sWeapons = null;
	public static Weapon[] GetWeapons ()
	{
		return sWeapons;
	}

	/// <summary> 武器取得 </summary>
	public static Weapon GetWeapon (int iID)
	{
		return sWeaponMap.Get (iID);
	}

	/// <summary> デフォルト武器取得 </summary>
	public static Weapon GetDefaultWeapon ()
	{
		// Index 0 is the initial weapon. This throws if the list is empty or Initialize has not
		// run.
		return sWeapons [0];
	}

	/// <summary>
	/// 武器生成.
	/// iNoはWeapon_{No}で指定.
	/// </summary>
	public static T_TYPE GetWeaponResource<T_TYPE> (int iID) where T_TYPE : Object
	{
		// The {0:000} format pads the ID to at least three digits, so ID 7 loads
		// "Weapons/Weapon_007" and 1234 loads "Weapon_1234". Resources.Load returns null when
		// nothing matches the path and type.
		return (T_TYPE)Resources.Load (string.Format (WEAPON_RESOURCE_PATH_FORMAT, iID), typeof(T_TYPE));
	}

	/// <summary>
	/// ブレット生成.
	/// iNoはBullet_{No}で指定.
	/// </summary>
	public static T_TYPE GetBulletResource<T_TYPE> (int iID) where T_TYPE : Object
	{
		return (T_TYPE)Resources.Load (string.Format (BULLET_RESOURCE_PATH_FORMAT, iID), typeof(T_TYPE));
	}

	/// <summary>
	/// 武器アイコンテクスチャ取得.
	/// iNoはWeaponIcon_{No}で指定.
	/// </summary>
	public static T_TYPE GetIconResource<T_TYPE> (int iID) where T_TYPE : Object
	{
		return (T_TYPE)Resources.Load (string.Format (ICON_RESOURCE_PATH_FORMAT, iID), typeof(T_TYPE));
	}
	public static T_TYPE GetIconResourceTypeB<T_TYPE> (int iID) where T_TYPE : Object
	{
		// ID 7 gives "Weapons/WeaponIcon_007b".
		return (T_TYPE)Resources.Load (string.Format (ICON_RESOURCE_PATH_FORMAT_B, iID), typeof(T_TYPE));
	}

	//-- Internal Functions --

	protected override void Initialize ()
	{
		// This shares the serialized array rather than copying it.
		sWeapons = WeaponList;

		sWeaponMap = new EL_IDMap<int, Weapon>(sWeapons, 0);
		// The statics stay usable after the component is disabled.
		enabled = false;

	} // Initialize ()

} // class Weapons
