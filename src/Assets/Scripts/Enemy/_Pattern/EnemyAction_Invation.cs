/// <summary>
/// 標準的な侵入アクション.
/// </summary>
public class EnemyAction_Invation : EL_FSMState2<EnemyAction, EnemyController> {
	/// <summary>
	/// Starts the run motion at the enemy's own speed with the move sound on; nothing is done per
	/// frame.
	/// </summary>
	public override void Enter(EL_FSM2<EnemyAction, EnemyController> iFSM) {
		EnemyController target = iFSM.GetTarget();
		target.SetMotion("run");
		target.SetVelocity(target.GetSpeed());
		target.SetMoveSound(true);
	}
	public override void Execute(EL_FSM2<EnemyAction, EnemyController> iFSM) {
	}
	/// <summary>
	/// Zeroes velocity and silences the move sound so the next action starts from rest.
	/// </summary>
	public override void Exit(EL_FSM2<EnemyAction, EnemyController> iFSM) {
		EnemyController target = iFSM.GetTarget();
		target.SetVelocity(0.0f);
		target.SetMoveSound(false);
	}
}
