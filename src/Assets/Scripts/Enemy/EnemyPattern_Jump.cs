/*
 * Jump pattern that alternates plain invasion with jumps and attacks when in range and able. A
 * jump starts on entry, and later jumps start only when vertical velocity is exactly zero and the
 * enemy has spent at least 2 seconds in plain invasion.
 */
using UnityEngine;

public class EnemyPattern_Jump : EL_FSMState2<EnemyPattern, EnemyAI>
{
	public override void Enter( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
		EnemyController aController = iFSM.GetTarget().GetController();

		// Vertical velocity is compared exactly to zero, so no jump is set while the enemy is
		// still rising or falling.
		if ( aController.GetUpVelocity() == 0.0f )
		{
			aController.ChangeAction( EnemyAction.INVATION_JUMP );
		}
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
		else if ( aController.GetAction() == EnemyAction.INVATION )
		{
			if ( aController.GetUpVelocity() == 0.0f )
			{
				if ( aController.GetActionSeconds() >= 2.0f )
				{
					aController.ChangeAction( EnemyAction.INVATION_JUMP );
				}
			}
		}
		else
		{
			// After a jump starts, the next update finds INVATION_JUMP here and switches back to
			// plain invasion, which then has to last 2 seconds before the next jump.
			aController.ChangeAction( EnemyAction.INVATION );
		}
	}

	public override void Exit( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
	}

}
