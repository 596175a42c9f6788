/*
 * Provides a lookup that returns the caller's default instead of throwing when the dictionary is
 * null or lacks the key.
 */
using System.Collections.Generic;

/// <summary>Dictionaryの拡張メソッド</summary>
public static class DictionaryExtensions
{

    public static TValue GetValueOrDefault<TKey, TValue>
        (
            this IDictionary<TKey, TValue> source,
            TKey key,
            TValue defaultValue = default(TValue)
        )
    {
        if (source == null)
        {
            return defaultValue;
        }

        return
            source.ContainsKey(key) ?
            source[key] :
            defaultValue;
    }
}
