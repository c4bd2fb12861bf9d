/*
 * Enters the normal pattern, switches straight to jump, then calls SetDistance(true) on its
 * controller.
 */
using UnityEngine;

public class EnemyAI_006 : EnemyAI
{
	protected override void Initialize()
	{
		base.Initialize ();
		GetFSM ().ChangeState (EnemyPattern.JUMP);
		GetFSM ().GetTarget().GetController().SetDistance ( true );
	}
}
