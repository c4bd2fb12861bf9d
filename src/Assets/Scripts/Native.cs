/*
 * Wraps calls from Unity into Android Java helper classes named after the bundle identifier:
 * InAppBillingHelper for the store, AnalyticsHelper for page tracking and AppHelper for settings,
 * review links, ads state, boot time and quitting. Each method that reaches Java first checks
 * Property.release; outside release builds nothing crosses to Java and getters return fixed
 * values, such as ads removed and screen lock on. Each call builds a fresh AndroidJavaClass and
 * calls a static Java method by its string name, so a renamed Java method needs the matching
 * string changed here. The only shared state is the flag that GetApplicationBootTime sets and
 * IsNativeTimeReceived reads.
 */
using UnityEngine;
using System;

public static class Native
{
	/// <summary>
	/// Tells whether the last GetApplicationBootTime call produced a parsed time; it stays false
	/// until that call runs.
	/// </summary>
	private static bool isNativeTimeReceived = false;

	public static void ShowIndicator()
	{
		if ( !Property.release ) { return; }
	}

	public static void HideIndicator()
	{
		if ( !Property.release ) { return; }
	}

	public static void CallItemList()
	{
		if ( !Property.release ) { return; }

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".InAppBillingHelper" );
		helper.CallStatic( "showItemList" );
	}

	public static void RequestPurchase( int index )
	{
		if ( !Property.release ) { return; }

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".InAppBillingHelper" );
		helper.CallStatic( "requestMarket", index );
	}

	public static void TrackPageView( string page )
	{
		if ( !Property.release ) { return; }
		// Analytics is gated twice, so a release build with Property.analytics off sends nothing.
		if ( !Property.analytics ) { return; }

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".AnalyticsHelper" );
		helper.CallStatic( "trackPageView", page );
	}

	public static void TrackLevelCount( int level )
	{
		// Level, dance and prize counts go out as page views under short paths, e.g. level 12
		// becomes "/L/12".
		TrackPageView( "/L/" + level );
	}

	public static void TrackDanceCount( int dance )
	{
		TrackPageView( "/D/" + dance );
	}

	public static void TrackPrizeCount( int prize )
	{
		TrackPageView( "/P/" + prize );
	}

	public static void goReview()
	{
		if ( !Property.release ) { return; }

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".AppHelper" );
		if ( helper != null )
		{
			helper.CallStatic( "goReview" );
		}
	}

	public static void goDeveloperSite()
	{
		if ( !Property.release ) { return; }

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".AppHelper" );
		if ( helper != null )
		{
			helper.CallStatic( "goDeveloperSite" );
		}
	}

	public static bool getScreenLockMode()
	{
		if ( !Property.release ) { return true; }

		bool isLock = true;
		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".AppHelper" );
		if ( helper != null )
		{
			string mode = helper.CallStatic< string >( "getScreenLockMode" );
			// The Java side returns the mode as text; only the exact string "true" counts as
			// locked.
			isLock = mode.Equals( "true" );
		}
		return isLock;
	}

	public static void setScreenLockMode( bool flag )
	{
		if ( !Property.release ) { return; }

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".AppHelper" );
		if ( helper != null )
		{
			helper.CallStatic( "setScreenLockMode", flag ? "true" : "false" );
		}
	}

	public static int getSoundResume()
	{
		if ( !Property.release ) { return 0; }

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".AppHelper" );
		if ( helper != null )
		{
			int resume = helper.CallStatic< int >( "getSoundResume" );
			return resume;
		}
		return 0;
	}

	public static bool IsAdsRemoved()
	{
		if ( !Property.release ) { return true; }

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".AppHelper" );
		if ( helper != null )
		{
			int removed = helper.CallStatic< int >( "isAdsRemoved" );
			// Java reports an int flag; only 1 means ads are removed, and any other value means
			// they are shown.
			return removed == 1;
		}
		return false;
	}

	public static void SetShopMenuButton( bool flag )
	{
		if ( !Property.release ) { return; }

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".AppHelper" );
		helper.CallStatic( "setShopMode", flag );
	}

	public static bool IsDailyPresentEnable()
	{
		if ( !Property.release ) { return true; }

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".AppHelper" );
		int enable = helper.CallStatic< int >( "isDailyPresentEnable" );
		return enable == 1;
	}

	public static bool IsNativeTimeReceived()
	{
		return isNativeTimeReceived;
	}

	public static DateTime GetApplicationBootTime()
	{
		if ( !Property.release )
		{
			// Outside release the time counts as received, so callers checking
			// IsNativeTimeReceived go on with DateTime.MinValue.
			isNativeTimeReceived = true;
			return DateTime.MinValue;
		}

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".AppHelper" );
		string bootTime = helper.CallStatic< string >( "getApplicationBootTime" );
		// The flag is cleared before parsing, so a null, empty or unparsable string leaves it
		// false and the method returns DateTime.MinValue.
		isNativeTimeReceived = false;

		if ( bootTime != null && !bootTime.Equals( string.Empty ) )
		{
			try
			{
				DateTime time = DateTime.Parse( bootTime );
				isNativeTimeReceived = true;
				return time;
			}
			catch ( Exception )
			{
				return DateTime.MinValue;
			}
		}
		return DateTime.MinValue;
	}

	public static bool isIphone4s()
	{
		if ( !Property.release ) { return false; }
		return false;
	}

	public static void applicationQuit()
	{
		if ( !Property.release ) { return; }
		// Quitting and the age check reach Java only when the bundle index is 2; any other bundle
		// returns at once.
		if ( Property.BundleIndex != 2 ) { return; }

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".AppHelper" );
		helper.CallStatic( "quit" );
	}

	public static void agecheck()
	{
		if ( !Property.release ) { return; }
		if ( Property.BundleIndex != 2 ) { return; }

		AndroidJavaClass helper = new AndroidJavaClass( Property.BundleIdentifier + ".AppHelper" );
		helper.CallStatic( "agecheck" );
	}
}
