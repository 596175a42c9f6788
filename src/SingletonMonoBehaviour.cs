/*
 * Gives each subclass T one scene instance, found lazily on first access and initialized once, and
 * logs an error from Awake for any extra object.
 */
using UnityEngine;

/// <summary>
/// シングルトン化したMonoBehavior
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviourWithInit where T : MonoBehaviourWithInit
{
	/// <summary>
	/// インスタンス
	/// </summary>
	private static T _instance;

	/// <summary>
	/// インスタンス
	/// </summary>
	public static T Instance
	{
		get
		{
			if(_instance == null) {
				// FindObjectOfType returns one active object of type T; InitIfNeeded then runs
				// Init only on its first call.
				_instance = Object.FindObjectOfType(typeof(T)) as T;
				if(_instance == null) {
					Debug.LogError(typeof(T) + " is nothing");
				}
				else {
					// 初期化処理を実行
					_instance.InitIfNeeded();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// MonoBehaviorのAwake
	/// </summary>
	protected sealed override void Awake()
	{
		// Reading Instance here may be what finds and initializes this object; other copies are
		// only logged, not destroyed.
		if(this == Instance) {
			return;
		}
		Debug.LogError(typeof(T) + " is duplicated");
	}

	/// <summary>
	/// インスタンスの有無
	/// </summary>
	public static bool ExistInstantce()
	{
		return _instance != null;
	}
}
