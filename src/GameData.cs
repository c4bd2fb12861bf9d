/*
 * Persists game progress in Unity PlayerPrefs, keeping up to SLOT_MAX save slots plus settings
 * shared by all slots. Slot values live under keys made of the slot number followed by a name,
 * e.g. the stage of slot 2 is "2Stage", and are mirrored in static fields that the rest of the
 * game reads and changes. Load copies a slot into those fields and into weapon, sub-weapon, skill
 * and player state. Save writes them back to the slot held in sCurrentSlot, and New and Delete
 * start or retire a slot. Audio, vibration, ending, review and daily-present values use keys
 * without a slot prefix.
 */
using UnityEngine;
using System;
using System.Globalization;

public class GameData : EL_Singleton<GameData>
{
	#region Constant Values

	// バージョン情報.
	public const int MAJOR_VERSION = 0;
	public const int MINOR_VERSION = 1;

	// スロット数.
	public const int SLOT_MAX = 4;
	// ステージ数.
	public const int STAGE_MAX = 300;

	// ポイントの最大値.
	// ※パッチ対応に変更する場合にはこのままだとずっと表示が変わらない
	public const int POINT_MAX = 999999999;
	// リトライ回数の最大値.
	public const int RETRY_MAX = 99999;

	// バージョン情報のキー.
	private const string KEY_MAJOR_VERSION = "MajorVersion";
	private const string KEY_MINOR_VERSION = "MinorVersion";

	// スロットのキー.
	private const string SLOT_ENABLED = "Enabled";
	private const string SLOT_STAGE = "Stage";
	private const string SLOT_POINT = "Point";
	private const string SLOT_RETRY_COUNT = "Retry";
	private const string SLOT_WEAPON_ID = "Weapon";
	/// <summary>
	/// The {0:000} pattern pads numbers to three digits, so sub-weapon slot 1 becomes
	/// "SubWeapon_001"; the weapon, sub-weapon and skill formats below are joined with a field
	/// name, e.g. weapon 12 gives "Weapon_012_Unlocked".
	/// </summary>
	private const string SLOT_SUB_WEAPON_ID_FORMAT = "SubWeapon_{0:000}";
	// 武器に対するキー.
	private const string SLOT_WEAPON_FORMAT = "Weapon_{0:000}_";
	// 特殊武器に対するキー.
	private const string SLOT_SUB_WEAPON_FORMAT = "SubWeapon_{0:000}_";
	// スキルに対するキー.
	private const string SLOT_SKILL_FORMAT = "Skill_{0:000}_";

	// LEVEL : Integer.
	private const string KEY_UNLOCKED = "Unlocked";
	private const string KEY_PURCHASED = "Purchased";
	private const string KEY_LEVEL = "Level";

	// オプション情報のキー.
	private const string SYSTEM_USE_BGM = "UseBGM";
	private const string SYSTEM_USE_SE = "UseSE";
	private const string SYSTEM_USE_VIBE = "UseVIBE";

	// アプリ起動時間の保存用のキー.
	private const string BOOT_SERVER_TIME = "BootServerTime";
	// デイリープレゼント保存用のキー
	private const string DAILY_PRESENT_SLOT = "DailyPresent_{0:0}";
	/// <summary>
	/// Reads as 1 while absent, until SaveDailyPresentFirstReceived stores 0.
	/// </summary>
	private const string DAILY_PRESENT_FIRST = "DailyPresentFirst";

	// エンディング到達フラグ
	private const string ENDING_ACHIEVED = "EndingAchieved";

	// 創作状況フラグ
	private const string REVIEW_REQUESTED = "ReviewRequested";

	// サーバータイムキャッシュ.
	static string sServerTime;

	#endregion

	#region Public Member Functions

	public GameData()
	{
	}

	// セーブスロット.
	private static int sCurrentSlot = 0;
	// ステージ.
	private static int sStage = 0;
	// スコアのポイント.
	private static int sPoint = 0;
	// リトライ回数.
	private static int sRetry = 0;
	// BGM使用可能かどうかのフラグ.
	private static bool sUseBGM = true;
	// SE使用可能かどうかのフラグ.
	private static bool sUseSE = true;
	// 振動使用可能かどうかのフラグ.
	private static bool sUseVIBE = false;
	// 広告のオフフラグ.
	private static bool sIsAdsRemoved = false;
	// デイリープレゼントの受け取りフラグ（初期起動後かどうか）
	private static bool sIsDairyPresentEnable = false;
	// デイリープレゼントの受け取りフラグ（スロット毎）
	private static bool[] sIsDailyPresentSlot = new bool[SLOT_MAX];
	// エンディング到達した事があるかどうか
	private static bool sIsEndingAchieved = false;
	// 創作状況に答えたかどうか
	private static bool sIsReviewed = false;

	// 指定されたスロットが使用可能な状態か.
	public static bool IsEnabled(int iSlot) {
		// Reads the slot's Enabled key straight from PlayerPrefs rather than the in-memory fields;
		// a slot number whose Enabled key was never written returns false.
		return GetSlotBool(iSlot, SLOT_ENABLED, false);
	}

	// 指定されたスロットのステージ数を取得する.
	public static int GetStage(int iSlot) {
		return GetSlotInt(iSlot, SLOT_STAGE, 0);
	}

	// 指定されたスロットのスコアポイントを取得する.
	public static int GetPoint(int iSlot) {
		return GetSlotInt(iSlot, SLOT_POINT, 0);
	}

	// 指定されたスロットのリトライ回数を取得する.
	public static int GetRetry(int iSlot) {
		return GetSlotInt(iSlot, SLOT_RETRY_COUNT, 0);
	}

	// 指定されたスロットの武器IDを取得する.
	public static int GetWeaponID(int iSlot) {
		// Falls back to the default weapon's ID when the slot has no stored weapon.
		return GetSlotInt(iSlot, SLOT_WEAPON_ID, Weapons.GetDefaultWeapon().ID);
	}

	// 今のセーブスロットの取得
	public static int GetCurrentSlot()
	{
		// SLOT_MAX means no slot is active; Initialize and Save(false) set it, and the
		// daily-present flag accessors do nothing for it.
		return sCurrentSlot;
	}

	// 今のスロットのステージをセット
	public static void SetStage(int iStage)
	{
		// Clamps to 1..STAGE_MAX, e.g. 0 becomes 1 and 305 becomes 300; Load assigns sStage
		// directly, so a stored 0 survives loading but not a later SetStage or AddStage.
		sStage = Mathf.Clamp(iStage, 1, STAGE_MAX);
	}

	// 今のスロットのステージの取得
	public static int GetStage()
	{
		return sStage;
	}

	// 今のスロットのステージを加算
	public static void AddStage(int iStage)
	{
		SetStage(GetStage() + iStage);
	}

	// 今のスロットのスコアポイントをセット
	public static void SetPoint(int iPoint)
	{
		// Clamped to 0..POINT_MAX, so AddPoint(20) at 999999990 stores 999999999, and a negative
		// total stores 0.
		sPoint = Mathf.Clamp(iPoint, 0, POINT_MAX);
	}

	// 今のスロットのスコアポイントの取得
	public static int GetPoint()
	{
		return sPoint;
	}

	// 今のスロットのスコアポイントを加算
	public static void AddPoint(int iPoint)
	{
		SetPoint(GetPoint() + iPoint);
	}

	// 今のスロットのリトライ回数をセット
	public static void SetRetry(int iRetry)
	{
		// Clamped to 0..RETRY_MAX in the same way as points.
		sRetry = Mathf.Clamp(iRetry, 0, RETRY_MAX);
	}

	// 今のスロットのリトライ回数を取得
	public static int GetRetry()
	{
		return sRetry;
	}

	// 今のスロットのリトライ回数を加算
	public static void AddRetry(int iRetry)
	{
		SetRetry(GetRetry() + iRetry);
	}

	// システムのSE使用フラグの取得.
	public static bool GetUseSE()
	{
		return sUseSE;
	}

	// システムのSE使用フラグをセット.
	public static void SetUseSE(bool use)
	{
		sUseSE = use;
		// The option key is set at once, but PlayerPrefs.Save is not called here; it is written
		// out by the next Save call elsewhere in this class.
		PlayerPrefs.SetInt(SYSTEM_USE_SE, sUseSE ? 1 : 0);
	}

	// システムのBGM使用フラグの取得.
	public static bool GetUseBGM()
	{
		return sUseBGM;
	}
	
	// システムのBGM使用フラグをセット.
	public static void SetUseBGM(bool use)
	{
		sUseBGM = use;
		PlayerPrefs.SetInt(SYSTEM_USE_BGM, sUseBGM ? 1 : 0);
	}

	// システムの振動使用フラグの取得.
	public static bool GetUseVIBE()
	{
		return sUseVIBE;
	}

	// システムの振動使用フラグのセット.
	public static void SetUseVIBE(bool use)
	{
		sUseVIBE = use;
		PlayerPrefs.SetInt(SYSTEM_USE_VIBE, sUseVIBE ? 1 : 0);
	}

	// 広告オフのフラグ取得
	public static bool IsAdsRemoved() {
		return sIsAdsRemoved;
	}

	// 広告オフのフラグセット
	public static void SetAdsRemoved(bool flag) {
		// 更料金行為防止のため、一度購入したら内部データだけは記録する
		// アンインストールするとメモリ上からは消えるため復元できる
		sIsAdsRemoved = true;
	}

	// デイリープレゼントの受け取りフラグ取得。Slot毎
	public static bool GetDailyPresentEnable()
	{
		// Delegates to GetDailyPresentFlag, so it is false whenever no slot is active.
		return GetDailyPresentFlag();
	}

	// デイリープレゼントの受け取りフラグセット。Slot毎
	public static void SetDailyPresentEnable(bool flag)
	{
		SetDailyPresentFlag(flag);
	}

	// エンディングフラグ
	public static bool GetEndingAchieved()
	{
		return sIsEndingAchieved;
	}

	public static void SetEndingAchieved(bool flag)
	{
		sIsEndingAchieved = flag;

		// Ending and review flags are global and not written by Save, so each setter saves them
		// immediately.
		PlayerPrefs.SetInt(ENDING_ACHIEVED, flag ? 1 : 0);
		PlayerPrefs.Save();
	}

	// 載作状況フラグ
	public static bool IsReviewed()
	{
		return sIsReviewed;
	}

	public static void SetReviewed(bool flag)
	{
		sIsReviewed = flag;

		PlayerPrefs.SetInt(REVIEW_REQUESTED, flag ? 1 : 0);
		PlayerPrefs.Save();
	}

	// 新規.
	public static bool New(int iSlot)
	{
		// Fails for out-of-range slots and for slots already enabled, so New does not overwrite an
		// enabled slot.
		if (iSlot < 0) { return false; }
		if (iSlot >= SLOT_MAX) { return false; }
		if (IsEnabled(iSlot)) { return false; }

		// 新規の値は、どのスロットでもない所から読み出す.
		sCurrentSlot = SLOT_MAX;
		// 999 makes Load skip its slot checks and keep sCurrentSlot at SLOT_MAX, so every slot key
		// is read with that prefix (e.g. "4Stage"). Save returns early for that slot and nothing
		// in this class writes that prefix, so the reads fall back to defaults: stage 0, points 0,
		// retries 0, only the default weapon unlocked, skills at level 1.
		Load(999);

		// The defaults are saved into the new slot, and Save(false) then drops back to SLOT_MAX,
		// so a Load of this slot is needed before the slot helpers target it again.
		sCurrentSlot = iSlot;
		// セーブデータが存在しない時にだけここまで来るため、必ず保存する.
		GameData.Save(false);

		return true;
	}

	// 削除.
	public static void Delete(int iSlot) {
		if (iSlot < 0) { return; }
		if (iSlot >= SLOT_MAX) { return; }
		
		// Only the Enabled key is cleared; the slot's other keys stay in PlayerPrefs until New
		// saves over them.
		SetSlotBool(iSlot, SLOT_ENABLED, false);
		
		PlayerPrefs.Save();
	}
	
	// 保存
	public static void Save(bool iKeepSlot) {
		// With no active slot, nothing is written.
		if (sCurrentSlot < 0) { return; }
		if (sCurrentSlot >= SLOT_MAX) { return; }
		
		// 情報を更新する.
		PlayerPrefs.SetInt(KEY_MAJOR_VERSION, MAJOR_VERSION);
		// Version keys are global, not per slot.
		PlayerPrefs.SetInt(KEY_MINOR_VERSION, MINOR_VERSION);

		// Marking the slot enabled here is what lets a slot created by New pass the IsEnabled
		// checks in New and Load afterwards.
		SetSlotBool(SLOT_ENABLED, true);
		SetSlotInt(SLOT_STAGE, sStage);
		SetSlotInt(SLOT_POINT, sPoint);
		SetSlotInt(SLOT_RETRY_COUNT, sRetry);
		foreach(Weapon weapon in Weapons.GetWeapons())
		{
			string key = string.Format(SLOT_WEAPON_FORMAT, weapon.ID)
			   + KEY_UNLOCKED;
			SetSlotBool(key, weapon.IsUnlocked);
		}
		foreach(SubWeapon subWeapon in SubWeapons.GetSubWeapons())
		{
			string key = string.Format(SLOT_SUB_WEAPON_FORMAT, subWeapon.ID)
			   + KEY_PURCHASED;
			SetSlotBool(key, subWeapon.IsPurchased);
		}
		foreach(Skill skill in Skills.GetSkills())
		{
			string key = string.Format(SLOT_SKILL_FORMAT, skill.ID)
			   + KEY_LEVEL;
			// Skill levels come from Player, not from the Skill objects; Load restores them
			// through Player.SetSkillLevel with 1 as the default.
			SetSlotInt(key, Player.GetSkillLevel(skill.ID));
		}
		SetSlotInt(SLOT_WEAPON_ID, Player.GetWeaponID());
		// One key per player sub-weapon slot, e.g. "2SubWeapon_000" for the first slot of save
		// slot 2.
		for(int i = 0; i < Game.SUB_WEAPON_SLOT_MAX; i++)
		{
			string key = string.Format(SLOT_SUB_WEAPON_ID_FORMAT, i);
			SetSlotInt(key, Player.GetSubWeaponTypeID(i));
		}
		
		// データを保存する.
		PlayerPrefs.Save();
		
		// キープスロットのフラグを落とす.
		if (!iKeepSlot)
		{
			// Dropping the slot makes later Save calls do nothing until Load or New selects a slot
			// again; EndStage passes true to keep it.
			sCurrentSlot = SLOT_MAX;
		}
	}

	// 読み込み.
	public static bool Load(int iSlot){
		// 999 is the value New uses to read defaults without selecting a slot; any other value
		// must name an enabled slot in range.
		if(iSlot!=999){
			if (iSlot < 0) { return false; }
			if (iSlot >= SLOT_MAX) { return false; }
			if (!IsEnabled(iSlot)) { return false; }

			// セーブスロットを指定する.  
			sCurrentSlot = iSlot;
		
		
			
		}

		// バージョン値を読み出す.
		int majorVersion = PlayerPrefs.GetInt(KEY_MAJOR_VERSION, MAJOR_VERSION);
		int minorVersion = PlayerPrefs.GetInt(KEY_MINOR_VERSION, MINOR_VERSION);

		// バージョン値に応じて保存と同じ変数を設定する.
		if (majorVersion == MAJOR_VERSION)
		{
			if (minorVersion == MINOR_VERSION)
			{
			   // 今と同じバージョンならいつも通りに読み出せばよい.
			}
		}

		// Global options are refreshed on every load, along with the slot data.
		LoadSystemOptions();

		// 各スロットから読み出すもの.
		sStage = GetSlotInt(SLOT_STAGE, 0);
		sPoint = GetSlotInt(SLOT_POINT, 0);
		sRetry = GetSlotInt(SLOT_RETRY_COUNT, 0);
		foreach(Weapon weapon in Weapons.GetWeapons())
		{
			string key = string.Format(SLOT_WEAPON_FORMAT, weapon.ID)
			   + KEY_UNLOCKED;
			// Weapons with no stored key load as locked.
			weapon.IsUnlocked = GetSlotBool(key, false);
		}
		// The default weapon is set unlocked after the loop, whatever the slot stored, so a new
		// slot still has a usable weapon.
		Weapons.GetDefaultWeapon().IsUnlocked = true;
		foreach(SubWeapon subWeapon in SubWeapons.GetSubWeapons())
		{
			string key = string.Format(SLOT_SUB_WEAPON_FORMAT, subWeapon.ID)
			   + KEY_PURCHASED;
			subWeapon.IsPurchased = GetSlotBool(key, false);
		}
		foreach(Skill skill in Skills.GetSkills())
		{
			string key = string.Format(SLOT_SKILL_FORMAT, skill.ID)
			   + KEY_LEVEL;
			Player.SetSkillLevel(skill.ID, GetSlotInt(key, 1));
		}
		// Falls back to the default weapon ID when the slot has none stored.
		Player.SetWeaponID(GetSlotInt(SLOT_WEAPON_ID, Weapons.GetDefaultWeapon().ID));
		for(int i = 0; i < Game.SUB_WEAPON_SLOT_MAX; i++)
		{
			string key = string.Format(SLOT_SUB_WEAPON_ID_FORMAT, i);
			// Missing sub-weapon entries load as type 0.
			Player.SetSubWeaponTypeID(i, GetSlotInt(key, 0));
		}

		// Runs after every restored value is in place, so the recalculation sees the loaded
		// weapon, skill and sub-weapon state.
		Player.CalculateStatus(null);

		return true;
	}

	// 全スロットで同一値を使用するもの.
	private static void LoadSystemOptions()
	{
		// Defaults when no key exists: SE and BGM on, vibration off; any stored value other than 1
		// reads as off.
		sUseSE = PlayerPrefs.GetInt(SYSTEM_USE_SE, 1) == 1;
		sUseBGM = PlayerPrefs.GetInt(SYSTEM_USE_BGM, 1) == 1;
		sUseVIBE = PlayerPrefs.GetInt(SYSTEM_USE_VIBE, 0) == 1;
	}

	protected override void Initialize(){
		// Starts with no active slot, so slot saves do nothing until Load or New.
		sCurrentSlot = SLOT_MAX;
		sStage = 1;
		sPoint = 0;
		sRetry = 0;

		// AppStoreでは「広告を消す」を起動毎にリストア（=Unity GameCenter経由でPlayerPrefが復旧）
		// PlayerPrefからの読込み失敗時には再度覚え直す
		sIsAdsRemoved = Native.IsAdsRemoved();

		// デイリープレゼント判定周り(起動時1回だけ)
		LoadDailyPresentStatus();

		LoadSystemOptions();

		// エンディングチェック
		sIsEndingAchieved = PlayerPrefs.GetInt(ENDING_ACHIEVED, 0) == 1;

		// 創作リクエストフラグ読込み
		sIsReviewed = PlayerPrefs.GetInt(REVIEW_REQUESTED, 0) == 1;
	}

	// DailyPresentSlot読込み
	public static void LoadDailyPresentStatus()
	{
		for(var i=0; i<SLOT_MAX; i++)
		{
			// A missing per-slot key reads as 1, so slots start out able to receive the present.
			var useStatus = PlayerPrefs.GetInt(string.Format(DAILY_PRESENT_SLOT, i), 1);
			sIsDailyPresentSlot[i] = useStatus == 1;
		}

		// CFGにてスロット毎の周回もリセット
		// スロットを初期化する時には周回情報はKey削除↓
		// またCReceiveDailyPresent.OnClick()でも周回情報はKey削除↓(ミスではない)
		var serverTime = Native.GetApplicationBootTime();
		// DateTime.MinValue means no boot time is available; then the enable flag depends only on
		// whether native time was received, and the stored boot time and slot flags are left
		// unchanged.
		if(serverTime == DateTime.MinValue)
		{
			// 時計が取得できていない時には、ローカル時間が壊されていることが多いので起動時間の取得時間だけを試行する
			if(Native.IsNativeTimeReceived())
			{
				sIsDairyPresentEnable = true;
			}
			else
			{
				// あんまり意味ないかも
				sIsDairyPresentEnable = false;
			}
		}
		else
		{
			string BackupBootTime = PlayerPrefs.GetString(BOOT_SERVER_TIME, string.Empty);
			// With no stored boot time, the present is enabled, this time is stored in invariant
			// format, and every slot's flag is reset to 1.
			if(BackupBootTime.Equals(string.Empty))
			{
				// アプリ初回起動時 or キー消された時
				sIsDairyPresentEnable = true;
				PlayerPrefs.SetString(BOOT_SERVER_TIME, serverTime.ToString(CultureInfo.InvariantCulture));
				for(var i=0; i<SLOT_MAX; i++)
				{
					// 全てのスロットの受取りフラグを初期化
					PlayerPrefs.SetInt(string.Format(DAILY_PRESENT_SLOT, i), 1);
					sIsDailyPresentSlot[i] = true;
				}
			}
			else
			{
				// ChangeDateで時間検査
				var BackupTime = DateTime.Parse(BackupBootTime, CultureInfo.InvariantCulture);
				var diff = serverTime - BackupTime;
				// Day, month and year are compared separately, and any later calendar date passes;
				// e.g. stored 31 Jan and now 1 Feb fails on day (1 > 31 is false) but passes on
				// month. A restart on the same day leaves the flags as loaded, and
				// sIsDairyPresentEnable keeps its current value.
				if(serverTime.Day > BackupTime.Day ||
					serverTime.Month > BackupTime.Month ||
					serverTime.Year > BackupTime.Year)
				{
					// 上記の検査にて、日付が変わっていたら(24時間経過）デイリープレゼント受取りフラグ解放
					sIsDairyPresentEnable = true;
					// The new time becomes the baseline for the next comparison, stored and later
					// parsed with the same invariant culture.
					PlayerPrefs.SetString(BOOT_SERVER_TIME, serverTime.ToString(CultureInfo.InvariantCulture));
					for(var i=0; i<SLOT_MAX; i++)
					{
						// 全てのスロットの受取りフラグを初期化
						PlayerPrefs.SetInt(string.Format(DAILY_PRESENT_SLOT, i), 1);
						sIsDailyPresentSlot[i] = true;
					}
				}
			}

		}
		// Saved on every path, including when nothing changed.
		PlayerPrefs.Save();
	}

	// デイリープレゼントの受け取りフラグ取得
	public static bool GetDailyPresentFlag()
	{
		// No active slot reads as not available.
		if(sCurrentSlot == GameData.SLOT_MAX){ return false; }

		return sIsDailyPresentSlot[sCurrentSlot];
	}

	// デイリープレゼントの受け取りフラグセット
	public static void SetDailyPresentFlag(bool flag)
	{
		if(sCurrentSlot == GameData.SLOT_MAX){ return; }

		sIsDailyPresentSlot[sCurrentSlot] = flag;

		// Writes every slot's flag, not just the current one, so PlayerPrefs matches the whole
		// in-memory array.
		for(var i=0; i<SLOT_MAX; i++)
		{
			PlayerPrefs.SetInt(string.Format(DAILY_PRESENT_SLOT, i),
				sIsDailyPresentSlot[i] ? 1 : 0);
		}
		PlayerPrefs.Save();
	}

	// デイリープレゼントの情報をセーブするのは、一度でも受け取りした時のみ
	public static bool IsDailyPresentFirst()
	{
		return PlayerPrefs.GetInt(DAILY_PRESENT_FIRST, 1) == 1;
	}

	// デイリープレゼントの受取り情報をセーブ
	public static void SaveDailyPresentFirstReceived()
	{
		PlayerPrefs.SetInt(DAILY_PRESENT_FIRST, 0);
		PlayerPrefs.Save();
	}
	#endregion // Public function 

	#region privete function
	// Slotの保存
	private static void SetSlotInt(int iSlot, string iKey, int iValue) {
		// The key is the decimal slot number followed by the name, e.g. slot 3 and "Point" give
		// "3Point".
		PlayerPrefs.SetInt(iSlot.ToString() + iKey, iValue);
	}
	private static void SetSlotBool(int iSlot, string iKey, bool iValue) {
		// Booleans are stored as 1 or 0 and read back as true for any non-zero value.
		SetSlotInt(iSlot, iKey, iValue ? 1 : 0);
	}
	private static void SetSlotFloat(int iSlot, string iKey, float iValue) {
		PlayerPrefs.SetFloat(iSlot.ToString() + iKey, iValue);
	}
	private static void SetSlotString(int iSlot, string iKey, string iValue) {
		PlayerPrefs.SetString(iSlot.ToString() + iKey, iValue);
	}
	
	// Slotの読み込み
	private static int GetSlotInt(int iSlot, string iKey, int iDefault) {
		return PlayerPrefs.GetInt(iSlot.ToString() + iKey, iDefault);
	}

	private static bool GetSlotBool(int iSlot, string iKey, bool iDefault) {
		return (GetSlotInt(iSlot, iKey, (iDefault ? 1 : 0)) != 0);
	}

	private static float GetSlotFloat(int iSlot, string iKey, float iDefault) {
		return PlayerPrefs.GetFloat(iSlot.ToString() + iKey, iDefault); 
	}
	
	private static string GetSlotString(int iSlot, string iKey, string iDefault) {
		return PlayerPrefs.GetString(iSlot.ToString() + iKey, iDefault);
	}

	// fuction Overrode.
	// Slotの保存
	private static void SetSlotInt(string iKey, int iValue) {
		// These overloads target sCurrentSlot; while it is SLOT_MAX they address keys with that
		// prefix.
		SetSlotInt(sCurrentSlot, iKey, iValue);
	}

	private static void SetSlotBool(string iKey, bool iValue) {
		SetSlotBool(sCurrentSlot, iKey, iValue);
	}

	private static void SetSlotFloat(string iKey, float iValue) {
		SetSlotFloat(sCurrentSlot, iKey, iValue);
	}

	private static void SetSlotString(string iKey, string iValue) {
		SetSlotString(sCurrentSlot, iKey, iValue);
	}
	
	// Slotの読み込み
	private static int GetSlotInt(string iKey, int iDefault) {
		return GetSlotInt(sCurrentSlot, iKey, iDefault);
	}

	private static bool GetSlotBool(string iKey, bool iDefault) {
		return (GetSlotInt(sCurrentSlot, iKey, (iDefault ? 1 : 0)) != 0);
	}

	private static float GetSlotFloat(string iKey, float iDefault) {
		return GetSlotFloat(sCurrentSlot, iKey, iDefault);
	}
	
	private static string GetSlotString(string iKey, string iDefault) {
		return GetSlotString(sCurrentSlot, iKey, iDefault);
	}
	#endregion
}
