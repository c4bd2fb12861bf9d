/*
 * Starts the base normal pattern, then calls SetDistance(true) on its controller.
 */
using UnityEngine;

public class EnemyAI_003 : EnemyAI
{
	protected override void Initialize ()
	{
		base.Initialize ();
		GetFSM().GetTarget().GetController().SetDistance ( true );
	}
}
