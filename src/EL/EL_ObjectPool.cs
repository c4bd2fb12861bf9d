/*
 * A singleton pool whose children are the objects it generated, so its child count is the number
 * of generated objects still present.
 */
using UnityEngine;

/// <summary>
/// 生成したオブジェクトを自分の子として持つプール
/// </summary>
public class EL_ObjectPool<T> : EL_Singleton<T> where T : EL_ObjectPool<T>
{
	//!< プールの子として生成
	public static GameObject Generate( GameObject iObject, Vector3 iPosition, Quaternion iRotation )
	{
		GameObject aObject = (GameObject)Instantiate( iObject, iPosition, iRotation );
		aObject.transform.parent = GetInstance().transform;
		return aObject;
	}

	//!< プール内のオブジェクト数
	public static int GetCount()
	{
		return GetInstance().transform.childCount;
	}

	//!< プール内のオブジェクトを全て削除
	public static void Clear()
	{
		foreach ( Transform aChild in GetInstance().transform )
		{
			// Destroy acts at the end of the frame, so GetCount still counts these children until
			// then.
			Destroy( aChild.gameObject );
		}
	}
}
