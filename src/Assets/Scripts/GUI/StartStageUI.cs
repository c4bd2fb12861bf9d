/*
 * Shows a stage-start banner. Setup activates the object, then shows the tutorial child for stage
 * 0 or builds the stage number from digit prefabs under Locator, and replays the animation if
 * isAnimate is set. Awake must run first: it finds the Stage, Number and optional Tutorial
 * children and sizes the digit array to DigitMax. While animating, Update deactivates the whole
 * object once the clip ends.
 */
using UnityEngine;

/*!
	@brief	ステージスタート時のUI演出
	*/
public class StartStageUI : MonoBehaviour
{
	public int				DigitMax;
	public Transform			Locator;
	public Transform[]		Numbers;		//!< 数字オブジェクト郡
	public float		Span;				//!<	ロケータからの間隔

	public bool			isAnimate	= true;	//!<	アニメーションするかどうか

	GameObject mStage;				//!<	"Stageを表示するオブジェクト"
	GameObject mNumber;				//!<	"数字を表示するオブジェクト"
	GameObject mTutorial;			//!<	"チュートリアルを表示するオブジェクト"
	Animation	mAnimation;			//!<	"アニメーション"
	Transform[]	mNumbers;		//!<	"数字"

	//!<"セットアップ"
	public void Setup( int iStageNumber )
	{
		// This reactivates the object that Update deactivated after the last showing.
		gameObject.SetActiveRecursively(true);
		if ( iStageNumber == 0 )
		{	//	チュートリアル
			mStage.active = false;
			mNumber.SetActiveRecursively(false);
			if ( mTutorial != null )
			{
				mTutorial.active = true;
			}
		}
		else
		{	//	ステージ
			if ( mTutorial != null )
			{
				mTutorial.active = false;
			}
			
			// Removes the digits built by an earlier Setup call.
			foreach ( Transform aTransform in mNumbers )
			{	//!< 前の数字を削除
				if ( aTransform != null )
				{
					Destroy( aTransform.gameObject );
				}
			}

			//	数の桁ごとにインスタンスを発生させる
			int aDigit0;
			// Digits are built from the lowest one up. Example: 120 gives 0, 2, 1 and then stops
			// because the number has become zero; 7 gives one digit. A number with more than
			// DigitMax digits keeps only its lowest DigitMax digits. Numbers must hold ten
			// prefabs, indexed by digit value.
			for ( aDigit0 = 0; aDigit0 < DigitMax; ++ aDigit0 )
			{
				if ( aDigit0 > 0 && iStageNumber == 0 ) break;
				mNumbers[aDigit0] = (Transform)Instantiate( Numbers[ iStageNumber % 10 ] );
				mNumbers[aDigit0].parent = Locator;
				if ( !isAnimate )
				{
					mNumbers[aDigit0].transform.localScale	= new Vector3( 2.0f, 2.0f, 1.0f );
				}
				iStageNumber			/= 10;
			}

			//	数字のローカル座標
			Vector3	aPosition		= Vector3.zero;
			// The row is centred on the locator. Example: three digits with Span 1 start at x=1,
			// then 0, then -1, so the ones digit ends up rightmost.
			aPosition.x				= ( aDigit0 - 1 ) * Span * 0.5f;

			for ( int aDigit1 = 0; aDigit1 < aDigit0; ++ aDigit1 )
			{
				mNumbers[aDigit1].localPosition = aPosition;
				aPosition.x -= Span;
			}
		}

		//	アニメーションさせる
		if ( isAnimate )
		{
			// Stopping first makes Play start the clip from the beginning even if it is still
			// playing.
			mAnimation.Stop();
			mAnimation.Play();
		}
	}

	//!< 自動初期化
	void Awake()
	{
		mAnimation	= animation;
		mNumbers		= new Transform[DigitMax];
		mStage		= transform.FindChild("Stage").gameObject;
		mNumber		= transform.FindChild("Number").gameObject;
		Transform aTutorial	= transform.FindChild("Tutorial");
		if ( aTutorial != null )
		{
			mTutorial = aTutorial.gameObject;
		}
	}

	void Start()
	{
		if ( isAnimate )
		{
			EL_FrameAnimation	aFrameAnimation	= GetComponent<EL_FrameAnimation>();
			aFrameAnimation.Setup( mAnimation );
		}
	}

	//!<	更新
	void Update()
	{
		if ( isAnimate && !mAnimation.isPlaying )
		{
			gameObject.SetActiveRecursively(false);
		}
	}

}
