/*
 * Starts in the curve pattern instead of normal; otherwise uses the base behavior.
 */
using UnityEngine;

public class EnemyAI_005 : EnemyAI
{
	protected override void Initialize ()
	{
		GetFSM().ChangeState( EnemyPattern.CURVE );
	}
}
