/*
 * Starts in the stop-and-go pattern; otherwise uses the base behavior.
 */
using UnityEngine;

public class EnemyAI_009 : EnemyAI
{
	protected override void Initialize()
	{
		GetFSM ().ChangeState (EnemyPattern.STOP_AND_GO);
	}
}
