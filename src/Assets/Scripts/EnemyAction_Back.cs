/*
 * Retreat action: runs backward at twice the enemy's speed, turned 180 degrees from its base
 * rotation, with the move sound on. Exit restores the base facing, stops movement and the sound.
 * It has no per-frame logic, so some other code must change the state to end it.
 */
using UnityEngine;

public class EnemyAction_Back	: EL_FSMState2<EnemyAction, EnemyController>
{
	public override void Enter( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
		EnemyController lTarget = iFSM.GetTarget();
		lTarget.SetMotion( "run" );
		lTarget.SetVelocity( lTarget.GetSpeed() * -2.0f );
		lTarget.SetMoveSound(true);
		lTarget.transform.localRotation = lTarget.GetBaseRotation() * Quaternion.Euler( 0f, 180f, 0f );
	}
	
	public override void Execute ( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
	}
	
	public override void Exit ( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
		EnemyController lTarget = iFSM.GetTarget();
		lTarget.transform.localRotation = lTarget.GetBaseRotation() * Quaternion.Euler( 0, 0, 0 );
		lTarget.SetVelocity( 0.0f );
		lTarget.SetMoveSound(false);
	}
}
