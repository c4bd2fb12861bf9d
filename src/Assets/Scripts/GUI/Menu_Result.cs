/*
 * Shows the stage-clear tally. Open computes the stage and life bonuses and the target total, then
 * Update counts the three displayed values up after a 1.5 s delay. A coroutine pops in the title
 * letters one by one and spawns a clear effect. The Next button only works once that effect
 * exists; it banks the bonuses, advances the stage and opens either the ending event or MainMenu.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// メニューを表現するクラス
/// </summary>
public class Menu_Result : Menu
{
	public StartStageUI StageNumber;
	public SpriteText StageBonusLabel;
	public SpriteText StageBonusValue;
	public SpriteText LifeBonusLabel;
	public SpriteText LifeBonusValue;
	public SpriteText TotalLabel;
	public SpriteText TotalValue;
	public GameObject StageClear;
	public GameObject[] StageClearChars;
	public GameObject StageClearForTutorial;
	public GameObject NewWeapon;
	
	private int mTempStageBonus;
	private int mTempLifeBonus;
	private int mTempTotal;
	
	private float mTime;
	
	private int mStageBonus;
	private int mLifeBonus;
	private int mTotal;

	private int mStageBonusAdd;
	private int mLifeBonusAdd;
	private int mTotalBonusAdd;
	
	private int mCurrentScore;
	
	private GameObject mStageClearEffect;
	
	public override void Open( GameObject iResumeObject, bool iIsAnimation )
	{
		base.Open( iResumeObject, iIsAnimation );
		
		StageNumber.Setup( GameData.GetStage() );
		
		// Integer division adds 100 per ten stages: stage 25 gives 300 + 100*2 + 50*25 = 1750.
		mStageBonus = 300 + 100 * (GameData.GetStage()/10) + 50 * GameData.GetStage();
		
		// The HP ratio is a float, so with 3 of 4 HP stage 25 gives 1750*0.75 = 1312.5, truncated
		// to 1312. This runs before the stage-0 bonus is added, so that bonus does not raise the
		// life bonus.
		mLifeBonus = (int)(mStageBonus * ((float)Player.GetHP() / Player.GetMaxHP()));

		if ( GameData.GetStage() == 0 )
		{
			mStageBonus+=1000;
		}
		
		// Points earned during this stage alone, measured from the score at its start.
		mCurrentScore = GameData.GetPoint()-GameManager.GetStartStagePoint();
		
		
		mTotal = mCurrentScore + mLifeBonus + mStageBonus;
		
		mTempStageBonus = 0;
		mTempLifeBonus = 0;
		mTempTotal = mCurrentScore;
		
		mTime = Time.time;
		
		// Each step is the value divided by the frame rate, e.g. 1750/60 = 29. The life step is at
		// least 1, so a small life bonus still climbs.
		mStageBonusAdd = mStageBonus / GameManager.GetFPS();
		mLifeBonusAdd = Mathf.Max( 1, mLifeBonus / GameManager.GetFPS() );
		mTotalBonusAdd = mTotal / GameManager.GetFPS();
		
		UpdateStatus();
		
		StageClearForTutorial.active = false;
		
		if ( GameData.GetStage() == 0 )
		{
			StageClearForTutorial.active = true;
		}
		
		foreach ( GameObject lStageClearChar in StageClearChars )
		{
			lStageClearChar.transform.localScale = Vector3.zero;
		}
		
		StartCoroutine(StartTitleAnimation());
	}
	
	IEnumerator StartTitleAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		
		foreach ( GameObject lStageClearChar in StageClearChars )
		{
			lStageClearChar.animation.Play();
			yield return new WaitForSeconds(0.15f);
		}
		
		mStageClearEffect = (GameObject)Instantiate( Resources.Load("Effect/StageClearEffect") );
		
		StageClear.animation.Play("StageClearUIBlink");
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
		
		// Presses are ignored until the effect is spawned; afterwards any press destroys the
		// effect, even if it is not Next.
		if ( mStageClearEffect == null )
		{
			return false;
		}
		
		if ( mStageClearEffect != null )
		{
			Destroy( mStageClearEffect );
			mStageClearEffect = null;
		}
		
		bool lIsPressed = false;
		switch ( iButton.name )
		{
			case "Next":
			{
				UpdateStatus();
				GameData.AddPoint( mStageBonus + mLifeBonus );
				Close();
				// At the last stage the counter is still advanced and the ending is flagged before
				// the Ending event is created.
				if ( GameData.GetStage() == GameData.STAGE_MAX )
				{
					GameData.AddStage( 1 );
					GameData.SetEndingAchieved( true );
					Instantiate(Resources.Load( "Event/Ending" ));
				}
				else
				{
					GameData.AddStage( 1 );
					GUIManager.OpenMenu( "MainMenu", gameObject, true, true );
				}
				lIsPressed = true;
				
				// This is checked after AddStage, so it fires on the press that moves the counter
				// to 22, and the saved flag keeps it from repeating.
				if ( GameData.GetStage()==22 && !GameData.IsReviewed() )
				{
					GameData.SetReviewed( true );
					GameData.Save( true );
					Native.goReview();
				}
				
				break;
			}
		}
		
		return lIsPressed;
	}
	
	/// <summary>
	/// 更新処理
	/// </summary>
	protected override void Update()
	{
		base.Update();

		if ( IsControl() && Time.time - mTime > 1.5f )
		{
			if ( mTempStageBonus < mStageBonus )
			{
				mTempStageBonus += mStageBonusAdd;
			}
			else
			{
				mTempStageBonus = mStageBonus;
			}
			
			if ( mTempLifeBonus < mLifeBonus )
			{
				mTempLifeBonus += mLifeBonusAdd;
			}
			else
			{
				mTempLifeBonus = mLifeBonus;
			}
			
			if ( mTempTotal < mTotal )
			{
				mTempTotal += mTotalBonusAdd;
			}
			else
			{
				mTempTotal = mTotal;
			}
			
			UpdateStatus();
		}
		
		GUIManager.HidePauseMenu();
	}
	
	private void UpdateStatus()
	{
		StageBonusValue.Text = mTempStageBonus.ToString();
		LifeBonusValue.Text = mTempLifeBonus.ToString();
		TotalValue.Text = mTempTotal.ToString();
	}
	
	protected override void Start ()
	{
		base.Start();
		
		StageBonusLabel.Text = GameString.GetString( "StageBonus" );
		LifeBonusLabel.Text = GameString.GetString( "LifeBonus" );
		TotalLabel.Text = GameString.GetString( "Total" );
	}
}
