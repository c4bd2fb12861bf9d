/*
 * Publishes the inspector's table of stage corrections as a static array and picks the row that
 * applies to a stage.
 */
using UnityEngine;

public class StageCorrections : EL_Singleton< StageCorrections >
{
	private	static StageCorrection[]		sStageCorrections = null;
	public 	static StageCorrection[] GetStageCorrections() 	{ return sStageCorrections; }
	public 	static StageCorrection GetCurrentStageCorrection()
	{
		return GetStageCorrection( GameData.GetStage() );
	}
	
	public static StageCorrection GetStageCorrection( int iStage )
	{
		int i;
		// Rows must be ordered by BeginStage. The last row starting at or below the stage wins,
		// e.g. rows at 1, 11 and 21 give stage 15 the row at 11; a stage before the first row gets
		// null.
		for ( i=0; i<sStageCorrections.Length; ++i )
		{
			if ( sStageCorrections[i].BeginStage > iStage )
			{
				break;
			}
		}
		
		if ( i == 0 ) { return null; }
		
		return sStageCorrections[ i-1 ];
	}

	
	public StageCorrection[] StageCorrectionTable;
	//----------------------------------------------------------------
	// Initialize
	//================================================================
	protected override void Initialize()
	{
		sStageCorrections	= StageCorrectionTable;
		enabled				= false;
	}
	
}
