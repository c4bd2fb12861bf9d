/*
 * Uses the curve pattern after stage 50 and the normal pattern before that. Each hit adds a tenth
 * of the current speed; for example, 2.0 becomes 2.2.
 */
using UnityEngine;

public class EnemyAI_001 : EnemyAI
{
	protected override void Initialize ()
	{
		if( GameData.GetStage() > 50 )
		{
			GetFSM().ChangeState( EnemyPattern.CURVE );
		}
		else
		{
			GetFSM().ChangeState( EnemyPattern.NORMAL );
		}
	}
	
	public override void OnDamage ()
	{
		GetController().AddSpeed( GetController().GetSpeed() * 0.1f );
	}
}
