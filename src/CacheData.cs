using UnityEngine;

/// <summary>
/// キャッシュデータ
/// 画面遷移をした場合、削除される
/// </summary>
public class CacheData : ScriptableObject
{
	/// <summary>
	/// シングルトン
	/// </summary>
	private static CacheData _entity;
	/// <summary>
	/// インスタンス
	/// </summary>
	public static CacheData Entity
	{
		get { 
			if(_entity == null) {
				_entity = Resources.Load<CacheData>("Data/CacheData");
				if(_entity == null) {
					Debug.LogError("CacheData is null");
				}

				// Values stored in the asset are discarded on first access; every field starts
				// from the defaults reset here.
				_entity.Refresh();
			}
			return _entity; 
		}
	}

	/// <summary>
	/// ステージ番号
	/// </summary>
	public int StageNo = 1;
	/// <summary>
	/// ステージクリアしたかどうか
	/// </summary>
	public bool IsClear = false;
	/// <summary>
	/// 新記録を更新したかどうか
	/// </summary>
	public bool IsNewRecored = false;
	/// <summary>
	/// 記録
	/// </summary>
	public float CurrentTime = 0f;
	/// <summary>
	/// 最後にリスポーンしたエリア番号
	/// </summary>
	public int RespawnAreaNo = -1;

	/// <summary>
	/// 更新
	/// </summary>
	public void Refresh()
	{
		// Same defaults as the field initializers; keep both in step. -1 means no respawn area
		// yet.
		IsClear = false;
		IsNewRecored = false;
		CurrentTime = 0f;
		StageNo = 1;
		RespawnAreaNo = -1;
	}
}
