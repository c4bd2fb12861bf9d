/*
 * Opens and closes a window object, plays optional open and close clips, and sends OnOpen,
 * OnOpened, OnClose and OnClosed to the object given at Open or Close. OnOpened and OnClosed come
 * at once when no clip plays; otherwise Update sends them after the clip stops. IsOpen stays true
 * through the closing clip, while IsControl is false during either clip.
 */
using UnityEngine;

/// <summary>
/// 開閉するウィンドウ。開閉の通知は開いた側（レジュームオブジェクト）にだけ、自分を引数に送る
/// OnOpen / OnOpened（開くアニメーション後） / OnClose / OnClosed（閉じるアニメーション後）
/// </summary>
public class EL_Window : MonoBehaviour
{
	private GameObject mResumeObject = null;		//!< 通知先（null なら通知しない）
	private bool mIsOpen = false;					//!< 開いているか
	private bool mIsOpening = false;				//!< 開くアニメーション中
	private bool mIsClosing = false;				//!< 閉じるアニメーション中
	private string mAnimation_Open = string.Empty;	//!< 開くアニメーション名
	private string mAnimation_Close = string.Empty;	//!< 閉じるアニメーション名

	//!< 開くアニメーションの設定
	public void SetAnimation_Open( string iName )
	{
		mAnimation_Open = iName;
	}

	//!< 閉じるアニメーションの設定
	public void SetAnimation_Close( string iName )
	{
		mAnimation_Close = iName;
	}

	//!< 開く
	public virtual void Open( GameObject iResumeObject, bool iIsAnimation )
	{
		mResumeObject = iResumeObject;
		gameObject.active = true;
		mIsOpen = true;
		// Opening during the closing clip cancels it, so Update will not finish that close.
		mIsClosing = false;

		CallbackMessage( "OnOpen" );

		// A missing clip or Animation component, or an inactive object, leads to OnOpened at once.
		mIsOpening = iIsAnimation && PlayAnimation( mAnimation_Open );
		if ( !mIsOpening )
		{
			CallbackMessage( "OnOpened" );
		}
	}

	//!< 閉じる（通知先を指定）。派生クラスの閉じる処理（Close( bool )）を通る
	public virtual void Close( GameObject iResumeObject, bool iIsAnimation )
	{
		mResumeObject = iResumeObject;
		// The resume object is replaced first, so every message of this close goes to the new one.
		Close( iIsAnimation );
	}

	//!< アニメーション付きで閉じる
	public void Close()
	{
		Close( true );
	}

	//!< 開いた側へ戻る形で閉じる
	public virtual void Close( bool iIsAnimation )
	{
		mIsOpening = false;

		CallbackMessage( "OnClose" );

		// 開いていないウィンドウはアニメーションせずに閉じる
		mIsClosing = iIsAnimation && mIsOpen && PlayAnimation( mAnimation_Close );
		if ( !mIsClosing )
		{
			EndClose();
		}
	}

	//!< 開いているか（閉じるアニメーション中も開いている）
	public bool IsOpen()
	{
		return mIsOpen;
	}

	//!< 操作できるか（開いていて、開閉アニメーション中でない）
	public virtual bool IsControl()
	{
		return mIsOpen && !mIsOpening && !mIsClosing;
	}

	//!< 閉じ終わった時の派生クラスの処理
	protected virtual void FinishClose()
	{
	}

	//!< 通知先へメッセージを送る
	protected void CallbackMessage( string iMessage )
	{
		if ( mResumeObject != null )
		{
			mResumeObject.SendMessage( iMessage, this, SendMessageOptions.DontRequireReceiver );
		}
	}

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	//!< 開閉アニメーションの終了待ち
	protected virtual void Update()
	{
		if ( mIsOpening && !IsPlayingAnimation( mAnimation_Open ) )
		{
			mIsOpening = false;
			CallbackMessage( "OnOpened" );
		}

		if ( mIsClosing && !IsPlayingAnimation( mAnimation_Close ) )
		{
			mIsClosing = false;
			EndClose();
		}
	}

	//!< 閉じ終わり
	private void EndClose()
	{
		// mIsOpen is cleared before FinishClose and OnClosed, so both see the window as closed.
		mIsOpen = false;
		FinishClose();
		CallbackMessage( "OnClosed" );
	}

	//!< ウィンドウのアニメーションにそのクリップがあれば再生（非アクティブでは再生できない）
	private bool PlayAnimation( string iName )
	{
		Animation aAnimation = animation;
		if ( aAnimation == null || string.IsNullOrEmpty( iName ) || !gameObject.active ) return false;
		if ( aAnimation[iName] == null ) return false;
		return aAnimation.Play( iName );
	}

	private bool IsPlayingAnimation( string iName )
	{
		Animation aAnimation = animation;
		return aAnimation != null && aAnimation.IsPlaying( iName );
	}
}
