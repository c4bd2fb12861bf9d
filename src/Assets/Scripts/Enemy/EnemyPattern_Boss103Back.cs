/*
 * An enemy AI state that keeps its controller in the BACK action: Enter sets it once, each Execute
 * sets it again, and Exit does nothing.
 */
using UnityEngine;

public class EnemyPattern_Boss103Back : EL_FSMState2<EnemyPattern, EnemyAI>
{
	public override void Enter( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
		iFSM.GetTarget().GetController().ChangeAction( EnemyAction.BACK );
	}

	public override void Execute( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
		EnemyController aController = iFSM.GetTarget().GetController();

		//	後退
		aController.ChangeAction( EnemyAction.BACK );
	}

	public override void Exit( EL_FSM2<EnemyPattern, EnemyAI> iFSM )
	{
	}
}
