using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// FPS
/// </summary>
public class FPSUI : TestUI
{
	/// <summary>
	/// FPSカウント単位
	/// </summary>
	private const float FPS_COUNT = 20f;
	/// <summary>
	/// fpsリスト
	/// </summary>
	private List<float> _fpsList = new List<float>();
	/// <summary>
	/// 実行中のfps
	/// </summary>
	private float _fps = 60f;

	protected override void Awake()
	{
		base.Awake();
		_labelStyle.normal = new GUIStyleState()
		{
			textColor = Color.blue,
		};
	}

	/// <summary>
	/// FPSを計算
	/// </summary>
	private void CalcFPS()
	{
		// Unscaled time keeps the reading independent of Time.timeScale.
		_fpsList.Add(1f / Time.unscaledDeltaTime);
		// FPS_COUNTがたまるまでreturn
		if (_fpsList.Count < FPS_COUNT) {
			return;
		}

		// 合計fps
		_fps = 0f;
		// The shown value updates only every 20 frames, as the mean of those per-frame rates, e.g.
		// 50 and 70 give 60.
		foreach(var fps in _fpsList) {
			_fps += fps;
		}
		
		// 平均fps
		_fps /= _fpsList.Count;

		// 一旦、リセット
		_fpsList.Clear();
	}

	/// <summary>
	/// GUI更新
	/// </summary>
	protected override void UpdateGUI()
	{
		CalcFPS();
		
		GUI.Label(new Rect(0f, SCREEN_SIZE.y - 100f, 300f, 50f), "FPS : " + _fps.ToString("F2"), _labelStyle);
	}
}
