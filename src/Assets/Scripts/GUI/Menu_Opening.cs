/*
 * Runs the title menu. On open it plays the character and logo intro animations, lowers the board
 * when ads are removed, shows the MoreGames button only for bundle 0 with language 0, and starts
 * the status music. Its buttons lead to the save-slot menu, the option and help windows, or the
 * developer site. When Property.skipOP is set, a timed callback closes the menu and opens
 * SelectData, which then consumes that flag.
 */
using UnityEngine;

/// <summary>
/// メニューを表現するクラス
/// </summary>
public class Menu_Opening : Menu
{
	public SpriteText SoundState;
	public GameObject CharaObject;
	public GameObject LogoObject;
	public GameObject BoardObject;
	public GameObject MoreGamesObject;
	public Material TitleMaterial;
	
	public override void Open( GameObject iResumeObject, bool iIsAnimation )
	{
		base.Open( iResumeObject, iIsAnimation );
		
		UpdateStatus();
		
		CharaObject.GetComponentInChildren<Animation>().Play("OP_Diflu_SlideIn");
		LogoObject.GetComponentInChildren<Animation>().Play("OP_Logo_In");
		
		if ( GameData.IsAdsRemoved() )
		{
			BoardObject.GetComponentInChildren<Animation>().Play("OP_Board_Down");
		}
		
		if ( Property.BundleIndex==0 && Property.LanguageIndex==0 )
		{
			MoreGamesObject.gameObject.SetActiveRecursively(true);
		}
		else
		{
			MoreGamesObject.gameObject.SetActiveRecursively(false);
		}
		
		SoundPool.PlayBGM( "Status" );
		
		if ( Property.skipOP )
		{
			// Invoke looks up closeAndNext by its string name, so renaming that method silently
			// breaks the skip.
			Invoke( "closeAndNext", 0.4f );
		}
	}
	
	void closeAndNext()
	{
		Close(true);
		GUIManager.OpenMenu( "SelectData", null, true, false );
	}
	
	/// <summary>
	/// ボタンが押された際に呼ばれるイベント
	/// </summary>
	/// <param name="iButton">
	/// 具体的に何が押されたのかを知る為のボタンオブジェクトです
	/// </param>
	/// <returns>
	/// 同様のイベントの呼び出しを省略する場合にはtrueを返してください
	/// </returns>
	protected override bool OnMenuButtonPressed( EZGUI_Button iButton )
	{
		
		if ( base.OnMenuButtonPressed(iButton) == true )
		{
			return true;
		}

		bool lIsPressed = false;
		
		switch ( iButton.name )
		{
			case "GameStart":
			{
				Close();
				GUIManager.OpenMenu( "SelectData", null );
				lIsPressed = true;
				break;
			}
			case "Option":
			{
				GUIManager.OpenMenu( "OptionWindow", gameObject );
				lIsPressed = true;
				break;
			}
			case "Help":
			{
				GUIManager.OpenMenu( "HelpWindow", gameObject );
				lIsPressed = true;
				break;
			}
			case "MoreGames":
			{
				Native.goDeveloperSite();
				lIsPressed = true;
				break;
			}
		}

		return lIsPressed;
	}
	
	private void UpdateStatus()
	{
	}
	
	protected override void Update()
	{
		base.Update();
		
		// Escape quits the application only in a release build of bundle 2; other builds ignore
		// the key here.
		if ( Property.release && Property.BundleIndex==2 && Input.GetKeyDown( KeyCode.Escape ) )
		{
			Native.applicationQuit();
		}
	}
}
