/*
 * Boss brain that starts in BOSS_101_NORMAL and re-chooses its pattern every frame from its
 * remaining HP rate. A hit that brings HP to zero stops it in NONE.
 */
using UnityEngine;

public class EnemyAI_101 : EnemyAI
{
	protected override void Initialize ()
	{
		GetFSM().ChangeState( EnemyPattern.BOSS_101_NORMAL );
	}
	
	public override void OnDamage ()
	{
		if( GetController().GetHP() == 0 )
		{
			GetFSM().ChangeState( EnemyPattern.NONE );
			return;
		}
	}
	
	protected override void Execute ()
	{
		EL_FSM2<EnemyPattern, EnemyAI> lFSM = GetFSM();
		// The check is against NORMAL, not BOSS_101_NORMAL, so it passes from the first frame.
		// Above 0.7 the current pattern is kept; for example, a rate of 0.5 selects BURST and 0.2
		// selects WEAKEN.
		if( lFSM.GetCurrentState() != EnemyPattern.NORMAL )
		{
			float lHPRate = GetController().GetHPRate();
			if( lHPRate == 0		)
			{
				lFSM.ChangeState( EnemyPattern.NONE );
			}
			else
			if( lHPRate <= 0.3f	)
			{
				lFSM.ChangeState( EnemyPattern.BOSS_101_WEAKEN );
			}
			else
			if( 0.3f < lHPRate && lHPRate <= 0.7f )
			{
				lFSM.ChangeState( EnemyPattern.BOSS_101_BURST );
			}
		}
	}
}
