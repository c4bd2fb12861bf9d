/*
 * Starts in the BOSS_102_NORMAL pattern and uses the base hit and zero-HP handling.
 */
using UnityEngine;

public class EnemyAI_008 : EnemyAI
{
	protected override void Initialize()
	{		
		GetFSM ().ChangeState (EnemyPattern.BOSS_102_NORMAL);
	}
}
