/*
 * Attack action for an EnemyController. On entry it clears the attacked flag and plays the attack
 * motion. While the flag is still clear, it calls Attack once the motion time reaches
 * GetAttackTime. After the flag is set, it returns to IDLE when the attack motion stops playing.
 */
using UnityEngine;

public class EnemyAction_Attack : EL_FSMState2<EnemyAction, EnemyController>
{	
	public override void Enter( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
		EnemyController lTarget = iFSM.GetTarget();
			
		lTarget.SetAttacked( false );
		
		lTarget.SetMotion( lTarget.GetAttackMotion(), 0.06f );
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
			iFSM.ChangeState( EnemyAction.IDLE );
		}
	}
	
	public override void Exit ( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
	}
}
