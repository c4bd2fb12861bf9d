/*
 * Death action: plays the deth motion. Ordinary enemies then shrink toward a flattened scale for
 * half a second and are destroyed. Bosses are destroyed once the deth motion stops playing. The
 * start time is recorded on entry.
 */
using UnityEngine;

public class EnemyAction_Deth : EL_FSMState2<EnemyAction, EnemyController>
{
	private const float MOTION_DETH_SPAN = 0.5f;
	private const float MOTION_DETH_SPAN_BOSS = 2.0f;
	private const string MOTION_DETH = "deth";
	/// <summary>
	/// The shrink target: width goes to zero, height doubles, depth stays the same.
	/// </summary>
	private Vector3 MOTION_DETH_TARGET_SCALE = new Vector3( 0.0f, 2.0f, 1.0f );
	private float mStartTime;
	private float mDeathSpan;

	public override void Enter ( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
		iFSM.GetTarget().SetMotion( MOTION_DETH );
		
		mStartTime = Time.time;
		if( iFSM.GetTarget().IsBoss )
		{
			mDeathSpan = MOTION_DETH_SPAN_BOSS;
		}
		else
		{
			mDeathSpan = MOTION_DETH_SPAN;
		}
	}
	
	public override void Execute ( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
		EnemyController lTarget = iFSM.GetTarget();
		if( lTarget.IsBoss == false )
		{
			if( Time.time - mStartTime < mDeathSpan )
			{
				// Each frame moves the scale a share of the remaining gap toward the target equal
				// to twice the frame time. At 60 fps that is about 3.3 percent per frame, so the
				// shrink eases out and is never fully reached before the object is destroyed.
				lTarget.transform.localScale = Vector3.Lerp( lTarget.transform.localScale, MOTION_DETH_TARGET_SCALE, Time.deltaTime * 2.0f );
			}
			else
			{
				GameObject.DestroyObject( lTarget.gameObject );
			}
		}
		else
		if( lTarget.IsPlayMotion( MOTION_DETH ) == false )
		{
			Object.Destroy( lTarget.gameObject );
		}
	}
	
	public override void Exit ( EL_FSM2<EnemyAction, EnemyController> iFSM )
	{
	}
}
