/*
 * Fast attack action: on entry it sets DistanceAttackSpan to 0.2 and plays the attack motion. It
 * calls Attack once the motion reaches the attack time. When the motion ends, it moves to
 * LINE_STEP instead of IDLE. DistanceAttackSpan stays at 0.2 after it exits.
 */
using UnityEngine;

public class EnemyAction_BurstAttack : EL_FSMState2<EnemyAction, EnemyController >
{	
	public override void Enter ( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
		EnemyController lTarget = iFSM.GetTarget();
		
		lTarget.SetAttacked( false );
		lTarget.DistanceAttackSpan = 0.2f;
		lTarget.SetMotion( lTarget.GetAttackMotion(), 0.02f );
	}
	
	public override void Execute ( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
		EnemyController lTarget = iFSM.GetTarget();
		
		if( lTarget.IsAttacked() == false )
		{
			if( lTarget.GetMotionTime( lTarget.GetAttackMotion() ) >= lTarget.GetAttackTime() )
			{
				lTarget.Attack();
			}			
		}
		else
		if( lTarget.IsPlayMotion( lTarget.GetAttackMotion() ) == false )
		{
			iFSM.ChangeState( EnemyAction.LINE_STEP );
		}
	}
	
	public override void Exit ( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
	}
}
