/// <summary>レイヤー</summary>
public enum LayerType
{
    /// <summary>ソウメンのレイヤー</summary>
    Scene = 10
}
