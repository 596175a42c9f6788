/// <summary>文字列のユーティリティ</summary>
public static class StringUtility
{
    /// <summary>
    /// Seconds as "mm:ss.ff"; hundredths are cut, not rounded.
    /// </summary>
    public static string TimeToText(float seconds)
    {
        var tHundredths = (int)((decimal)seconds * 100);
        return string.Format("{0:00}:{1:00}.{2:00}", tHundredths / 6000, tHundredths / 100 % 60, tHundredths % 100);
    }
}
