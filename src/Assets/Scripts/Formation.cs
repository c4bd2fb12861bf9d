/*
 * Serializable record keyed by string ID that holds an ordered array of formation points and a
 * random flag.
 */
using System;
using UnityEngine;


[Serializable]
public class Formation : EL_IDMapValue<string>
{

	public string ID;
	public bool IsRandom;
	public FormationPoint[] Points;


	public string GetID()
	{
		return ID;
	}
}
