/*
 * A wrapper around an EZGUI UIButton that passes presses to the nearest ancestor EZGUI_Controller,
 * playing an optional click sound first. Awake looks for that controller and, only if it finds
 * one, points the UIButton callback at OnPressed. The wrapper also exposes toggles for enabled
 * state, collider-based input, visibility and tint. It can carry one untyped parameter that
 * callers store and then read back by type.
 */
using UnityEngine;

/*!
	@class	EZGUI_Button
	@brief	EZGUI用のボタン
	*/
[RequireComponent(typeof(UIButton))]
public class EZGUI_Button : MonoBehaviour
{
	public string		ClickSoundName = string.Empty;	//!< クリック時のサウンド
	public bool			useClickSound;					//!< クリック時のサウンドを鳴らすか

	private UIButton		mButton;		//!< EZGUIのボタン
	private BoxCollider	mCollider;		//!< ボタンのコライダー
	private EZGUI_Controller mController;	//!< EZGUIのコントローラー

	private object mParameter;	//!< ボタンに関連づけるパラメータ


	//!< 有効無効の設定
	public void SetEnable( bool iEnable )
	{
		mButton.controlIsEnabled	= iEnable;
	}

	//!< 有効無効のチェック
	public bool IsEnable()
	{
		return mButton.controlIsEnabled;
	}

	//!< 操作有効無効の設定
	public void SetControl( bool iEnable )
	{
		GetCollider().enabled = iEnable;
	}
	
	//!< 操作有効無効のチェック
	public bool IsControl()
	{
		return GetCollider().enabled;
	}
	
	//!< 表示非表示の設定
	public void SetHide( bool iIsHide )
	{
		mButton.Hide( iIsHide );
	}

	//!< 表示非表示のチェック
	public bool IsHidden()
	{
		return mButton.IsHidden();
	}

	//!< 内部ボタンの取得
	public UIButton GetButton()
	{
		return mButton;
	}

	//!< ボタンに関連づけらているパラメータチェック
	public bool IsParameterType<T_TYPE>()
	{
		// Returns false for a null parameter even when T_TYPE could hold null.
		return ( mParameter != null && ( mParameter is T_TYPE ) );
	}

	//!< ボタンにパラメータの紐づけ
	public void SetParameter<T_TYPE>( T_TYPE iParameter )
	{
		mParameter = iParameter;
	}

	//!< ボタンに紐づけられているパラメータの取得
	public T_TYPE GetParameter<T_TYPE>()
	{
		// This is an unchecked cast, so it throws when the stored object is not a T_TYPE; check
		// with IsParameterType first.
		return (T_TYPE)mParameter;
	}

	//!< ボタンにライトを当てる
	public void SetHighlight()
	{
		gameObject.renderer.material.SetColor( "_Color", Color.white );
	}

	//!< ボタンのライトを解除する
	public void UnsetHighlight()
	{
		gameObject.renderer.material.SetColor( "_Color", new Color(0.5f, 0.5f, 0.5f, 1.0f) );
	}



	//!< 自動初期化
	private void Awake()
	{
		mButton			= GetComponent<UIButton>();
		mCollider			= GetComponent<BoxCollider>();
		mController		= null;
		mParameter		= null;

		// The search starts at the parent, so a controller on this object itself is skipped, and
		// the closest ancestor that has one wins.
		for ( Transform aTransform = transform.parent; aTransform != null; aTransform = aTransform.parent )
		{
			mController = aTransform.GetComponent<EZGUI_Controller>();
			if ( mController != null )
			{	//!	親任せ
				break;
			}
		}
		
		if ( mController != null )
		{
			mButton.scriptWithMethodToInvoke	= this;
			mButton.methodToInvoke				= "OnPressed";
		}

	}

	//!< ボタンのコライダー取得
	private BoxCollider GetCollider()
	{
		// Fetches the collider again when the cached one is null, for example when this runs
		// before Awake.
		if ( mCollider == null )
		{
			mCollider = GetComponent<BoxCollider>();
		}
		return mCollider;
	}
	

	//!<	ボタン本体の処理
	private void OnPressed()
	{
		if ( useClickSound && ClickSoundName != string.Empty )
		{
			SoundPool.Play( ClickSoundName );
		}
		// Both press paths need the controller found in Awake. PressSimulate plays no click sound.
		mController.OnButtonPressed( this );
	}
	
	//!<	ボタン押下のシミュレート
	public void PressSimulate()
	{
		mController.OnButtonPressed( this );
	}
}
