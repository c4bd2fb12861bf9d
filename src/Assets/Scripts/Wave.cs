/*
 * Serializable wave record keyed by string ID: which enemy IDs and formation to use, and how many
 * repeats at what span.
 */
using System;
using UnityEngine;


[Serializable]
public class Wave : EL_IDMapValue<string>
{

	public string ID;
	public bool IsRandom;
	public int[] EnemyIDs;
	public string FormationID;
	public int RepeatCount;
	public float RepeatSpan;


	public string GetID()
	{
		return ID;
	}
}
