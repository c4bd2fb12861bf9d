/*
 * Collects this singleton's descendant transforms as spawn points, indexed by their names, and
 * spawns enemies at a chosen point through EnemyPool. Initialize must run before any static call,
 * because every call reads sPoints.
 */
using UnityEngine;

/*!
	@class	EnemyPoints
	@brief	エネミー発生ポイント管理
	*/
public class EnemyPoints : EL_Singleton<EnemyPoints>
{

//------------------------------------------------------------------------------
//	スタティックメソッド

	//!<	発生ポイント群
	private static Transform[] sPoints = null;

	//!<	ポイント取得
	public static Transform GetPoint( int iIndex )
	{
		return sPoints[iIndex];
	}
	
	//!<	ポイントをランダムで取得
	public static Transform GetPointRandom()
	{
		// The integer Random.Range excludes its upper bound, so every index from 0 to Length-1 can
		// be picked.
		return sPoints[Random.Range(0,sPoints.Length)];
	}

	//!<	発生
	public static GameObject GenerateEnemy( Enemy iEnemy, int iIndex )
	{
		Transform aPoint = GetPoint( iIndex );
		return EnemyPool.Generate( iEnemy, aPoint.position, aPoint.rotation );
	}

//------------------------------------------------------------------------------
//	オーバーライドメソッド

	protected override void Initialize()
	{
		sPoints = null;

		Transform[] aPoints = GetComponentsInChildren<Transform>();
		// GetComponentsInChildren includes this object itself, hence the minus one. Descendants
		// must be named 0 to n-1 with no gaps, or int.Parse throws, the index goes out of range,
		// or slots stay null.
		sPoints = new Transform[aPoints.Length - 1];
		foreach ( Transform aPoint in aPoints )
		{
			if ( aPoint == transform )
			{
				continue;
			}
			sPoints[int.Parse(aPoint.name)] = aPoint;
		}
	}

}
