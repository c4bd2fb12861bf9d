/*
 * Curve movement pattern that inherits EnemyPattern_Normal but overrides all three methods: entry
 * does nothing, and each update attacks when in range and able, otherwise keeps curving.
 */
using UnityEngine;

public class EnemyPattern_Curve : EnemyPattern_Normal
{
	public override void Enter( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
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
				// An enemy in range that cannot attack yet keeps curving instead of idling.
				aController.ChangeAction( EnemyAction.INVATION_CURVE );
			}
		}
		else
		{
			aController.ChangeAction( EnemyAction.INVATION_CURVE );
		}
	}

	public override void Exit( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
	}
}
