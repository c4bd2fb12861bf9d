using UnityEngine;

/// <summary>
/// シーンに一つだけ置くコンポーネントの基底
/// </summary>
public class EL_Singleton<T> : MonoBehaviour where T : EL_Singleton<T>
{
	private static T sInstance = null;	//!< 現在のインスタンス

	//!< インスタンス取得（無ければ null、破棄済みなら null と比較して等しい）
	public static T GetInstance()
	{
		return sInstance;
	}

	//!< インスタンスを記録して初期化
	protected virtual void Awake()
	{
		sInstance = (T)this;
		Initialize();
	}

	//!< 派生クラスの初期化
	protected virtual void Initialize()
	{
	}
}
