/*
 * Instantiates the Object prefab as a child at the local origin with no rotation, keeping the
 * prefab's own scale.
 */
using UnityEngine;

/// <summary>
/// Object を自分の子として生成する
/// </summary>
public class EL_ObjectLinker : MonoBehaviour
{
	public Transform Object;	//!< 生成するオブジェクト

	//!< 自分の原点に生成
	public Transform Create()
	{
		Transform aTransform = (Transform)Instantiate( Object );
		aTransform.parent = transform;
		aTransform.localPosition = Vector3.zero;
		aTransform.localRotation = Quaternion.identity;
		aTransform.localScale = Object.localScale;
		return aTransform;
	}
}
