/*
 * Boss state that moves toward a line and attacks when possible: each update chooses attack, idle
 * or line-step from range, attack readiness and whether the line has been reached.
 */
using UnityEngine;

public class EnemyPattern_Boss102Normal : EL_FSMState2<EnemyPattern, EnemyAI>
{
	public override void Enter( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
		iFSM.GetTarget().GetController().ChangeAction( EnemyAction.INVATION_LINE_STEP );
	}

	public override void Execute( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
		EnemyController aController = iFSM.GetTarget().GetController();

		if ( aController.IsAttackRange() )
		{
			if ( aController.IsAttackable() )
			{
				aController.ChangeAction( EnemyAction.ATTACK );
			}
			else
			{
				aController.ChangeAction( EnemyAction.IDLE );
			}
		}
		else if ( aController.GetAction() == EnemyAction.INVATION_LINE_STEP )
		{
			// Unity's Vector3 equality allows only a tiny difference, so idle starts only once the
			// enemy stands on the line position; until then line-step keeps running.
			if ( aController.GetLinePosition() == aController.GetVector3() )
			{
				aController.ChangeAction( EnemyAction.IDLE );
			}
		}
		else
		{
			// Any other action, such as idle set after leaving attack range, goes back to
			// line-step.
			aController.ChangeAction( EnemyAction.INVATION_LINE_STEP );
		}
	}

	public override void Exit( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
	}

}
