/*
 * Publishes the formation list assigned in the inspector through static accessors and an ID
 * lookup, both set in Initialize, which then disables the component; both are null before that
 * runs.
 */
using UnityEngine;


public class Formations : EL_Singleton<Formations>
{
	
	public Formation[] FormationList;


	private static Formation[] sFormations = null;
	public static Formation[] GetFormations()
	{
		return sFormations;
	}


	private static EL_IDMap<string, Formation> sFormationMap;
	public static Formation GetFormation(string iID)
	{
		return sFormationMap.Get(iID);
	}


	protected override void Initialize()
	{
		sFormations = FormationList;
		sFormationMap = new EL_IDMap<string, Formation>(sFormations, string.Empty);	
		enabled = false;
	}

}
