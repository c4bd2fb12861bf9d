/*
 * Serializable record keyed by int ID that groups sub weapon IDs under a name and description.
 */
using System;


[Serializable]
public class SubWeaponType : EL_IDMapValue<int>
{

	public int ID;
	public string Name;
	public string Description;
	public int[] SubWeaponIDs;


	public int GetID()
	{
		return ID;
	}
}
