/*
 * Stop-and-go pattern: when out of range the enemy moves for at least one second, then idles for
 * one second, and repeats; in range it attacks when able and idles otherwise.
 */
using UnityEngine;

public class EnemyPattern_StopAndGo : EL_FSMState2<EnemyPattern, EnemyAI>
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
				aController.ChangeAction( EnemyAction.IDLE );
			}
		}
		else if ( aController.GetAction() != EnemyAction.INVATION )
		{
			// In this branch the action is never INVATION. Example: idle entered from invasion 0.4
			// s ago keeps idling, while idle entered from ATTACK resumes invasion at once.
			if ( aController.GetPreviousAction() != EnemyAction.INVATION ||
				 aController.GetAction() != EnemyAction.IDLE ||
				 aController.GetActionSeconds() >= 1.0f )
			{	//	移動から来た待機じゃない、あるいは経過時間が1秒を超えたら
				aController.ChangeAction( EnemyAction.INVATION );
			}
		}
		else
		{
			// Each invasion phase lasts at least one second before it stops.
			if ( aController.GetActionSeconds() >= 1.0f )
			{
				aController.ChangeAction( EnemyAction.IDLE );
			}
		}
	}

	public override void Exit( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
	}

}
