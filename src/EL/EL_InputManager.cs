/*
 * Treats the left mouse button as one touch and gives its phase for each frame the button is down
 * or released.
 */
using UnityEngine;

/// <summary>
/// タッチ入力（マウスの左ボタンをタッチとして扱う）
/// </summary>
public class EL_InputManager
{
	//!< タッチ情報
	public struct Touch
	{
		public Vector2 position;	//!< 画面上の位置
		public TouchPhase phase;	//!< 状態
	}

	//!< タッチ中と離したフレームに true（iTouch の前の位置と比べて Moved / Stationary）
	public static bool GetTouch( ref Touch iTouch )
	{
		TouchPhase aPhase;
		if ( Input.GetMouseButtonDown( 0 ) )
		{
			aPhase = TouchPhase.Began;
		}
		else if ( Input.GetMouseButton( 0 ) )
		{
			Vector3 aLastPosition = iTouch.position;
			// Moved or Stationary compares the mouse with the position stored in the caller's
			// struct by the last call, so the same struct has to be passed every frame.
			aPhase = ( Input.mousePosition == aLastPosition ) ? TouchPhase.Stationary : TouchPhase.Moved;
		}
		else if ( Input.GetMouseButtonUp( 0 ) )
		{
			aPhase = TouchPhase.Ended;
		}
		else
		{
			// With no button activity the struct is left unchanged.
			return false;
		}

		iTouch.position = Input.mousePosition;
		iTouch.phase = aPhase;
		return true;
	}
}
