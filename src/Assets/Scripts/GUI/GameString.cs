/*
 * Keeps localized text: each entry has an ID and one string per language, chosen by one shared
 * static index. Initialize builds the ID map from the inspector array, takes the index from
 * Property.LanguageIndex and disables the component.
 */
using UnityEngine;

/*!
	@class GameString
	@brief 文字のマネージャ
	
	文字データ文字列管理
	*/
public class GameString : EL_Singleton<GameString>
{
	[System.Serializable]
	public class String : EL_IDMapValue<string>
	{
		public string 		ID;
		public string[] 	Strings;	//!< 文字群

		public string GetID()
		{
			return ID;
		}
		
	}

	public float[]	characterSpacings;	//!<	字間
	public float[]	lineSpacings;			//!<	行間

	public String[]	Strings;	//!<	文字群
	
	static EL_IDMap<string, String> sStringMap;			//!< IDからそれぞれのデータが取得できるIDMap
	static String[] sStrings			= null;			//!< 文字群の保持

	static int sIndex;	//!< 文字番号

	//!< 文字番号の設定
	public static void SetIndex( int iIndex )
	{
		sIndex	= iIndex;
	}

	//!< 文字番号取得
	public static int GetIndex()
	{
		return sIndex;
	}

	//!< 文字の取得
	public static string GetString( string iID )
	{
		// An unknown ID returns null instead of throwing.
		if ( !sStringMap.ContainsKey( iID ) ) return null;
		String aString	= sStringMap[iID];
		// Example: index 2 on an entry with two strings returns null; a negative index set through
		// SetIndex is not caught and throws.
		if ( sIndex >= aString.Strings.Length ) return null;
		return aString.Strings[sIndex];
	}

	protected override void Initialize()
	{
		sStrings		= Strings;
		sStringMap	= new EL_IDMap<string, String>(sStrings, string.Empty );
		sIndex		= Property.LanguageIndex;
		enabled		= false;
	}


}
