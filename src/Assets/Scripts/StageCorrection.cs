/*
 * Scales enemy HP and speed by stage: a fixed rate plus a per-stage rate times GameData's stage
 * number, both taken as fractions of the base value.
 */
using UnityEngine;

[System.Serializable]
public class StageCorrection
{
	public int  BeginStage;
	public float FixedHPRate;
    public float FixedSpeedRate;
	public float StageHPRate;
    public float StageSpeedRate;
	public float KnobackResist;
	public float ExtraSpeedGainRate;


	public int   GetHP( int iBaseHP )
	{
		float hp = iBaseHP;
		
		hp += iBaseHP * FixedHPRate;
		// Example: base 100, FixedHPRate 0.5 and StageHPRate 0.1 at stage 10 give 100 + 50 + 100 =
		// 250, then the value is truncated to int.
		hp += iBaseHP * StageHPRate * GameData.GetStage();
		
		return (int)hp;
	}
	
	
	
	public float GetSpeed( float iBaseSpeed )
	{
		float sp = iBaseSpeed;
		
		sp += iBaseSpeed * FixedSpeedRate;
		sp += iBaseSpeed * StageSpeedRate * GameData.GetStage();
		
		
		return sp;
	}
	
	public float GetExtraSpeedGainRate()
	{
		float rate = 1.0f;
		
		if (GameData.GetStage() <= 100)
		{
			rate = 1.0f;
		}
		else
		{
			rate = 1.0f + ExtraSpeedGainRate * (GameData.GetStage() - 100);
		}
		
		return rate; 
	}		
			
}
