/*
 * Idle action that only starts the idling motion on entry. It never leaves by itself, so some
 * other code must change the state.
 */
using UnityEngine;

public class EnemyAction_Idle : EL_FSMState2<EnemyAction, EnemyController>
{
	public override void Enter( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
		iFSM.GetTarget().SetMotion( "idling" );
	}
	
	public override void Execute ( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
	}
	
	public override void Exit ( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
	}
}
