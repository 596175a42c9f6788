using UnityEngine;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;

/// <summary>
/// 広告表示位置(テスト用)
/// </summary>
public class AdRegionViewer : UIAdjuster
{
	/// <remarks>
	/// テキストの表示にもいいかもしれない
	/// Doc :https://docs.unity3d.com/ja/current/ScriptReference/FlagsAttribute.html
	/// </remarks>
	[Flags]
	enum BannerType
	{
		/// <summary>
		/// Each value is a separate bit, so the inspector can tick several at once and HasFlag
		/// tests each independently; a new value needs the next power of two.
		/// </summary>
		Top = 1 << 0,
		Bottom = 1 << 1,
		BigTop = 1 << 2
	}
	
	[Flags]
	enum RectangleType
	{
		Top = 1 << 0,
		Bottom = 1 << 1
	}

	[Flags]
	enum IconType
	{
		Title = 1 << 0,
		Help = 1 << 1
	}

	/// <summary>
	/// バナーの種類
	/// </summary>
	[SerializeField, EnumFlags]
	private BannerType _bannerType;

	/// <summary>
	/// 矩形の種類
	/// </summary>
	[SerializeField, EnumFlags]
	private RectangleType _rectangleType;

	/// <summary>
	/// アイコンの種類
	/// </summary>
	[SerializeField, EnumFlags]
	private IconType _iconType;

	/// <summary>
	/// バナー上
	/// </summary>
	[SerializeField]
	private GameObject _topBanner;

	/// <summary>
	/// バナー上大
	/// </summary>
	[SerializeField]
	private GameObject _topBigBanner;

	/// <summary>
	/// バナー下
	/// </summary>
	[SerializeField]
	private GameObject _bottomBanner;

	/// <summary>
	/// 矩形上
	/// </summary>
	[SerializeField]
	private GameObject _topRectangle;

	/// <summary>
	/// 矩形下
	/// </summary>
	[SerializeField]
	private GameObject _bottomRectangle;

	/// <summary>
	/// タイトルアイコン
	/// </summary>
	[SerializeField]
	private GameObject _titleIcon;

	/// <summary>
	/// ヘルプアイコン
	/// </summary>
	[SerializeField]
	private GameObject _helpIcon;

	/// <summary>
	/// 色
	/// </summary>
	[SerializeField]
	private Color _color = new Color(1f,1f,1f,0.8f);

	/// <summary>
	/// Awake
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		// Preview only: in play mode the object removes itself, so these samples are not kept in a
		// running game.
		if(Application.isPlaying) {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// UIを調整
	/// </summary>
	protected override void AdjustUI()
	{
		base.AdjustUI();
		// バナー上
		AdjustAdSample(_topBanner, _bannerType.HasFlag(BannerType.Top));
		// バナー下
		AdjustAdSample(_bottomBanner, _bannerType.HasFlag(BannerType.Bottom));
		// バナー上大
		AdjustAdSample(_topBigBanner, _bannerType.HasFlag(BannerType.BigTop));
		// 矩形上
		AdjustAdSample(_topRectangle, _rectangleType.HasFlag(RectangleType.Top));
		// 矩形下
		AdjustAdSample(_bottomRectangle, _rectangleType.HasFlag(RectangleType.Bottom));
		// タイトルアイコン
		AdjustAdSample(_titleIcon, _iconType.HasFlag(IconType.Title));
		// ヘルプアイコン
		AdjustAdSample(_helpIcon, _iconType.HasFlag(IconType.Help));
	}

	/// <summary>
	/// UI調整
	/// </summary>
	private void AdjustAdSample(GameObject sample, bool isActive)
	{
		// Unassigned sample slots are skipped.
		if(sample == null) {
			return;
		}
		// iPad用に少し小さくする
		var scale = IsIpad() ? 0.5f : 1;
		sample.transform.SetLocalScale(scale, scale, scale);
		
		// 薄暗にする
		foreach(var image in sample.GetComponentsInChildren<Image>()) {
			// Overrides every child Image color; the default white at 0.8 alpha leaves the layout
			// underneath visible.
			image.color = _color;
		}
		sample.SetActive(isActive);
	}
}
