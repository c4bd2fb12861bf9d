/*
 * Shows a gauge scaled along x by a rate and keeps it visible for RenderSeconds after each
 * positive Set, then hides it. Every frame it turns to follow the camera's pitch only.
 */
using UnityEngine;

/// <summary>
/// 敵HPのコントローラー.
/// </summary>
public class EnemyHP : MonoBehaviour {
	/// <summary>
	/// HPゲージ.
	/// </summary>
	public Transform Gauge = null;
	/// <summary>
	/// 表示秒数.
	/// </summary>
	public float RenderSeconds = 0.0f;
	
	/// <summary>
	/// Transform.
	/// </summary>
	private Transform mTransform = null;
	/// <summary>
	/// ベースのスケール.
	/// </summary>
	private Vector3 mBaseScale = new Vector3();
	/// <summary>
	/// 描画しているか.
	/// </summary>
	private bool mIsRender = false;
	/// <summary>
	/// 描画秒数.
	/// </summary>
	private float mRenderSeconds = 0.0f;
	/// <summary>
	/// Scales the original x size by iRate, e.g. base 2 and rate 0.25 gives 0.5. A positive rate
	/// shows the object and restarts the countdown; zero or less makes the next Update hide it.
	/// </summary>
	public void Set(float iRate) {
		Vector3 scale = mBaseScale;
		scale.x *= iRate;
		Gauge.localScale = scale;
		if(iRate > 0.0f) {
			gameObject.SetActiveRecursively(true);
			mIsRender = true;
			mRenderSeconds = RenderSeconds;
		} else {
			mIsRender = false;
			mRenderSeconds = 0.0f;
		}
	}
	/// <summary>
	/// 起動時処理.
	/// </summary>
	private void Awake() {
		mTransform = transform;
		// Captured once so repeated Set calls scale from the original size instead of compounding.
		mBaseScale = Gauge.localScale;
		mIsRender = false;
		mRenderSeconds = 0.0f;
	}
	/// <summary>
	/// 処理.
	/// </summary>
	private void Update() {
		if(mIsRender && mRenderSeconds <= 0.0f) {
			mIsRender = false;
		}
		
		if(gameObject.active != mIsRender) {
			gameObject.SetActiveRecursively(mIsRender);
		}
		
		// Only the camera's x rotation is kept, so the gauge tilts with its pitch but ignores yaw
		// and roll.
		Vector3 eulerAngles = Camera.main.transform.rotation.eulerAngles;
		eulerAngles.y = 0.0f;
		eulerAngles.z = 0.0f;
		mTransform.rotation = Quaternion.Euler(eulerAngles);
		
		mRenderSeconds = Mathf.Max(mRenderSeconds - GameManager.GetTimeStep(), 0.0f);
	}
}
