/*
 * Boss state that sets sliding invasion on entry and sets it again on every update; it never
 * checks range or attacks, and exit does nothing.
 */
using UnityEngine;

public class EnemyPattern_Boss102Slide : EL_FSMState2<EnemyPattern, EnemyAI>
{
	public override void Enter( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
		iFSM.GetTarget().GetController().ChangeAction( EnemyAction.INVATION_SLIDE );
	}

	public override void Execute( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
		EnemyController aController = iFSM.GetTarget().GetController();

		aController.ChangeAction( EnemyAction.INVATION_SLIDE );
	}

	public override void Exit( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
	}

}
