/*
 * Spawns sound-effect and music prefabs by string ID through the object pool it extends.
 * Initialize copies the inspector lists into static ID maps, so Play and PlayBGM work only after
 * it runs. Both return null when the player has turned that sound type off, when the ID is unknown
 * or when its prefab is missing. Only one music object is tracked at a time, and StopBGM destroys
 * it and clears its ID.
 */
using UnityEngine;
using System;

public class SoundPool : EL_ObjectPool< SoundPool >
{
	[System.Serializable]
	public class Sound : EL_IDMapValue< string >
	{
		public string ID;
		public GameObject Object;
		public string GetID() { return ID; }
	}

	public	 Sound[]		Sounds;
	public	 Sound[]		BGMs;
	
	private static Sound[]  			   sSounds  = null;
	private static EL_IDMap< string, Sound > sSoundMap;
	
	private static Sound[]  			   sBGMs  = null;
	private static EL_IDMap< string, Sound > sBGMMap;
	
	private	 static GameObject sCurrentBGM = null;
	private  static string sCurrentBGMID = string.Empty; 
	
	public static GameObject Play( string iID )
	{
		if ( GameData.GetUseSE()    == false ) { return null; }
	    if ( sSoundMap.ContainsKey( iID ) == false ) { return null; }
		if ( sSoundMap[ iID ].Object == null ) { return null; }
		
		return Generate( sSoundMap[ iID ].Object, Vector3.zero, Quaternion.identity );
	}
	
	public static GameObject PlayBGM( string iID )
	{
		if ( GameData.GetUseBGM()    == false ) { return null; }
	    if ( sBGMMap.ContainsKey( iID ) == false ) { return null; }
		if ( sBGMMap[ iID ].Object == null ) { return null; }
		
		// Requesting the playing track returns the running object. A different ID spawns a new one
		// without stopping the old, which is why Stage calls StopBGM before switching to the boss
		// music.
		if ( sCurrentBGMID == iID ) { return sCurrentBGM; }
		
		sCurrentBGM = Generate( sBGMMap[ iID ].Object, Vector3.zero, Quaternion.identity );
		sCurrentBGMID = iID;
		
		return sCurrentBGM;
	}
	
	public static void StopBGM()
	{
		if ( sCurrentBGM != null )
		{
			Destroy(sCurrentBGM);
			sCurrentBGM = null;
			sCurrentBGMID = string.Empty;
		}
	}
	
	public static string GetCurrentBGMID(){ return sCurrentBGMID; }
	//----------------------------------------------------------------
	// Initialize
	//================================================================
	protected override void Initialize()
	{
		base.Initialize();

		sSounds  	= Sounds;
		sSoundMap 	= new EL_IDMap< string, Sound >( sSounds, string.Empty );
		
		sBGMs  		= BGMs;
		sBGMMap 	= new EL_IDMap< string, Sound >( sBGMs, string.Empty );
		
		enabled		= false;
	}
	
}
