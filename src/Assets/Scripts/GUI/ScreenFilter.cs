/*
 * Controls a full-screen GUITexture overlay on this singleton. Reset and StartGray set a fixed
 * tint, while the alarm and shutdown methods set a starting colour and then play a named animation
 * clip on the same object. Each method works through GetInstance, so the singleton must exist
 * first.
 */
using UnityEngine;

/*!
	@class	ScreenFilter
	@brief	スクリーンフィルター
	*/
public class ScreenFilter : EL_Singleton<ScreenFilter>
{
//------------------------------------------------------------------------------
//	オーバーライドメソッド

	//!<	初期化
	protected override void Initialize()
	{
	}
	
//------------------------------------------------------------------------------
//	スタティックメソッド

	//!<	通常状態へ
	public static void Reset()
	{
		// Alpha zero makes the overlay invisible.
		GetInstance().guiTexture.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	}

	//!<	赤アラーム
	public static void StartRedAlerm()
	{
		GetInstance().gameObject.guiTexture.color = Color.red;
		GetInstance().gameObject.animation.Play( "Alert_Red" );
	}
	
	//	赤アラーム
	public static void StartRedAlermShort()
	{
		// Starts as fully transparent red, while StartRedAlerm starts as opaque red.
		GetInstance().gameObject.guiTexture.color = new Color(1.0f, 0.0f, 0.0f, 0.0f);
		GetInstance().gameObject.animation.Play( "Alert_RedShort" );
	}

	//!<	黒で消える
	public static void StartBlackShutdown()
	{
		// Starts fully transparent, so the black clip has to bring the colour up.
		GetInstance().gameObject.guiTexture.color = Color.clear;
		GetInstance().gameObject.animation.Play( "Alert_Black" );
	}
	

	//!<	灰色画面
	public static void StartGray()
	{
		// Black at 30% alpha dims the screen without hiding it.
		GetInstance().guiTexture.color = new Color(0.0f, 0.0f, 0.0f, 0.3f );
	}
}
