/// <summary>stringの拡張メソッド</summary>
public static class StringExtensions
{
    /// <summary>
    /// Ordinal == comparison. A null self matches only a null in values, and an empty values gives
    /// false.
    /// </summary>
    public static bool AnyEqual(this string self, params string[] values)
    {
        foreach(var value in values)
        {
            if(self == value)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Callable on a null string, since an extension method is a static call.
    /// </summary>
    public static bool IsNullOrEmpty(this string self)
    {
        return string.IsNullOrEmpty(self);
    }
}
