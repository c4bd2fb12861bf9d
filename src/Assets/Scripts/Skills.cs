/*
 * Holds skill definitions set in the inspector. Once the singleton initializes, they are published
 * as a static array plus an ID lookup, so any code can call GetSkill. Each Skill carries a cost
 * and a parameter for every level.
 */
using UnityEngine;

[System.Serializable]
public class Skill : EL_IDMapValue< int >
{
	public int ID;
	public string Name;
	public string Description;
	[System.Serializable]
	public class Level
	{
		public int Cost;
		public float Param;
	}
	public Level[] Levels;
	public int GetID() { return ID; }
}

public class Skills : EL_Singleton< Skills >
{
	private	static Skill[]				sSkills = null;
	public 	static Skill[] GetSkills() 	{ return sSkills; }
	
	private static EL_IDMap< int, Skill > sSkillMap;
	public static Skill GetSkill( int iID ) { return sSkillMap.Get(iID); }
	
	public Skill[] SkillList;

	//----------------------------------------------------------------
	// Initialize
	//================================================================
	protected override void Initialize()
	{
		sSkills			= SkillList;
		sSkillMap 		= new EL_IDMap< int,Skill>( sSkills, 0 );

		enabled			= false;
	}
	
}
