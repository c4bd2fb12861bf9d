/*
 * Moves the enemy's line position toward a random point by speed times time step each frame. It
 * lands exactly on the point when within one step, so arrival can be tested by equality.
 */
using UnityEngine;

/// <summary>
/// ライン上でランダムな方向転換を行うアクション.
/// </summary>
public class EnemyAction_LineStep : EL_FSMState2<EnemyAction, EnemyController> {
	public override void Enter(EL_FSM2<EnemyAction, EnemyController> iFSM) {
		EnemyController target = iFSM.GetTarget();
		target.SetVector3(EnemyPoints.GetPointRandom().position);
		target.SetMotion("run");
	}
	public override void Execute(EL_FSM2<EnemyAction, EnemyController> iFSM) {
		EnemyController target = iFSM.GetTarget();
		Vector3 tmpPosition = target.GetLinePosition();
		Vector3 dstPoint = target.GetVector3();
		Vector3 direction = dstPoint - tmpPosition;
		float length = target.GetSpeed() * target.GetTimeStep();
		// Squared lengths avoid a square root; speed 2 and step 0.5 give length 1, so any gap up
		// to 1 snaps onto the point.
		if(direction.sqrMagnitude <= length * length) {
			tmpPosition = dstPoint;
		} else {
		direction.Normalize();
			tmpPosition += direction * length;
		}
		target.SetLinePosition(tmpPosition);
	}
	public override void Exit(EL_FSM2<EnemyAction, EnemyController> iFSM) {
	}
}
