/*
 * Drives animations by a shared time step instead of Unity's clock. Each Update sets every state's
 * speed to 0 and moves the playing ones on by the static step times this object's speed, or by
 * nothing while paused. One SetTimeStep value applies to every instance.
 */
using UnityEngine;

/// <summary>
/// アニメーションをゲームの時間刻みで進める（ポーズ中は時間刻み 0 で止まる）
/// </summary>
public class EL_FrameAnimation : MonoBehaviour
{
	private static float sTimeStep = 0.0f;	//!< 1フレームで進める秒数

	private Animation mAnimation = null;	//!< 動かすアニメーション
	private bool mIsSetup = false;			//!< Setup 済みか
	private bool mIsPause = false;			//!< 一時停止中か
	private float mSpeed = 1.0f;			//!< 再生速度

	//!< 全体の時間刻みの設定
	public static void SetTimeStep( float iTimeStep )
	{
		sTimeStep = iTimeStep;
	}

	//!< 動かすアニメーションの設定
	public void Setup( Animation iAnimation )
	{
		mAnimation = iAnimation;
		mIsSetup = true;
	}

	//!< 一時停止
	public void SetPause( bool iIsPause )
	{
		mIsPause = iIsPause;
	}

	//!< 再生速度
	public void SetSpeed( float iSpeed )
	{
		mSpeed = iSpeed;
	}

	//!< Setup されていなければ自分のアニメーションを動かす
	private void Awake()
	{
		if ( !mIsSetup )
		{
			mAnimation = GetComponent<Animation>();
		}
	}

	//!< 再生中のステートを自分で進める
	private void Update()
	{
		if ( mAnimation == null ) return;

		// With a step of 0.02 and a speed of 1.5, each playing clip moves 0.03 seconds per frame.
		float aStep = mIsPause ? 0.0f : sTimeStep * mSpeed;
		foreach ( AnimationState aState in mAnimation )
		{
			aState.speed = 0.0f;
			if ( mAnimation.IsPlaying( aState.name ) )
			{
				aState.time += aStep;
			}
		}
	}
}
