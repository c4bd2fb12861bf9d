/// <summary>
/// ボコボルの挙動.
/// </summary>
public class EnemyPattern_Boss101Normal : EL_FSMState2<EnemyPattern, EnemyAI> {
	public override void Enter(EL_FSM2<EnemyPattern, EnemyAI> iFSM) {
		EnemyController target = iFSM.GetTarget().GetController();
		target.SetDistance(true);
		target.SetRange(target.GetEnemy().MaxRange);
		target.ChangeAction(EnemyAction.INVATION);
	}
	public override void Execute(EL_FSM2<EnemyPattern, EnemyAI> iFSM) {
		EnemyController target = iFSM.GetTarget().GetController();
		bool isLineStep = target.GetAction() == EnemyAction.LINE_STEP;
		// Arrival is exact equality, which works because LineStep sets the position to the target
		// itself.
		bool isLinePosition = isLineStep && target.GetLinePosition() == target.GetVector3();
		// In range and able, it attacks only after a finished line step, otherwise starts one
		// unless already attacking. In range but unable, it idles. Out of range, it invades again
		// only when not mid-step or once the step has arrived.
		if(target.IsAttackRange()) {
			if(target.IsAttackable()) {
				if(isLineStep && isLinePosition) {
					target.ChangeAction(EnemyAction.ATTACK);
				} else if(target.GetAction() != EnemyAction.ATTACK) {
					target.ChangeAction(EnemyAction.LINE_STEP);
				}
			} else {
				target.ChangeAction(EnemyAction.IDLE);
			}
		} else if(isLineStep == false || isLinePosition) {
			target.ChangeAction(EnemyAction.INVATION);
		}
	}
	public override void Exit(EL_FSM2<EnemyPattern, EnemyAI> iFSM) {
		iFSM.GetTarget().GetController().SetDistance(false);
	}
}
