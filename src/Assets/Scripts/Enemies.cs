/*
 * Makes the enemy definitions and the burn-effect and HP transforms set on the Enemies singleton
 * available through static getters. It also builds an ID map so an Enemy can be found by ID. Enemy
 * assets are loaded from Resources by a zero-padded ID path. The static fields stay unset until
 * Initialize runs.
 */
using UnityEngine;

public class Enemies : EL_Singleton<Enemies>
{
	/// <summary>
	/// Example: ID 7 formats as Enemies/Enemy_007.
	/// </summary>
	private const string ENEMY_RESOURCE_PATH_FORMAT = "Enemies/Enemy_{0:000}";
	
	public Transform BurnEffect;
	public Transform EnemyHP;
	public Enemy[] EnemyList;
	
	private static Transform	sBurnEffect = null;
	private static Transform	sEnemyHP;
	private static Enemy[]		sEnemies;
	private static EL_IDMap<int, Enemy>	sEnemyMap;
	

	public static Transform GetBurnEffect()
	{
		return sBurnEffect;
	}
	
	public static Transform GetEnemyHP()
	{
		return sEnemyHP;
	}
	
	
	public static Enemy [] GetEnemies()
	{
		return sEnemies;
	}
	
	
	public static Enemy GetEnemy( int iID )
	{
		return sEnemyMap.Get( iID );
	}
	
	public static T_TYPE GetEnemyResource<T_TYPE>( int iID ) where T_TYPE : Object
	{
		return (T_TYPE)Resources.Load( string.Format( ENEMY_RESOURCE_PATH_FORMAT, iID ), typeof( T_TYPE ) );
	}

	protected override void Initialize()
	{
		sBurnEffect			= BurnEffect;
		sEnemyHP			= this.EnemyHP;
		sEnemies			= EnemyList;
		// The map is keyed by the value each Enemy returns from GetID.
		sEnemyMap			= new EL_IDMap<int, Enemy>( sEnemies, 0 );
		
		// Turns off this component's updates; it only provides data.
		enabled				= false;
		
		// Outside release builds, each enemy's Speed is multiplied once by the Time.timeScale at
		// initialization; later timeScale changes are not applied.
		if( ! Property.release )
		{
			for( int i = 0; i < EnemyList.Length; i ++ )
			{
				Enemy e        = EnemyList[ i ];
				e.Speed *= Time.timeScale;
			}
		}
	}
}


/// <summary>
/// Serializable so that entries can be edited in the Enemies inspector list; GetID supplies the ID
/// map key.
/// </summary>
[System.Serializable]
public class Enemy : EL_IDMapValue<int>
{
	public int ID;
	public int HP;
	public float Speed;
	public int Attack;
	public float MinRange;
	public float MaxRange;
	
	public int GetID()
	{
		return ID;
	}
	
	public T_TYPE GetResource<T_TYPE>() where T_TYPE : Object
	{
		return Enemies.GetEnemyResource<T_TYPE>( ID );
	}
}
