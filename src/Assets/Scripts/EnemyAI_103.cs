/*
 * Boss brain that starts in BOSS_101_WEAKEN and reacts only to every fifth hit that does not kill
 * it. Above half HP that hit sends it back with BOSS_103_BACK; otherwise it jumps. BackMoveSpan
 * seconds after the last hit, the back pattern ends in BOSS_102_NORMAL or BOSS_101_WEAKEN, chosen
 * at random.
 */
using UnityEngine;

public class EnemyAI_103 : EnemyAI
{
	public float BackMoveSpan = 0.3f;
	public float SpeedGain = 0.2f;
	private float mStartTime;
	private int mAttackCount;
	
	protected override void Initialize()
	{
		GetFSM ().ChangeState (EnemyPattern.BOSS_101_WEAKEN);
	}
	
	public override void OnDamage ()
	{
		if( GetController().GetHP() == 0 )
		{
			GetFSM().ChangeState( EnemyPattern.NONE );
			return;
		}
		else
		{
			mAttackCount++;
			mStartTime = Time.time;
			
			// The count is never reset, so hits 5, 10, 15 and so on trigger; every hit still
			// restarts the timer.
			if(mAttackCount%5==0)
			{
				if(	GetController().GetHPRate() > 0.5f )
				{
					GetFSM ().ChangeState (EnemyPattern.BOSS_103_BACK);
				}
				else
				{
					GetFSM ().ChangeState (EnemyPattern.JUMP);
				}
			}
		}
	}
	
	protected override void Execute ()
	{
		EL_FSM2<EnemyPattern, EnemyAI> lFSM = GetFSM();
		if( GetFSM().GetCurrentState() == EnemyPattern.BOSS_103_BACK)
		{
			if ( Time.time - mStartTime > BackMoveSpan )
			{
				// With integer arguments, Random.Range leaves out the upper bound and returns 1 or
				// 2, so each outcome has an even chance.
				if(Random.Range(1,3)>1)
				{
					lFSM.ChangeState( EnemyPattern.BOSS_102_NORMAL );
				}
				else
				{
					lFSM.ChangeState( EnemyPattern.BOSS_101_WEAKEN );
				}	
			}
		}
		if( GetController().GetHP() == 0 )
		{
			lFSM.ChangeState( EnemyPattern.NONE );
		}
	}
}
