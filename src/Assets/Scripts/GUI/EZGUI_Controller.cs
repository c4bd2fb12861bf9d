using UnityEngine;

/*!
	@class	EZGUI_Controller
	@brief	EZGUIの制御
*/
public class EZGUI_Controller : MonoBehaviour
{
	bool mIsDispachMessage;	//!< イベントの反復阻止用


//-----------------------------------------------------------------------------
// オーバーライドメソッド

	//!<	ボタンが押された時の処理
	public virtual void OnButtonPressed( EZGUI_Button iButton )
	{
		if ( !mIsDispachMessage ) {
			mIsDispachMessage = true;
			gameObject.SendMessage( "OnButtonPressed", iButton );
			mIsDispachMessage = false;
		}
	}

	// Use this for initialization
	protected virtual void Awake()
	{
		mIsDispachMessage = false; 
	}
}
