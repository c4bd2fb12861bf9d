/*
 * Retreat action: runs backward at the enemy's speed with the sine angle velocity set to pi and
 * the move sound on. Exit sets both back to zero and turns off the sound. It has no per-frame
 * logic, so some other code must change the state to end it.
 */
using UnityEngine;

public class EnemyAction_BackCurve : EL_FSMState2<EnemyAction, EnemyController>
{
	public override void Enter (EL_FSM2<EnemyAction, EnemyController> iFSM)
	{
		EnemyController lTarget = iFSM.GetTarget();
		lTarget.SetMotion( "run" );
		lTarget.SetSineAngleVelocity( Mathf.PI );
		lTarget.SetVelocity( lTarget.GetSpeed() * -1.0f );
		lTarget.SetMoveSound(true);
	}
	
	public override void Execute (EL_FSM2<EnemyAction, EnemyController> iFSM)
	{
	}
	
	public override void Exit (EL_FSM2<EnemyAction, EnemyController> iFSM)
	{
		EnemyController lTarget = iFSM.GetTarget();
		lTarget.SetSineAngleVelocity( 0 );
		lTarget.SetVelocity( 0.0f );
		lTarget.SetMoveSound(false);

	}
}
