using UnityEngine;

/// <summary>
/// 遠距離攻撃弾のコントローラー.
/// </summary>
public class EnemyBulletController : MonoBehaviour {
	/// <summary>
	/// アニメーションの使用.
	/// </summary>
	public bool IsAnimation = false;
	/// <summary>
	/// 速度.
	/// </summary>
	public float Speed = 0.0f;
	/// <summary>
	/// 攻撃時間.
	/// </summary>
	public float AttackTime = 0.0f;
	/// <summary>
	/// サウンド.
	/// </summary>
	public string Sound = null;
	/// <summary>
	/// 補正するか.
	/// </summary>
	public bool IsCompensation = false;
	/// <summary>
	/// Transform.
	/// </summary>
	private Transform mTransform = null;
	/// <summary>
	/// アニメーション.
	/// </summary>
	private Animation mAnimation = null;
	/// <summary>
	/// 位置.
	/// </summary>
	private Vector3 mPosition = new Vector3();
	/// <summary>
	/// 攻撃力.
	/// </summary>
	private int mAttack = 0;
	/// <summary>
	/// 攻撃したか.
	/// </summary>
	private bool mIsAttacked = false;
	/// <summary>
	/// 経過秒数.
	/// </summary>
	private float mSeconds = 0.0f;
	/// <summary>
	/// 設定.
	/// </summary>
	/// <param name="iAttack"></param>
	public void Setup(int iAttack) {
		mAttack = iAttack;
		SoundPool.Play(Sound);
	}

	/// <summary>
	/// 起動時処理.
	/// </summary>
	private void Awake() {
		mTransform = transform;
		mAnimation = null;
		mPosition = mTransform.position;
		mAttack = 0;
		mIsAttacked = false;
		mSeconds = 0.0f;
	}
	/// <summary>
	/// 開始時処理.
	/// </summary>
	private void Start() {
		if(IsAnimation) {
			mAnimation = GetComponentInChildren<Animation>();
			EL_FrameAnimation frameAnimation = GetComponent<EL_FrameAnimation>();
			frameAnimation.Setup(mAnimation);
		}
	}
	/// <summary>
	/// 更新処理.
	/// </summary>
	private void Update() {
		if(IsAnimation) {
			if(mAnimation.isPlaying) {
				if(mIsAttacked == false && mSeconds >= AttackTime) {
					Player.AddHP(-mAttack);
					SoundPool.Play("27_EnemyBulletHit");
					mIsAttacked = true;
					EL_CameraQuake cameraQuake = Camera.main.GetComponent<EL_CameraQuake>();
					cameraQuake.Quake(0.2f);
					if(GameData.GetUseVIBE()) {
						iPhoneUtils.Vibrate();
					}

				}
			} else {
				Destroy(gameObject);
			}
		} else {
			if(mIsAttacked) {
				return;
			}
			float moveLength = Speed * GameManager.GetTimeStep();
			mPosition += mTransform.rotation * Vector3.forward * moveLength;
			mTransform.position = mPosition;
			if(mPosition.z <= 0.0f) {
				Player.AddHP(-mAttack);
				SoundPool.Play("27_EnemyBulletHit");
				mIsAttacked = true;
				EL_CameraQuake cameraQuake = Camera.main.GetComponent<EL_CameraQuake>();
				cameraQuake.Quake(0.2f);
				Destroy(gameObject);
				if(GameData.GetUseVIBE()) {
					iPhoneUtils.Vibrate();
				}

			}
		}
		mSeconds+= GameManager.GetTimeStep();
	}
}
