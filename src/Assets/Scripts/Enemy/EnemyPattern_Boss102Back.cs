/*
 * Boss state that sets backward line-step movement on entry and sets it again on every update, so
 * no other action can last past one update; exit does nothing.
 */
using UnityEngine;

public class EnemyPattern_Boss102Back : EL_FSMState2<EnemyPattern, EnemyAI>
{
	public override void Enter( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
		iFSM.GetTarget().GetController().ChangeAction( EnemyAction.BACK_LINE_STEP );
	}

	public override void Execute( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
		EnemyController aController = iFSM.GetTarget().GetController();

		//	ラインを目指しながら後退
		aController.ChangeAction( EnemyAction.BACK_LINE_STEP );
	}

	public override void Exit( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
	}

}
