/*
 * Moves the camera it is attached to by mouse drag: pan, orbit around a point mLookAtLength in
 * front of it, or zoom toward that point. The mode is chosen in an OnGUI selection grid. Awake
 * aims the camera at the origin and records that distance. Update applies the drag distance since
 * the previous frame. The Initialize button puts the camera back at that distance on the negative
 * Z axis, looking at the origin.
 */
using UnityEngine;

/// <summary>
/// The purpose is confirm the camera setting to keep the whole design.<br />
/// 位置を変更したいカメラに貼り付けて使用して下さい。<br />
/// このスクリプトの目的はプレイヤーの全体のデザインの映り具合を確認するためのものです。<br />
/// </summary>
public class EasyViewerCamera : MonoBehaviour
{
	/// <summary>
	/// Enumerate control type. <br />
	/// 座標変更の種類を表します。<br />
	/// </summary>
	public enum ControlType
	{
		/// <summary>
		/// Transrate <br />
		/// 平行移動<br />
		/// </summary>
		TRANSRATE = 0,
		/// <summary>
		/// Rotation <br />
		/// 回転<br />
		/// </summary>
		ROTATION,
		/// <summary>
		/// Zoom <br />
		/// ズーム<br />
		/// </summary>
		ZOOM,
		/// <summary>
		/// Maximum value.<br />
		/// 最大値<br />
		/// </summary>
		MAX,
	}
	private static readonly Rect INITIALIZE_BUTTON_AREA = new Rect( 0f, 0f, 128f, 64f );
	/// <summary>
	/// The mode grid sits 32 pixels to the right of the Initialize button.
	/// </summary>
	private static readonly Rect CONTROL_GRID_AREA = new Rect( INITIALIZE_BUTTON_AREA.x + INITIALIZE_BUTTON_AREA.width + 32f, 0f, 256f, 64f );
	public float TransrateRate = 0.5f;
	public float RotationRate = 1.0f;
	public float ZoomRate = 0.5f;
	private Transform mTransform;
	private string[] mControlTypeNames;
	private int mControlType;
	private float mInitialLength;
	private float mLookAtLength;
	private Vector3 mPreviousPosition;

	/// <summary>
	/// Call only at first time.<br />
	/// 最初に１回しか呼び出しません。<br />
	/// </summary>
	void Awake()
	{
		mTransform = transform;
		// Holds one name per mode before MAX, filled in enum order, so a grid index equals its
		// ControlType value.
		mControlTypeNames = new string[ (int)ControlType.MAX ];
		mControlType = (int)ControlType.TRANSRATE;
		mInitialLength = 0f;
		mLookAtLength = 0f;
		mPreviousPosition = Vector3.zero;
		ControlType controlType_ = ControlType.TRANSRATE;
		for( int i = 0; i < mControlTypeNames.Length; ++ i )
		{
			mControlTypeNames[i] = controlType_.ToString();
			controlType_ = (ControlType)( controlType_ + 1 );
		}
		mTransform.LookAt( Vector3.zero );
		// Measured after LookAt, so the orbit pivot starts at the world origin and the Initialize
		// button can restore this distance.
		mLookAtLength = mTransform.position.magnitude;
		mInitialLength = mLookAtLength;
	}

	/// <summary>
	/// P-Update . <br />
	/// Update処理。<br />
	/// </summary>
	void Update()
	{
		if( ! Input.GetMouseButton(0) ) return;
		// On the frame the button is pressed, no move is applied and only the position is
		// recorded, so a new drag does not jump from where the last one ended.
		if( ! Input.GetMouseButtonDown(0) )
		{
			Vector3 currentMove_ = Input.mousePosition - mPreviousPosition;
			switch( (ControlType)mControlType )
			{
				case ControlType.TRANSRATE:
				{
					currentMove_ *= TransrateRate;
				}
				break;
				case ControlType.ROTATION:
				{
					currentMove_ *= RotationRate;
					// Orbit: first finds the pivot in front of the camera. It then rotates the
					// camera, with vertical drag as pitch and horizontal drag as yaw, and places
					// it the same distance behind the pivot. Zeroing the move stops the shared
					// step below from moving it again.
					Vector3 lookedPosition_ = mTransform.position + ( mTransform.rotation * ( Vector3.forward * mLookAtLength ) );
					mTransform.rotation = mTransform.rotation * Quaternion.Euler( -currentMove_.y, currentMove_.x, 0.0f );
					mTransform.position = lookedPosition_ + ( mTransform.rotation * ( Vector3.back * mLookAtLength ) );
					currentMove_ = Vector3.zero;
				}
				break;
				case ControlType.ZOOM:
				{
					currentMove_ *= ZoomRate;
					// Upward drag moves the camera forward, capped at mLookAtLength so it cannot
					// pass the pivot. Example: length 10 and a scaled y of 15 give z 10 and length
					// 0. Downward drag has no cap and increases the length.
					currentMove_.z = ( currentMove_.y > 0.0f ) ? Mathf.Min( currentMove_.y, mLookAtLength ) : currentMove_.y;
					currentMove_.x = 0.0f;
					currentMove_.y = 0.0f;
					mLookAtLength -= currentMove_.z;
				}
				break;
			}
			// Applies the move in camera-local axes: panning uses the screen x and y, zoom uses
			// local forward, and orbit adds nothing.
			mTransform.position = mTransform.position + ( mTransform.rotation * currentMove_ );
		}
		mPreviousPosition = Input.mousePosition;
	}

	void OnGUI()
	{
		if( GUI.Button( INITIALIZE_BUTTON_AREA, "Initialize" ) )
		{
			mLookAtLength = mInitialLength;
			mTransform.position = Vector3.back * mLookAtLength;
			mTransform.LookAt( Vector3.zero );
		}
		mControlType = GUI.SelectionGrid( CONTROL_GRID_AREA, mControlType, mControlTypeNames, mControlTypeNames.Length );
	}
}
