/*
 * Boss brain that recoils on each hit that does not kill it. Above half HP it backs off; at half
 * or below it slides. Each such hit also adds SpeedGain. Once BackMoveSpan seconds pass since the
 * last hit, it returns to BOSS_102_NORMAL. Zero HP switches it to NONE, both on the hit and in
 * Execute.
 */
using UnityEngine;

public class EnemyAI_102 : EnemyAI
{
	public float BackMoveSpan = 0.3f;
	public float SpeedGain = 0.2f;
	private float mStartTime;
	
	protected override void Initialize()
	{
		GetFSM ().ChangeState (EnemyPattern.BOSS_102_NORMAL);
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
			// Each hit restarts the recoil timer, so a quick series of hits keeps it recoiling.
			mStartTime = Time.time;
			
			if( GetController().GetHP() > 0 )
			{
				if(	GetController().GetHPRate() > 0.5f )
				{
					GetFSM ().ChangeState (EnemyPattern.BOSS_102_BACK);
				}
				else
				{
					GetFSM ().ChangeState (EnemyPattern.BOSS_102_SLIDE);
				}
				// The gain adds up with each hit; for example, three hits at 0.2 add 0.6.
				GetController ().AddSpeed (SpeedGain);
			}
		}
	}

	protected override void Execute ()
	{
		EL_FSM2<EnemyPattern, EnemyAI> lFSM = GetFSM();
		if( GetFSM().GetCurrentState() == EnemyPattern.BOSS_102_SLIDE 
			|| GetFSM().GetCurrentState() == EnemyPattern.BOSS_102_BACK)
		{
			if ( Time.time - mStartTime > BackMoveSpan )
			{
				lFSM.ChangeState( EnemyPattern.BOSS_102_NORMAL );
			}
		}
		
		
		
		if( GetController().GetHP() == 0 )
		{
			lFSM.ChangeState( EnemyPattern.NONE );
		}
	}
}
