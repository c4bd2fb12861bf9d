/*
 * Singleton whose transform becomes the parent of every spawned enemy, so its child count is the
 * enemy count. Generate instantiates the prefab for the enemy's ID, places it under the pool and
 * calls Setup on its EnemyAI. Initialize must run first, because every static method uses
 * sTransform.
 */
using UnityEngine;

/*!
	@class	EnemyPool
	@brief	エネミープール
	*/
public class EnemyPool : EL_Singleton<EnemyPool>
{

//------------------------------------------------------------------------------
//	スタティックメソッド

	//!<	プールのトランスフォーム
	private static Transform sTransform = null;

	//!<	エネミー数
	public static int GetCount()
	{
		return sTransform.childCount;
	}
	
	//!<	エネミー発生
	public static GameObject Generate( Enemy iEnemy, Vector3 iPosition, Quaternion iRotation )
	{
		GameObject aResource = Enemies.GetEnemyResource<GameObject>( iEnemy.ID );
		GameObject aObject = (GameObject)Instantiate( aResource, iPosition, iRotation );
		// GetCount and Clear both depend on this parenting.
		aObject.GetComponent<Transform>().parent = sTransform;

		EnemyAI aAI = aObject.GetComponent<EnemyAI>();
		aAI.Setup( iEnemy );

		return aObject;
	}

	//!<	全エネミー削除
	public static void Clear()
	{
		foreach ( Transform aTransform in sTransform )
		{
			// Unity's Destroy takes effect at the end of the frame, so GetCount still counts
			// cleared enemies until then.
			if ( aTransform.parent == sTransform )
			{
				Destroy( aTransform.gameObject );
			}
		}
	}

//------------------------------------------------------------------------------
//	オーバーライドメソッド

	override protected void Initialize()
	{
		sTransform = transform;
	}

}
