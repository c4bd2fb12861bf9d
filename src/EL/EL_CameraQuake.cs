/*
 * Shakes the object by a random offset of up to 0.1 on each axis while a timer runs. Each frame it
 * takes off the last offset before adding a new one, so moves made by other scripts are kept.
 */
using UnityEngine;

/// <summary>
/// カメラを揺らす（他のスクリプトの移動は残し、揺れの分だけ毎フレーム入れ替える）
/// </summary>
public class EL_CameraQuake : MonoBehaviour
{
	private const float QUAKE_RANGE = 0.1f;	//!< 揺れ幅

	private float mSeconds = 0.0f;				//!< 残りの揺れ時間
	private Vector3 mOffset = Vector3.zero;	//!< 今かかっている揺れ

	//!< 揺らす
	public void Quake( float iSeconds )
	{
		mSeconds = iSeconds;
	}

	private void Update()
	{
		// Once time has run out and the last offset is removed, Update returns at once.
		if ( mSeconds <= 0.0f && mOffset == Vector3.zero ) return;

		// 前のフレームの揺れを外す
		Vector3 aPosition = transform.localPosition - mOffset;
		mOffset = Vector3.zero;

		if ( mSeconds > 0.0f )
		{
			mSeconds -= Time.deltaTime;
			mOffset = new Vector3(
				Random.Range( -QUAKE_RANGE, QUAKE_RANGE ),
				Random.Range( -QUAKE_RANGE, QUAKE_RANGE ),
				Random.Range( -QUAKE_RANGE, QUAKE_RANGE ) );
		}

		transform.localPosition = aPosition + mOffset;
	}
}
