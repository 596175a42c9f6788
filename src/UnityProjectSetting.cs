/*
 * Project-wide settings asset, loaded from Resources once and cached in a static field. It exposes
 * the game type, the stage to load, share text formats per screen, stage names, a tweet tag and a
 * store link chosen by platform. The two dictionaries are built on first access from fixed values
 * or the serialized strings, so later changes to those strings on this instance are not reflected
 * in them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ゲーム設定共有フォーマット位置
/// </summary>
public enum ShareLocation
{
	Title,
	Result,
	Clear,
	Miss
}

/// <summary>
/// ゲームプロジェクト共通設定
/// </summary>
public class UnityProjectSetting : ScriptableObject
{
	/// <summary>
	/// 初起動プロジェクト判断のSaveKey
	/// </summary>
	public const string IS_LAUNCHED_PROJECT_FLAG_KEY = "IS_LAUNCHED_PROJECT_FLAG";
	/// <summary>
	/// シングルトン
	/// </summary>
	private static UnityProjectSetting _entity;
	/// <summary>
	/// If the asset is missing, an error is logged and null is returned, and the next access tries
	/// to load it again.
	/// </summary>
	public static UnityProjectSetting Entity
	{
		get
		{
			if(_entity == null) {
				_entity = Resources.Load<UnityProjectSetting>("Data/UnityProjectSetting");
				if(_entity == null) {
					Debug.LogError("Data/UnityProjectSetting not found");
				}
			}
			return _entity;
		}
	}

	/// <summary>
	/// ゲームのタイプ
	/// </summary>
	[Header("======Game Type Setting======")]
	[Space(5)]
	[SerializeField] private GameType _gameType = GameType.Mini;
	public GameType GameType
	{
	    get { return _gameType; }
	}

	/// <summary>
	/// ステージ数
	/// </summary>
	[HideInInspector] public int StageNum = 1;

	/// <summary>
	/// ロードするステージ番号
	/// </summary>
	[Header("======Load Setting======")]
	[SerializeField] private int _loadStageNo = 6;
	public int LoadStageNo
	{
	    get { return _loadStageNo; }
	}

	/// <summary>
	/// シェア用フォーマット
	/// </summary>
	[Header("======Share Setting======")]
    [SerializeField]
    [TextArea]
	private string _shareFormatInTitle = "おじさんの頭にカツラを乗せろ！？\n" +
	                                  "ツルツルしすぎて難しい！ww";
    /// <summary>
    /// The clear and miss formats contain a {0} placeholder for string.Format; the title format has
    /// none.
    /// </summary>
    [SerializeField]
    [TextArea]
    [Space(10)]
	private string _shareFormatInClear = "【ステージ{0}】\n" +
	                                  "カツラのセッティング完了！！\n" +
	                                  "おじさんの頭ツルツルしすぎ！ww";
	[SerializeField]
	[TextArea]
	[Space(10)]
	private string _shareFormatInMiss = "【ステージ{0}】\n" +
	                                 "カツラのセッティング失敗！！\n" +
	                                 "おじさんの頭ツルツルしすぎ！ww";
	/// <summary>
	/// Unity does not serialize dictionaries, so this starts null after loading and is filled by
	/// the property below.
	/// </summary>
	public Dictionary<ShareLocation, string> _shareFormatDict;
	public Dictionary<ShareLocation, string> ShareFormatDict
	{
		get
		{
			if(_shareFormatDict == null) {
				// Result maps to the clear text, so the four locations share three strings.
				_shareFormatDict = new Dictionary<ShareLocation, string>
				{
					{ShareLocation.Title, _shareFormatInTitle},
					{ShareLocation.Result, _shareFormatInClear},
					{ShareLocation.Clear, _shareFormatInClear},
					{ShareLocation.Miss, _shareFormatInMiss}
				};
			}
			return _shareFormatDict;
		}
	}

	/// <summary>
	/// ステージ番号に対応する名前
	/// クリア画像で使用する
	/// </summary>
	public Dictionary<int, string> _stageNameFormatDict;
	public Dictionary<int, string> StageNameFormatDict
	{
		get
		{
			if(_stageNameFormatDict == null) {
				// Only stages 4 to 8 have names; indexing with any other number throws
				// KeyNotFoundException.
				_stageNameFormatDict = new Dictionary<int, string>
				{
					{4, "風の間"},
					{5, "菊の間"},
					{6, "月の間"},
					{7, "鶴の間"},
					{8, "亀の間"},
				};
			}
			return _stageNameFormatDict;
		}
	}

	/// <summary>
	/// ツイートに付けるタグ
	/// </summary>
    [SerializeField]
    [TextArea]
	[Space(10)]
	private string _tag = "#うどんちゅるん 【Storeはコチラ☆】";
	public string Tag
	{
	    get { return _tag; }
	}

	/// <summary>
	/// ストアURL
	/// </summary>
	[SerializeField]
	[TextArea]
	[Space(10)]
	private string _iosStoreURL = "https://store.example/ios-app";

    [SerializeField]
    [TextArea]
    [Space(10)]
	private string _androidStoreURL = "https://store.example/android-app";
	public string StoreURL
	{
		get
		{
			// Every platform other than Android, the editor included, gets the iOS link.
			if(Application.platform == RuntimePlatform.Android) {
				return _androidStoreURL;
			}
			return _iosStoreURL;
		}
	}
}
