/*
 * Runs a stage's timeline of waves once SetStart(true) is called. Each frame, Update starts every
 * wave point whose Seconds has passed: it creates a WaveController from Waves and, for boss
 * points, plays the warning, alarm and boss music. While the warning animation is not playing,
 * Update executes the controllers, drops the finished ones and advances the clock, capped at the
 * last point's time, but only while fewer than 30 enemies are alive. The stage finishes when every
 * point has started and no controllers remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stage : MonoBehaviour
{
	[System.Serializable]
	public class WavePoint
	{
		public WavePoint()
		{
			Seconds = 0.0f;
			WaveID  = string.Empty;
			IsBoss	= false;
		}
		public int 	  WaveIDIndex = -1;
		public float  Seconds;
		public string WaveID;
		public bool	  IsBoss;
	}
	
	public int				UnlockWeaponID = 0;
	public WavePoint[] 		WavePoints;
	private float			mStartTime;
	
	private bool			mIsStart;
	
	private float			mTotalSeconds;
	private float			mSeconds;
	private int				mWavePointIndex;
	private List< WaveController > mWaveControllers;
	
	public void	SetStart( bool iIsStart ) { mIsStart = iIsStart; }
	public float GetSeconds(){ return mSeconds; }
	public float GetTotalSeconds(){ return mTotalSeconds; }
	public int	GetWaveIndex() { return mWavePointIndex; }
	
	public bool	IsFinish()
	{
		if ( mWavePointIndex < WavePoints.Length )  return false;
		if ( mWaveControllers.Count > 0 ) 			return false;
		
		return true;
	}
	
	
	void Awake ()
	{
		mIsStart 			= false;
		// Total length is the last point's Seconds, so WavePoints must be non-empty and ordered by
		// ascending Seconds for the wave loop below to release them on time.
		mTotalSeconds		= WavePoints[ WavePoints.Length-1 ].Seconds;
		mSeconds 			= 0.0f;
		mWavePointIndex		= 0;
		mWaveControllers	= new List< WaveController >();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( mIsStart == false ) { return; }

		int n_Enemy = EnemyPool.GetCount();
		
		GameObject warning 	= EL_Singleton< GUIManager >.GetInstance().Warning;
		bool 		isNew 	= false;
		while ( mWavePointIndex < WavePoints.Length )
		{
			WavePoint point =  WavePoints[ mWavePointIndex ];
			if ( point.Seconds > mSeconds ){ break; }

			if ( point.IsBoss == true )
			{
				 warning.SetActiveRecursively( true );
				 warning.animation.Play("WarningUI");
				 ScreenFilter.StartRedAlerm();
				 SoundPool.Play("31_BossAlarm");
				 SoundPool.StopBGM();
				 SoundPool.PlayBGM("Boss");
			}
			else
			{
				EffectPool.GenerateWaveAppearEffect(mWavePointIndex + 1);
			}
			
			Wave wave = Waves.GetWave(point.WaveID);
			
			if ( wave != null )
			{
				WaveController wave_controller = new WaveController( wave );
				if ( wave_controller != null ) { mWaveControllers.Add( wave_controller ); }
			}
				
			mWavePointIndex ++;
			isNew 		= true;
		}
		
		if ( warning.animation.isPlaying == false )
		{
			for ( int i=0; i<mWaveControllers.Count; ++i )
			{
				if ( mWaveControllers[ i ].Execute() == false )
				{
					// Finished controllers are nulled rather than removed so the loop's indices
					// stay valid; RemoveAll then compacts the list.
					mWaveControllers[ i ] = null;
				}
			}
			
			warning.SetActiveRecursively( false );
			mWaveControllers.RemoveAll( IsNull );
			if ( n_Enemy < 30 ) { mSeconds = Mathf.Min( mSeconds + GameManager.GetTimeStep(), mTotalSeconds ); }
		}
		
		if ( isNew == false && n_Enemy == 0 && mWavePointIndex > 0 )
		{
			if ( mWavePointIndex < WavePoints.Length ) // Not last
			{
				// When nothing new started and the field is empty, the clock skips ahead. Example:
				// the next point is at 40 s and the clock is at 25 s, so time is 15; the clock
				// jumps past 40 and that wave starts next frame.
				float time = WavePoints[ mWavePointIndex ].Seconds - mSeconds;
				
				if ( time > 1.0f && time > 0f )
				{
					System.GC.Collect(0);
					mSeconds += time + GameManager.GetTimeStep();
				}
				
			 }
		}
		
		
	}
	static bool IsNull( WaveController iTarget ) { return iTarget == null; }
}
