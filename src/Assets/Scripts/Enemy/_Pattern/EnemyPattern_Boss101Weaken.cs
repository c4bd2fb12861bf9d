/// <summary>
/// 瀕死ボコボルの挙動.
/// </summary>
public class EnemyPattern_Boss101Weaken : EL_FSMState2<EnemyPattern, EnemyAI> {
	/// <summary>
	/// Sets AttackSpan to 0.5 and uses the minimum range, unlike the other boss patterns, which use
	/// the maximum.
	/// </summary>
	public override void Enter(EL_FSM2<EnemyPattern, EnemyAI> iFSM) {
		EnemyController target = iFSM.GetTarget().GetController();
		target.AttackSpan = 0.5f;
		target.SetRange(target.GetEnemy().MinRange);
		target.ChangeAction(EnemyAction.INVATION);
	}
	/// <summary>
	/// Attacks whenever in range and able, with no line step first; idles in range while unable,
	/// and invades otherwise.
	/// </summary>
	public override void Execute(EL_FSM2<EnemyPattern, EnemyAI> iFSM) {
		EnemyController target = iFSM.GetTarget().GetController();
		if(target.IsAttackRange()) {
			if(target.IsAttackable()) {
				target.ChangeAction(EnemyAction.ATTACK);
			} else {
				target.ChangeAction(EnemyAction.IDLE);
			}
		} else {
			target.ChangeAction(EnemyAction.INVATION);
		}
	}
	public override void Exit(EL_FSM2<EnemyPattern, EnemyAI> iFSM) {
	}
}
