/*
 * Moves an enemy forward while weaving sideways: Enter sets forward speed, a sine phase speed and
 * an amplitude, and EnemyController.Update turns these into a side offset each frame.
 */
using UnityEngine;

/// <summary>
/// 蛇行しながら侵入するアクション.
/// </summary>
public class EnemyAction_InvationCurve : EL_FSMState2<EnemyAction, EnemyController> {
	public override void Enter(EL_FSM2<EnemyAction, EnemyController> iFSM) {
		EnemyController target = iFSM.GetTarget();
		target.SetMotion("run");
		// A CurveAngle of 1 gives a phase speed of π radians per second, so one full weave takes
		// two seconds.
		target.SetSineAngleVelocity(Mathf.PI * target.CurveAngle);
		target.SetSineAmplitude(target.CurveStrength);
		target.SetVelocity(target.GetSpeed());
		target.SetMoveSound(true);
	}
	public override void Execute(EL_FSM2<EnemyAction, EnemyController> iFSM) {
		EnemyController target = iFSM.GetTarget();
		// Knockback in Update resets the phase speed to zero, so the weave is restored each frame
		// until the enemy attacks or reaches its range.
		if(target.IsAttacked() == false && target.IsAttackRange() == false) {
			target.SetSineAngleVelocity(Mathf.PI * target.CurveAngle);
			target.SetSineAmplitude(target.CurveStrength);
		}
	}
	public override void Exit(EL_FSM2<EnemyAction, EnemyController> iFSM) {
		EnemyController target = iFSM.GetTarget();
		target.SetSineAngleVelocity(0.0f);
		target.SetVelocity(0.0f);
		target.SetMoveSound(false);
	}
}
