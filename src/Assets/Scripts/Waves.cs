/*
 * Publishes the wave list from the inspector statically and by ID once Initialize runs; GetWave
 * returns null for an unknown ID instead of calling the map's indexer.
 */
using UnityEngine;


public class Waves : EL_Singleton<Waves>
{
	
	public Wave[] WaveList;

	
	private static Wave[] sWaves = null;
	public static Wave[] GetWaves()
	{
		return sWaves;
	}

	private static EL_IDMap<string, Wave> sWaveMap;
	public static Wave GetWave(string iID)
	{
		if(sWaveMap.ContainsKey(iID)){
			return sWaveMap[iID];
		}else{
			return null;
		}
	}

	protected override void Initialize()
	{
		sWaves = WaveList;
		sWaveMap = new EL_IDMap<string, Wave>(sWaves, string.Empty);
		enabled = false;
	}

}
