using UnityEngine;

/// <summary>
/// Animateのアニメーションが終了時に非アクティブにします。
/// </summary>
public class AnimateAndDeactive : MonoBehaviour
{
	/// <summary>
	/// アニメーションが終了したら非アクティブ
	/// </summary>
	void Update ()
	{
		// Polled every frame: once the legacy animation stops, the whole hierarchy is deactivated,
		// which also stops this Update.
		if ( animation.isPlaying == false )
		{
			gameObject.SetActiveRecursively( false );
		}
	}


}
