/*
 * Turns a completed store purchase into its in-game reward. buyItem strips the bundle-identifier
 * prefix from the product ID, then either grants stones through addPoint for IDs starting with
 * "point" or records ads removal in GameData. addPoint maps point1 to point6 onto fixed stone
 * amounts, plays the purchase sound, returns to the main menu when outside a stage and makes the
 * stone display blink.
 */
using UnityEngine;

public class ItemShop : MonoBehaviour
{
	public const string ADS_REMOVER			= "adsremover";
	public const string ITEM_POINT1			= "point1";
	public const string ITEM_POINT2			= "point2";
	public const string ITEM_POINT3			= "point3";
	public const string ITEM_POINT4			= "point4";
	public const string ITEM_POINT5			= "point5";
	public const string ITEM_POINT6			= "point6";
	public const string ITEM_POINT_PREFIX	= "point";

	private static int STONE_1 = 10000;
	private static int STONE_2 = 30000;
	private static int STONE_3 = 60000;
	private static int STONE_4 = 150000;
	private static int STONE_5 = 350000;
	private static int STONE_6 = 600000;

	/// <summary>
	/// Builds the full product ID, e.g. "point3" becomes BundleIdentifier + ".point3"; buyItem
	/// strips that prefix back off.
	/// </summary>
	public static string GetItemID( string shortID )
	{
		return Property.BundleIdentifier + "." + shortID;
	}

	public void buyItem( string productId )
	{
		string shortID = productId.Replace( Property.BundleIdentifier + ".", string.Empty );

		if ( shortID.StartsWith( ITEM_POINT_PREFIX ) )
		{
			addPoint( shortID );
		}
		else if ( shortID.Equals( ADS_REMOVER ) )
		{
			GameData.SetAdsRemoved( true );
		}
	}

	private static void addPoint( string shortID )
	{
		int point = 0;
		switch ( shortID )
		{
		case ITEM_POINT1: point = STONE_1; break;
		case ITEM_POINT2: point = STONE_2; break;
		case ITEM_POINT3: point = STONE_3; break;
		case ITEM_POINT4: point = STONE_4; break;
		case ITEM_POINT5: point = STONE_5; break;
		case ITEM_POINT6: point = STONE_6; break;
		// Unknown IDs such as "point7" return here, so they grant nothing and skip the sound and
		// menu changes.
		default: return;
		}

		GameData.AddPoint( point );
		SoundPool.Play("41_BuyItem");

		if ( !GameManager.IsStage() )
		{
			GUIManager.CloseMenu( "ShopWindow", null, true, false );
			GUIManager.OpenMenu( "MainMenu", null, true, true );
		}

		Menu_MainMenu.StoneBlink = true;
	}

	public static void addPointDebug( int id )
	{
		addPoint( ITEM_POINT_PREFIX + id.ToString() );
	}
}
