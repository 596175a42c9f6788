using System;
using System.Collections.Generic;

/// <summary>
/// ユーザーデータ
/// </summary>
public static class UserData
{
	#region 非公開メンバ
	private const string PLAY_COUNT_KEY = "PLAY_COUNT_KEY";
	private const string HIGH_SCORE_KEY = "HIGH_SCORE_KEY";
	/// <summary>
	/// 60 × 60 − 0.41 = 3599.59 seconds.
	/// </summary>
	public const float HIGH_SCOER_DEFALUT = 60 * 60 - 0.41f;
	private const string IS_MUTE_KEY = "IS_MUTE_KEY";
	#endregion

	/// <summary>
	/// プレイ回数校正したかどうかのフラグ
	/// </summary>
	private static bool _isInitializedPlayCount = false;
	/// <summary>
	/// プレイ回数
	/// </summary>
	private static int _playCount = 0;
	/// <summary>
	/// プレイ回数
	/// </summary>
	public static int PlayCount
	{
		get
		{
			if(!_isInitializedPlayCount) {
				// Loaded once on first read; the setter changes memory only, nothing persists
				// until Save.
				_playCount = PlayerPrefsUtility.Load(PLAY_COUNT_KEY, _playCount);
				_isInitializedPlayCount = true;
			}
			return _playCount;
		}
		set { _playCount = value; }
	}

	/// <summary>
	/// 従来ハイスコア用のデフォルト記録
	/// </summary>
	public static float GetHighScore(int stageNo)
	{
		// Keys are stage numbers as strings; a stage with no record reports HIGH_SCOER_DEFALUT.
		return HighScoreDict.GetValueOrDefault(stageNo.ToString(), HIGH_SCOER_DEFALUT);
	}

	/// <summary>
	/// 最高記録校正したかどうかのフラグ
	/// </summary>
	private static bool _isInitializedHighScoreDict = false;
	/// <summary>
	/// 最高記録
	/// </summary>
	private static Dictionary<string, float> _highScoreDict = new Dictionary<string, float>();
	/// <summary>
	/// 最高記録
	/// </summary>
	public static Dictionary<string, float> HighScoreDict
	{
		get
		{
			if(!_isInitializedHighScoreDict) {
				// The setter does not mark the dictionary loaded, so read it once before assigning
				// or the stored data replaces the assignment on the next read.
				_highScoreDict = PlayerPrefsUtility.LoadDict<string, float>(HIGH_SCORE_KEY);
				_isInitializedHighScoreDict = true;
			}
			return _highScoreDict;
		}
		set
		{
			_highScoreDict = value;
		}
	}

	/// <summary>
	/// ノーマルステージハイスコア
	/// </summary>
	public static float HighScore
	{
		// Stage "1" entry; unlike GetHighScore, an absent record reads as 0.
		get { return HighScoreDict.GetValueOrDefault("1", 0f); }
		set { HighScoreDict["1"] = value; }
	}

	#region ミュート設定
	/// <summary>
	/// ミュート設定
	/// </summary>
	public static event Action<bool> OnChangeMuteSetting = isMute => {};

	/// <summary>
	/// ミュート設定を校正したかどうかのフラグ
	/// </summary>
	private static bool _isInitializedMuteSetting = false;
	/// <summary>
	/// ミュート設定
	/// </summary>
	private static bool _isMute = false;
	public static bool IsMute
	{
		get
		{
			if(!_isInitializedMuteSetting) {
				_isMute = PlayerPrefsUtility.Load(IS_MUTE_KEY, _isMute);
				_isInitializedMuteSetting = true;
			}
			return _isMute;
		}
		set
		{
			_isMute = value;
			// Fires on every set, even with an unchanged value; the empty default handler keeps
			// the call from hitting null. Nothing is saved here.
			OnChangeMuteSetting(_isMute);
		}
	}
	#endregion

	/// <summary>
	/// セーブ
	/// </summary>
	public static void Save()
	{
		// Reading through the properties forces a load first, so values never touched this session
		// are written back as stored, not as defaults.
		PlayerPrefsUtility.Save(PLAY_COUNT_KEY, PlayCount);
		PlayerPrefsUtility.Save(IS_MUTE_KEY, IsMute);
		PlayerPrefsUtility.SaveDict(HIGH_SCORE_KEY, HighScoreDict);
		UnityEngine.PlayerPrefs.Save();
		UnityEngine.Debug.Log("Save PlayerPrefs");
	}
}
