/// <summary>ゲームの画面構成の種類</summary>
public enum GameType
{
    /// <summary>
    /// Mini is value 0, the default of an unset GameType.
    /// </summary>
    Mini,
    LevelSelect,
    ModeSelect
}
