/*
 * A singleton that runs the in-game HUD. It gathers every child Menu by name into a static map and
 * opens or closes those menus with side or vertical animation names. It also shows the stage
 * number and score and rescales itself to the screen aspect. Initialize builds the map and the
 * sub-weapon selector that the static helpers depend on. Start then closes and deactivates every
 * menu and opens "Opening". A press on the Pause button pauses the game and opens the Pause menu,
 * and OnClosed unpauses the game when the menu named Pause closes.
 */
using UnityEngine;
using System.Collections.Generic;

/*!
	@class	GUIManager
	@brief	ゲーム中のUIの処理を管理
	*/
public class GUIManager : EL_Singleton<GUIManager>
{
//------------------------------------------------------------------------------
//	定数

	private const string	MENU_OPEN_NORMAL	 = "Menu_Open_Side";
	private const string	MENU_OPEN_REVERSE	 = "Menu_Open_Reverse_Side";
	private const string	MENU_CLOSE_NORMAL	 = "Menu_Close_Side";
	private const string	MENU_CLOSE_REVERSE	 = "Menu_Close_Reverse_Side";
	/// <summary>
	/// The _V names are the vertical animations, used by the overloads whose iIsVertical is true;
	/// the others are the side animations.
	/// </summary>
	private const string	MENU_OPEN_NORMAL_V = "Menu_Open";
	private const string	MENU_OPEN_REVERSE_V = "Menu_Open_Reverse";
	private const string	MENU_CLOSE_NORMAL_V = "Menu_Close";
	private const string	MENU_CLOSE_REVERSE_V = "Menu_Close_Reverse";

//------------------------------------------------------------------------------
//	インスペクタ上で設定

	public Vector2		BasedResolution;	//!<	基準解像度

	//  メインメニュー
	public GameObject 	MainGroup; 		//!<	素材のグループ
	public SpriteText	Main_StageLabel;	//!<	ステージラベル
	public SpriteText	Main_StageValue;	//!<	ステージの値
	public StartStageUI	StartStageUI;		//!<	ステージ開始時表示
	public GameObject	RewardWeapon;		//!<	サブウェポンの画面
	public SpriteText	Main_ScoreLabel;	//!<	スコアラベル
	public GameObject	Warning;			//!<	注意表示
	public GameObject	NewWeapon;			//!<	ニューウェポン表示
	public GameObject	PauseResumeButton;	//!<	ポーズ中画面を閉じるボタン
	public GameObject	SubWeaponController_000;	//	Android用サブウェポンコントローラー
	public Material	UILocalizedMaterial;	//	Localized用UIMaterial

//-----------------------------------------------------------------------------
//	ローカル変数

	static int sScore;	//!<	スコア仮保存

	/// <summary>
	/// Static so that InitializationForTheStage can reach it without an instance; it is set in
	/// Initialize.
	/// </summary>
	static SubWeaponSelector	sSubWeaponSelector	= null;	//!<	サブウェポンセレクター

//-----------------------------------------------------------------------------
//	スタティック変数

	static Dictionary<string, Menu>	sMenuMap;	//!<	menu name / Menu

//-----------------------------------------------------------------------------
//	スタティックメソッド

	//	ステージ初期化
	public static void InitializationForTheStage()
	{
		// Syncing sScore to the current points stops UpdateScore from rewriting the label until
		// the points change.
		sSubWeaponSelector.InitializationForTheStage();
		sScore = GameData.GetPoint();
		// Plays the animation on the child named "Icon" of the score label's parent.
		EL_Singleton<GUIManager>.GetInstance().Main_ScoreLabel.transform.parent.FindChild("Icon").animation.Play();
	}

	//	メニュー取得
	public static Menu GetMenu( string iMenuName )
	{
		// Returns null for an unknown name, where the dictionary indexer would throw.
		if ( sMenuMap.ContainsKey(iMenuName) ) return sMenuMap[iMenuName];
		return null;
	}
	
	//	ポーズ中を画面を閉じる
	public static void HidePauseMenu()
	{
		// Presses only while the resume button is active, so a call when the pause screen is not
		// showing does nothing.
		if ( EL_Singleton<GUIManager>.GetInstance().PauseResumeButton.active )
		{
			EL_Singleton<GUIManager>.GetInstance().PauseResumeButton.GetComponent<EZGUI_Button>().PressSimulate();
		}
	}

	//	メニューあける
	public static bool OpenMenu( string iMenuName, GameObject iResumeObject, bool iIsAnimation = true, bool iIsReverse = false )
	{
		if ( !sMenuMap.ContainsKey(iMenuName) ) return false;
		
		Menu aMenu = sMenuMap[iMenuName];
		// A menu that is already open is left alone, and the call returns false.
		if ( aMenu.IsOpen() ) return false;

		// The close animation is stored now so that a later Close uses the matching side. For
		// example, iIsReverse false gives Menu_Open_Side and Menu_Close_Side.
		aMenu.SetAnimation_Open( !iIsReverse ? MENU_OPEN_NORMAL : MENU_OPEN_REVERSE );
		aMenu.SetAnimation_Close( !iIsReverse ? MENU_CLOSE_NORMAL : MENU_CLOSE_REVERSE );
		aMenu.Open( iResumeObject, iIsAnimation );

		return true;
	}
	
	//	メニューあける
	public static bool OpenMenu( string iMenuName, GameObject iResumeObject, bool iIsAnimation, bool iIsReverse, bool iIsVertical )
	{
		// A call that is not vertical goes to the side-animation overload unchanged.
		if ( !iIsVertical ) return OpenMenu( iMenuName, iResumeObject, iIsAnimation, iIsReverse );
		if ( !sMenuMap.ContainsKey(iMenuName) ) return false;
		
		Menu aMenu = sMenuMap[iMenuName];
		if ( aMenu.IsOpen() ) return false;

		aMenu.SetAnimation_Open( !iIsReverse ? MENU_OPEN_NORMAL_V : MENU_OPEN_REVERSE_V );
		aMenu.SetAnimation_Close( !iIsReverse ? MENU_CLOSE_NORMAL_V : MENU_CLOSE_REVERSE_V );
		aMenu.Open( iResumeObject, iIsAnimation );

		return true;
	}
	
	//	メニュー閉じる
	public static bool CloseMenu( string iMenuName, GameObject iResumeObject, bool iIsAnimation = true, bool iIsReverse = false )
	{
		if ( !sMenuMap.ContainsKey(iMenuName) ) return false;
		
		Menu aMenu = sMenuMap[iMenuName];
		// Closing depends on IsControl rather than IsOpen, so a menu that reports no control
		// returns false.
		if ( !aMenu.IsControl() ) return false;

		aMenu.SetAnimation_Open( !iIsReverse ? MENU_OPEN_NORMAL : MENU_OPEN_REVERSE );
		aMenu.SetAnimation_Close( !iIsReverse ? MENU_CLOSE_NORMAL : MENU_CLOSE_REVERSE );
		aMenu.Close( iResumeObject, iIsAnimation );

		return true;
	}
	
	//	メニュー閉じる
	public static bool CloseMenu( string iMenuName, GameObject iResumeObject, bool iIsAnimation, bool iIsReverse, bool iIsVertical )
	{
		if ( !iIsVertical ) return CloseMenu( iMenuName, iResumeObject, iIsAnimation, iIsReverse );
		if ( !sMenuMap.ContainsKey(iMenuName) ) return false;

		Menu aMenu = sMenuMap[iMenuName];
		if ( !aMenu.IsControl() ) return false;
		aMenu.SetAnimation_Open( !iIsReverse ? MENU_OPEN_NORMAL_V : MENU_OPEN_REVERSE_V );
		aMenu.SetAnimation_Close( !iIsReverse ? MENU_CLOSE_NORMAL_V : MENU_CLOSE_REVERSE_V );
		aMenu.Close( iResumeObject, iIsAnimation );

		return true;
	}
	
	//	メイングループの表示設定
	public static void SetMainGroup( bool iIsActive )
	{
		EL_Singleton<GUIManager>.GetInstance().MainGroup.SetActiveRecursively( iIsActive );
	}

//-----------------------------------------------------------------------------
//	メソッド

	//	ボタン処理
	void OnButtonPressed( EZGUI_Button iButton )
	{
		// Buttons are told apart by GameObject name, and only "Pause" is handled here.
		switch ( iButton.name )
		{
			case "Pause":
				// Pauses only during a stage whose number is above 0. The indexer below throws if
				// no child menu is named "Pause".
				if ( GameManager.IsStage() && GameData.GetStage() > 0 )
				{	//	ステージ中
					GameManager.Pause(true);
					// Opens the menu directly with no animation, which skips OpenMenu's IsOpen
					// check and animation-name setup.
					sMenuMap["Pause"].Open( gameObject, false );
				}
				break;
		}
	}

	//	メニューが閉じた
	protected virtual void OnClosed( Menu iMenu )
	{
		switch ( iMenu.name )
		{
			case "Pause":
				GameManager.Pause(false);
				break;
		}
	}

	//	解像度適応
	void ResolutionAdjustment()
	{
		//----------------------------------------------------------------------
		//	自身の調整
		Vector3 aScale = new Vector3(1,1,1);
		// The x scale is the screen aspect divided by the base aspect. For example, 1280x720
		// (1.778) against 960x640 (1.5) gives 1.185, while y and z stay 1. Children get the same
		// factor through OnResolutionAdjustment, and DontRequireReceiver lets objects without that
		// handler pass.
		aScale.x = (float)Screen.width / Screen.height / (BasedResolution.x / BasedResolution.y);
		transform.localScale = aScale;

		//	子供達含めて調整
		gameObject.BroadcastMessage(
			"OnResolutionAdjustment",
			aScale.x,
			SendMessageOptions.DontRequireReceiver
		);
	}

//-----------------------------------------------------------------------------
//	オーバーライドメソッド

	//	初期化
	override protected void Initialize()
	{
		//----------------------------------------------------------------------
		//	メニュー取得
		sSubWeaponSelector	= GetComponentInChildren<SubWeaponSelector>();
		sMenuMap				= new Dictionary<string, Menu>();
		// A value of -1 makes the next LateUpdate write the stage label, unless the stage itself
		// is -1.
		sStage = -1;
		foreach ( Menu aMenu in GetComponentsInChildren<Menu>() )
		{
			// Dictionary.Add throws on a duplicate key, so each child Menu needs a unique name.
			sMenuMap.Add( aMenu.name, aMenu );
		}
		// The localized UI texture is chosen by the current language index.
		UILocalizedMaterial.mainTexture = (Texture2D)Resources.Load( Property.localizedUITexturePath[Property.LanguageIndex], typeof(Texture2D) );
	}

	//!<	開始時処理
	void Start()
	{
		ResolutionAdjustment();

		//------------------------------------------------------------------------------
		//	Label
		Main_StageLabel.Text	= GameString.GetString( "Stage" );

		//!<	set sub menu of a state
		foreach ( Menu aMenu in sMenuMap.Values )
		{
			// Every menu starts closed without animation and deactivated before "Opening" is shown
			// with the reverse side animations.
			aMenu.Close(false);
			aMenu.gameObject.SetActiveRecursively( false );
		}

		//!<	メインメニュー開始
		OpenMenu( "Opening", gameObject, false, true );

		//	警告閉じる
		Warning.SetActiveRecursively(false);
	}


	//	更新
	void Update()
	{
		// The scale is recomputed every frame while paused, so a screen change during a pause is
		// applied.
		if ( GameManager.IsPause() == true ) ResolutionAdjustment();
	}

	/// <summary>
	/// Static, so the value outlives any single GUIManager instance.
	/// </summary>
	static int		sStage	= -1;	//	表示ステージ

//-----------------------------------------------------------------------------
//	メソッド

	//!<	更新(遅い更新)
	void LateUpdate()
	{
		//	ステージ数変更
		int aStage	= GameData.GetStage();
		// The label text is touched only when the stage changes.
		if ( aStage != sStage )
		{
			Main_StageValue.Text	= aStage.ToString();
			sStage = aStage;
		}

		//	スコア更新
		UpdateScore();
	}



	//	スコア表示の更新
	public void UpdateScore()
	{
		// The label shows points gained since the stage began. For example, 1500 total with 1000
		// at the start shows "500". sScore keeps the total, not the shown value.
		if ( sScore != GameData.GetPoint() )
		{
			Main_ScoreLabel.Text	= ( GameData.GetPoint() - GameManager.GetStartStagePoint() ).ToString();
			sScore				= GameData.GetPoint();
		}

	}
}
