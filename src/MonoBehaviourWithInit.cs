using UnityEngine;

/// <summary>
/// 初期化メソッドを持ったMonoBehaviour
/// </summary>
public class MonoBehaviourWithInit : MonoBehaviour
{
	/// <summary>
	/// 初期化済みフラグ
	/// </summary>
	private bool _isInitialized = false;

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void InitIfNeeded()
	{
		// 初期化済みの場合、return
		if(_isInitialized) {
			// Init runs at most once per object; the flag is set after Init, so an exception lets
			// a later call retry.
			return;
		}
		// 初期化処理を実行
		Init();
		// 初期化済みフラグを立てる
		_isInitialized = true;
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	protected virtual void Init()
	{
	}

	/// <summary>
	/// MonoBehaviorのAwake
	/// </summary>
	protected virtual void Awake()
	{
	}
}
