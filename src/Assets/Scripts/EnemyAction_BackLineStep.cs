/*
 * Line-step variant that picks a random EnemyPoints position as its target and runs backward
 * toward it at the enemy's speed. It turns 225 degrees from its base rotation when the target's X
 * is at or above its line position, and 135 degrees otherwise. Per-frame logic comes from
 * EnemyAction_LineStep. Exit stops movement and the sound but leaves the rotation as it is.
 */
using UnityEngine;

public class EnemyAction_BackLineStep : EnemyAction_LineStep
{
	public override void Enter( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
		Vector3 lTargetLine = EnemyPoints.GetPointRandom().position;
		
		EnemyController lTarget = iFSM.GetTarget();
		lTarget.SetVector3( lTargetLine );
		lTarget.SetMotion( "run" );
		lTarget.SetVelocity( lTarget.GetSpeed() * -1.0f );
		lTarget.SetMoveSound(true);
		if( ( lTargetLine - lTarget.GetLinePosition() ).x >= 0 )
		{
			lTarget.transform.localRotation = lTarget.GetBaseRotation() * Quaternion.Euler( 0, 225, 0 );
		}
		else
		{
			lTarget.transform.localRotation = lTarget.GetBaseRotation() * Quaternion.Euler( 0, 135, 0 );
		}
	}
	
	public override void Exit ( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
		EnemyController lTarget = iFSM.GetTarget();
		lTarget.SetVelocity( 0.0f );
		lTarget.SetMoveSound(false);
	}
}
