/*
 * Camera singleton that blends a child camera toward a sub-weapon pose and plays start or win
 * animations. SetSubWeapon only sets a flag; each Update moves sSubWeaponRate toward 1 or 0 by
 * SubWeaponSpeed and, only while the rate is changing, applies an eased blend to the camera's
 * local position and rotation. SetResult restarts the animation, and IsAnimation reports whether
 * the win clip is still running.
 */
using UnityEngine;

/*!
	@brief	ゲームカメラ用の制御クラス
*/
public class GameCamera : EL_Singleton<GameCamera>
{
	public Transform	Camera;			//!< カメラの位置

	public float		SubWeaponSpeed;	//!< サブウェポンの速度
	public Vector3	SubWeaponPosition;	//!< サブウェポンの座標
	public Vector3	SubWeaponRotation;	//!< サブウェポンの回転度
	
	static bool	sIsSubWeapon = false;	//!< サブウェポンを使用するかどうか
	static float	sSubWeaponRate;			//!< サブウェポンを使用する割合
	static bool sIsResult;					//<!< リザルト状態
	static bool	sIsAnimation;				//<!< アニメーション中


	//!< サブウェポンを使用するかをセットするメソッド
	public static void SetSubWeapon( bool iIsSubWeapon )
	{
		sIsSubWeapon	= iIsSubWeapon;
	}
	
	//!< シーンの状態をセットするメソッド
	public static void SetResult( bool iIsResult )
	{
		Animation aAnimation	= GetInstance().animation;
		aAnimation.Stop();
		if ( iIsResult )
		{	//!<	リザルトカメラアニメーション再生
			aAnimation.Play("GameCamera_Win");
		}
		else
		{	//!<	ステージスタートのアニメーション再生
			aAnimation.Play("GameCamera_Start");
		}
		sIsResult	= iIsResult;
		// The flag becomes true only for the win clip, so the start animation is never reported as
		// playing.
		sIsAnimation	= sIsResult;
	}

	//!< アニメーション中かどうか
	public static bool IsAnimation()
	{
		return sIsAnimation;
	}

	//!< 初期化
	protected override void Initialize()
	{
		sIsSubWeapon	= false;
		sIsResult		= false;
		sIsAnimation	= false;
	}

	//!< 開始時処理
	void Start()
	{
		EL_FrameAnimation	aFrameAnimation	= GetComponent<EL_FrameAnimation>();
		aFrameAnimation.Setup( animation );
	}

	//!< 更新
	void Update()
	{
		GameCamera		aInstance	= GetInstance();
		bool				aIsChanged	= false;
		float				aRate			= 0.0f;

		if ( sIsSubWeapon )
		{	//	サブウェポン使用時
			if ( sSubWeaponRate < 1.0f )
			{
				// The step is fixed per frame: with SubWeaponSpeed 0.1 a full blend takes ten
				// updates.
				sSubWeaponRate		= Mathf.Min( sSubWeaponRate + aInstance.SubWeaponSpeed, 1.0f ); 
				// Ease-in: at rate 0.5 the blend is 1 - sin(pi/4), about 0.29, so movement starts
				// slowly and speeds up toward the full pose.
				aRate				= 1.0f - Mathf.Sin( Mathf.PI * 0.5f * ( 1.0f - sSubWeaponRate ) );
				aIsChanged			= true;
			}
		}
		else
		{	//	そうじゃないとき
			if ( sSubWeaponRate > 0.0f )
			{
				aIsChanged			= true;
				sSubWeaponRate		= Mathf.Max( sSubWeaponRate - aInstance.SubWeaponSpeed, 0.0f ); 
				// On the way back, at rate 0.5 the blend is sin(pi/4), about 0.71, so the camera
				// leaves the pose slowly at first and then speeds up toward rest.
				aRate				= Mathf.Sin( Mathf.PI * 0.5f * ( sSubWeaponRate ) );
				aIsChanged			= true;
			}
		}
		if ( aIsChanged )
		{	//	変更あり
			Transform aCamera	= aInstance.Camera;
			// The blend starts at zero, so the rest pose is the local origin with no rotation; the
			// rotation blends the Euler angles before turning them into a quaternion.
			aCamera.localPosition	= Vector3.Lerp( Vector3.zero, aInstance.SubWeaponPosition, aRate );
			aCamera.localRotation	= Quaternion.Euler( Vector3.Lerp( Vector3.zero, aInstance.SubWeaponRotation, aRate ) );

		}

		if ( sIsResult && sIsAnimation )
		{
			// Cleared once the win clip stops; only SetResult can make it true again.
			sIsAnimation = animation.isPlaying;
		}

	}

}
