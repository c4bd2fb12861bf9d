/*
 * Drives the option window. Open reads the BGM, SE and vibration flags from GameData into local
 * fields. Each toggle press flips a field, and UpdateOptionValues then redraws the three buttons
 * and writes the flags back. The Opening and Ending event prefabs can be replayed from here once
 * the ending has been reached. While one plays, MoviePlaying swallows every button until
 * CloseMovieRequest destroys the instance and restarts the status music.
 */
using UnityEngine;

/// <summary>
/// メニューを表現するクラス
/// </summary>
public class Menu_Option : Menu
{
	public GameObject ButtonBGM;
	public GameObject ButtonSE;
	public GameObject ButtonVIBE;
	
	public GameObject AfterEndingObject;
	
	private UIButton mButtonBGM;
	private UIButton mButtonSE;
	private UIButton mButtonVIBE;
	
	private bool useBGM;
	private bool useSE;
	private bool useVIBE;
	
	public SpriteText BGMText;
	public SpriteText SEText;
	public SpriteText VIBEText;
	public SpriteText OpeningText;
	public SpriteText EndingText;
	
	private bool MoviePlaying;
	private GameObject mPlayingObject;
	
	public override void Open( GameObject iResumeObject, bool iIsAnimation )
	{
		base.Open( iResumeObject, iIsAnimation );
		
		MoviePlaying = false;
		mPlayingObject = null;
		
		AssignLocalizedStrings();
		
		// The whole hierarchy is activated before the UIButton lookups; AfterEndingObject is
		// turned back off below unless the ending was achieved.
		gameObject.SetActiveRecursively(true);
		
		mButtonBGM = ButtonBGM.GetComponent<UIButton>();
		mButtonSE = ButtonSE.GetComponent<UIButton>();
		mButtonVIBE = ButtonVIBE.GetComponent<UIButton>();

		useBGM = GameData.GetUseBGM();
		useSE = GameData.GetUseSE();
		useVIBE = GameData.GetUseVIBE();
		
		
		UpdateOptionValues();
		
		if ( GameData.GetEndingAchieved() )
		{
			AfterEndingObject.SetActiveRecursively(true);
		}
		else
		{
			AfterEndingObject.SetActiveRecursively(false);
		}
	}
	
	public override void Close( bool iIsAnimation )
	{
		PlayerPrefs.Save();
		base.Close(iIsAnimation);
	}
	
	private void AssignLocalizedStrings()
	{
		BGMText.Text = GameString.GetString( "BGM" );
		SEText.Text = GameString.GetString( "SE" );
		VIBEText.Text = GameString.GetString( "VIBE" );
		OpeningText.Text = GameString.GetString( "Show_Opening" );
		EndingText.Text = GameString.GetString( "Show_Ending" );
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
		
		// This is checked after the base handler, so base handling still runs during a movie, but
		// none of the cases below do.
		if ( MoviePlaying )
		{
			return true;
		}
		
		bool lIsPressed = false;
		
		switch ( iButton.name )
		{
			case "BGM":
			{
				useBGM = !useBGM;
				break;
			}
			case "SE":
			{
				useSE = !useSE;
				break;
			}
			case "VIBE":
			{
				useVIBE = !useVIBE;
				if ( useVIBE )
				{
					// Vibrates only when the toggle ends in the on state.
					iPhoneUtils.Vibrate();
				}
				break;
			}
			case "ShowOpening":
			{
				MoviePlaying = true;
				// The instance is kept so CloseMovieRequest can destroy it, and the event object
				// is given a reference to this window.
				mPlayingObject = (GameObject)Instantiate( Resources.Load( "Event/Opening" ) );
				Opening lOpening = mPlayingObject.GetComponent<Opening>();
				lOpening.SetCreateFromOption( true );
				lOpening.SetOptionWindowRef( this );
				lIsPressed = true;
				break;
			}
			case "ShowEnding":
			{
				MoviePlaying = true;
				mPlayingObject = (GameObject)Instantiate( Resources.Load( "Event/Ending" ) );
				Ending lEnding = mPlayingObject.GetComponent<Ending>();
				lEnding.SetCreateFromOption( true );
				lEnding.SetOptionWindowRef( this );
				lIsPressed = true;
				break;
			}
			default:
			{
				break;
			}
		}

		// Runs for every button that reaches here, so music is restarted or stopped even after a
		// non-toggle press.
		UpdateOptionValues();
		
		if ( !useBGM )
		{
			SoundPool.StopBGM();
		}
		else
		{
			SoundPool.PlayBGM( "Status" );
		}

		
		
		// The three toggles leave the result false; only the two movie buttons report the press as
		// handled.
		return lIsPressed;
	}
	
	private void UpdateOptionValues()
	{
		mButtonBGM.SetState( useBGM ? 0 : 3 );
		mButtonSE.SetState( useSE ? 0 : 3 );
		mButtonVIBE.SetState( useVIBE ? 0 : 3 );
		GameData.SetUseBGM( useBGM );
		GameData.SetUseSE( useSE );
		GameData.SetUseVIBE( useVIBE );
	}
	
	public void CloseMovieRequest()
	{
		MoviePlaying = false;
		
		if ( mPlayingObject != null )
		{
			Destroy( mPlayingObject );
			mPlayingObject = null;
		}
		
		SoundPool.StopBGM();
		
		SoundPool.PlayBGM( "Status" );
	}
}
