/*
 * Sends the enemy running toward a random enemy point, using the inherited LineStep Execute to
 * move it. It turns the model sideways to face the target and stops movement on exit.
 */
using UnityEngine;

/// <summary>
/// 横へ移動するアクション.
/// </summary>
public class EnemyAction_InvationSlide : EnemyAction_LineStep {
	public override void Enter(EL_FSM2<EnemyAction, EnemyController> iFSM) {
		Vector3 point = EnemyPoints.GetPointRandom().position;
		EnemyController target = iFSM.GetTarget();
		target.SetVector3(point);
		target.SetMotion("run");
		target.SetVelocity(target.GetSpeed());
		target.SetMoveSound(true);
		// A target to the right (x difference zero or more) yaws -90 degrees from the base
		// rotation, otherwise +90.
		if((point - target.GetLinePosition()).x >= 0.0f) {
			target.transform.localRotation = target.GetBaseRotation() * Quaternion.Euler(0.0f, -90.0f, 0.0f);
		} else {
			target.transform.localRotation = target.GetBaseRotation() * Quaternion.Euler(0.0f, 90.0f, 0.0f);
		}
	}
	public override void Exit(EL_FSM2<EnemyAction, EnemyController> iFSM) {
		EnemyController target = iFSM.GetTarget();
		target.SetVelocity(0.0f);
		target.SetMoveSound(false);
	}
}
