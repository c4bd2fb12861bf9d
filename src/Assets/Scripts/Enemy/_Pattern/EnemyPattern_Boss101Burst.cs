/*
 * Closes to the enemy's maximum range and alternates two windows. In the SwitchTime window it
 * fires BURST_ATTACK whenever in range and able; in the IdleTime window it does not attack. Exit
 * clears the distance flag.
 */
using UnityEngine;

/// <summary>
/// ボコボルの挙動.
/// </summary>
public class EnemyPattern_Boss101Burst : EL_FSMState2<EnemyPattern, EnemyAI> {
	private float mCurrentTime = 0.0f;
	public float SwitchTime = 3.0f;
	public float IdleTime = 1.0f;

	private bool isBurst = true;

	public override void Enter(EL_FSM2<EnemyPattern, EnemyAI> iFSM) {
		EnemyController target = iFSM.GetTarget().GetController();
		target.SetDistance(true);
		target.SetRange(target.GetEnemy().MaxRange);
		target.ChangeAction(EnemyAction.INVATION);
	}
	public override void Execute(EL_FSM2<EnemyPattern, EnemyAI> iFSM) {
		EnemyController target = iFSM.GetTarget().GetController();

		if (isBurst) {
			if (target.IsAttackRange () && target.IsAttackable ()) {
				target.ChangeAction(EnemyAction.BURST_ATTACK);
			}
		}

		mCurrentTime += GameManager.GetTimeStep();
		float currentSwitchTime = (isBurst ? SwitchTime : IdleTime);
		// The timer resets on each switch, so the defaults give a cycle of 3 seconds bursting,
		// then 1 second quiet.
		if (mCurrentTime > currentSwitchTime) {
			mCurrentTime = 0.0f;
			isBurst = !isBurst;
		}
	}

	public override void Exit(EL_FSM2<EnemyPattern, EnemyAI> iFSM) {
		iFSM.GetTarget().GetController().SetDistance(false);
	}
}
