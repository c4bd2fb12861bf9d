/*
 * Holds global build settings in static fields; the static constructor runs init, which, while
 * release is true, overwrites the debug flags and picks the bundle identifier and language index.
 */
using UnityEngine;

public static class Property {

    public const int MAX_BUNDLES = 4;

    /**
     * リリースビルドかどうか.
     */
    public static bool release = true;
    public static int BundleIndex = 1;
    public static int LanguageIndex = 1;

    // Version
    public static string SAVE_VERSION = "0";
    /**
     * アナリティクスを送信するかどうか.
     */
    public static bool analytics = false;
    /**
     * ロギングを行うかどうか.
     */
    public static bool logging = false;
    public static string logfile = "dance.log";

    /**
     * オープニング(Movie)をスキップするかどうか.
     */
    public static bool skipOP = false;
    /**
     * 起動後セーブデータ選択画面をスキップし、自動でクイックスタートを行う.
     */
    public static int autoSelectSaveSlot = 2;
    /**
     * オートプレイ状態でプレイするかどうか.
     */
    public static bool auto = false;
    public static float autoTimeScale = 1.0f;

    // Bundle Identifier
    public static string BundleIdentifier = "jp.brarovik.enarmy";


    /// <summary>
    /// supportLanguages, extendIdentifiers and the localized texture path arrays are parallel, with
    /// one entry per bundle and four entries each to match MAX_BUNDLES.
    /// </summary>
    public static SystemLanguage[] supportLanguages = new SystemLanguage[] {
        // 日本語
        UnityEngine.SystemLanguage.Japanese,
        // 英語
        UnityEngine.SystemLanguage.English,
        // 韓国語
        UnityEngine.SystemLanguage.Korean,
        // 中国語
        UnityEngine.SystemLanguage.Chinese,
    };

    public static string[] extendIdentifiers = new string[] {
        // 日本語
        "jp.brarovik.army",
        // 英語
        "jp.brarovik.enarmy",
        // 韓国語
        "jp.brarovik.krarmy",
        // 中国語
        "jp.brarovik.cnarmy",
    };

    /// <summary>
    /// Index 1 selects the texture paths ending in _En, while the other entries share the base
    /// paths.
    /// </summary>
    public static string[] localizedUITexturePath = new string[] {
        "Localize/UI_Localized",
        "Localize/UI_Localized_En",
        "Localize/UI_Localized",
        "Localize/UI_Localized",
    };

    public static string[] localizedHelp01TexturePath = new string[] {
        "Localize/UI_Localized_Help_001",
        "Localize/UI_Localized_Help_001_En",
        "Localize/UI_Localized_Help_001",
        "Localize/UI_Localized_Help_001",
    };

    public static string[] localizedHelp02TexturePath = new string[] {
        "Localize/UI_Localized_Help_002",
        "Localize/UI_Localized_Help_002_En",
        "Localize/UI_Localized_Help_002",
        "Localize/UI_Localized_Help_002",
    };

    static Property()
    {
        init();
    }

    public static void init()
    {
        // Because release starts true, these assignments replace the field initializers whenever
        // init runs, including the run from the static constructor.
        if (release) {
            SAVE_VERSION = "9999";
			skipOP = false;
			auto = false;
			analytics = true;
            logging = false;
            // With BundleIndex at 1, this takes the second entry of extendIdentifiers.
            BundleIdentifier = Property.extendIdentifiers[Property.BundleIndex];
            setLanguage();
		}
	}

    /// <summary>
    /// LanguageIndex is fixed at 1, the English entry in supportLanguages, whatever the device
    /// language is.
    /// </summary>
    private static void setLanguage()
    {
        Property.LanguageIndex = 1;
    }
}
