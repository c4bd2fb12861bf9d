/*
 * Pause menu. Resume closes it, and Retry counts a retry and restarts the stage. Back counts a
 * retry, ends the stage, and opens MainMenu with this menu disabled and passed as the resume
 * object.
 */
using UnityEngine;

/// <summary>
/// メニューを表現するクラス
/// </summary>
public class Menu_Pause : Menu
{
	public SpriteText Resume;
	public SpriteText Retry;
	public SpriteText Back;
	
	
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
			case "Resume":
			{
				Close( false );
				lIsPressed = true;
				break;	
			}
			case "Retry":
			{
				GameData.AddRetry( 1 );
				Close( false );
				GameManager.EndStage();
				GameManager.BeginStage();
				lIsPressed = true;
				break;
			}
			case "Back":
			{
				GameData.AddRetry( 1 );
				GameManager.EndStage();
				SetEnabled( false );
				GUIManager.OpenMenu( "MainMenu", gameObject, true, true );
				lIsPressed = true;
				break;
			}
		}
		return lIsPressed;
	}
	
	/// <summary>
	/// メニューが開かれた際に呼ばれるイベント
	/// </summary>
	/// <param name="iMenu">
	/// 自分自身のメニューコンポーネントです
	/// </param>
	protected override void OnOpened( Menu iMenu )
	{
		SetEnabled( true );
		// When the opened event fires, the menu re-enables itself, closes through the base class
		// without animation or resume object, and ends the stage.
		base.Close( null, false );
		
		GameManager.EndStage();
	}
	
	protected override void Start ()
	{
		base.Start();
		// Label texts are set once in Start, so they are not refreshed on later opens.
		AssignLocalizedStrings();
	}
	
	private void AssignLocalizedStrings()
	{
		Resume.Text = GameString.GetString( "Resume" );
		Retry.Text = GameString.GetString( "Retry" );
		Back.Text = GameString.GetString( "GoToStatus" );
	}
}
