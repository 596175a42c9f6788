using UnityEngine;

/// <summary>パワーゲージギミックのルートスクリプト</summary>
public class PowerGaugeGimmick : GimmickBase
{
    /// <summary>パワー率（各派生のギミックで動的に計算する）</summary>
    protected float _powerRate;

    /// <summary>ソウメン</summary>
    protected GameObject _somen;

    /// <summary>パワー率（読み取り専用）</summary>
    public float PowerRate { get { return _powerRate; } }

    /// <summary>パワー率が変更されたか（読み取り専用）</summary>
    public bool IsChangedPowerRate { get { return _somen != null; } }
}
