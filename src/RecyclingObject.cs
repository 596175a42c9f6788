using UnityEngine;

/// <summary>
/// 再利用されるゲームオブジェクトにセットする。
/// </summary>
public class RecyclingObject : MonoBehaviour
{
	/// <summary>
	/// オブジェクトを表示した直後に呼ばれる
	/// </summary>
	public virtual void Init()
	{

	}

	/// <summary>
	/// オブジェクトを再利用可能にする前に呼ばれる
	/// </summary>
	public virtual void Release()
	{

	}
}
