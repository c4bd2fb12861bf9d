/*
 * Base enemy brain: runs a movement-pattern state machine keyed by EnemyPattern for one enemy and
 * its EnemyController. Awake creates the FSM, but Setup must still pass in the Enemy data; until
 * then Update does nothing. Each frame, Execute runs the checks for that enemy type before the
 * FSM's own step. The base version switches to NONE once HP reaches zero. Subclasses override
 * Initialize to choose a starting pattern and OnDamage to react to hits.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyAI : MonoBehaviour
{
	/// <summary>
	/// The pattern state objects are created once and shared by every EnemyAI, so any field a
	/// pattern stores is shared across enemies.
	/// </summary>
	private static Dictionary<EnemyPattern, EL_FSMState2<EnemyPattern, EnemyAI>>	sPatternMap = null;
	
	
	private Enemy				mEnemy;
	private EnemyController		mController;
	private EL_FSM2<EnemyPattern, EnemyAI>	mFSM;
	
	public void Setup( Enemy iEnemy )
	{
		mEnemy = iEnemy;
		
		// The controller gets its data before Initialize picks a pattern, so the starting pattern
		// can use it.
		mController.Setup( mEnemy );
		
		Initialize();
	}
	
	public EL_FSM2<EnemyPattern, EnemyAI> GetFSM()
	{
		return mFSM;
	}
	
	
	public Enemy GetEnemy()
	{
		return mEnemy;
	}
	
	public EnemyController GetController()
	{
		return mController;
	}
	
	
	protected virtual void Initialize()
	{
		mFSM.ChangeState( EnemyPattern.NORMAL );
	}
	
	protected virtual void Execute()
	{
		// The NONE check makes the switch happen once instead of re-entering NONE every frame.
		if( mFSM.GetCurrentState() != EnemyPattern.NONE )
		{
			if( mController.GetHP() == 0 )
			{
				mFSM.ChangeState( EnemyPattern.NONE );
			}
		}
	}
	
	public virtual void OnDamage()
	{
	}

	
	private void Awake ()
	{
		mEnemy				= null;
		
		mController			= GetComponent<EnemyController>();
		mFSM				= new EL_FSM2<EnemyPattern, EnemyAI >( this, GetPatternMap() );
	}
	

	private void Update ()
	{
		if( mEnemy == null )
		{
			return;
		}
		
		// Execute runs first so that a pattern change it makes takes effect in this frame's FSM
		// step.
		Execute();
		mFSM.Execute();
	}
	
	private static Dictionary<EnemyPattern, EL_FSMState2<EnemyPattern, EnemyAI>> GetPatternMap()
	{
		if ( sPatternMap == null )
		{
			sPatternMap = new Dictionary<EnemyPattern, EL_FSMState2<EnemyPattern, EnemyAI >>();
			sPatternMap.Add( EnemyPattern.NORMAL,			new EnemyPattern_Normal() );
			sPatternMap.Add( EnemyPattern.CURVE,			new EnemyPattern_Curve() );
			sPatternMap.Add( EnemyPattern.JUMP,				new EnemyPattern_Jump() );
			sPatternMap.Add( EnemyPattern.STOP_AND_GO,		new EnemyPattern_StopAndGo() );
			sPatternMap.Add( EnemyPattern.BOSS_101_NORMAL,	new EnemyPattern_Boss101Normal() );
			sPatternMap.Add( EnemyPattern.BOSS_101_WEAKEN,	new EnemyPattern_Boss101Weaken() );
			sPatternMap.Add( EnemyPattern.BOSS_101_BURST,	new EnemyPattern_Boss101Burst() );
			sPatternMap.Add( EnemyPattern.BOSS_102_NORMAL,	new EnemyPattern_Boss102Normal() );
			sPatternMap.Add( EnemyPattern.BOSS_102_BACK,	new EnemyPattern_Boss102Back() );
			sPatternMap.Add( EnemyPattern.BOSS_103_BACK,	new EnemyPattern_Boss103Back() );
			sPatternMap.Add( EnemyPattern.BOSS_102_SLIDE,	new EnemyPattern_Boss102Slide() );
		}
		return sPatternMap;
	}
}
