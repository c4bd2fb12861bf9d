/// <summary>
/// ジャンプして侵入するアクション.
/// </summary>
public class EnemyAction_InvationJump : EL_FSMState2<EnemyAction, EnemyController> {
	private const float SPEED = 4.0f;
	/// <summary>
	/// Applies an upward velocity of SPEED, then switches to IDLE at once from inside Enter;
	/// Execute and Exit do nothing.
	/// </summary>
	public override void Enter(EL_FSM2<EnemyAction, EnemyController> iFSM) {
		EnemyController target = iFSM.GetTarget();
		target.SetUpVelocity(SPEED);
		target.ChangeAction(EnemyAction.IDLE);
	}
	public override void Execute(EL_FSM2<EnemyAction, EnemyController> iFSM) {
	}
	public override void Exit(EL_FSM2<EnemyAction, EnemyController> iFSM) {
	}
}
