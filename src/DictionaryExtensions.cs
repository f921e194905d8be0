using System;
using System.Collections.Generic;

public static class DictionaryExtensions
{
    #region GetValueOrDefault

    /// <summary>
    /// Gets the value or default value.
    /// </summary>
    /// <returns>The value or default value.</returns>
    /// <param name="dictionary">Dictionary.</param>
    /// <param name="key">Key.</param>
    /// <typeparam name="TKey">The 1st type parameter.</typeparam>
    /// <typeparam name="TValue">The 2nd type parameter.</typeparam>
	public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
	{
		TValue value;
		// TryGetValue sets value to default(TValue) on a miss, so a missing key returns default. A
		// null dictionary throws here.
		dictionary.TryGetValue(key, out value);
		return value;
	}
	
	/// <summary>
	/// Gets the value or default value.
	/// </summary>
	/// <returns>The value or default value.</returns>
	/// <param name="dictionary">Dictionary.</param>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Default value.</param>
	/// <typeparam name="TKey">The 1st type parameter.</typeparam>
	/// <typeparam name="TValue">The 2nd type parameter.</typeparam>
	public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
	{
		TValue value;
		return dictionary.TryGetValue(key, out value) ? value : defaultValue;
	}

    /// <summary>
    /// Gets the value or default value.
    /// </summary>
    /// <returns>The value or default value.</returns>
    /// <param name="dictionary">Dictionary.</param>
    /// <param name="key">Key.</param>
    /// <param name="provider">Provider.</param>
    /// <typeparam name="TKey">The 1st type parameter.</typeparam>
    /// <typeparam name="TValue">The 2nd type parameter.</typeparam>
	public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> provider)
	{
        TValue value;
        // The provider runs only on a miss, and its result is not stored in the dictionary.
        return dictionary.TryGetValue(key, out value) ? value : provider();
	}

    public static T Get<T>(this T[] array, int index)
    {
        // A null array or an index at or past the end returns GetDefaultValue rather than
        // throwing.
        return null != array && array.Length > index ? array[index] : GetDefaultValue<T>();
    }

    public static T Get<T>(this List<T> list, int index)
    {
        return null != list && list.Count > index ? list[index] : GetDefaultValue<T>();
    }

    public static TValue Get<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
    {
        return null != dictionary && dictionary.ContainsKey(key) ? dictionary[key] : GetDefaultValue<TValue>();
    }

    /// <summary>
    /// A type with a public parameterless constructor gets a fresh instance, so List&lt;int&gt;
    /// yields an empty list, not null. Others, such as string, fall back to default(T).
    /// </summary>
    public static T GetDefaultValue<T>()
    {
        var constructor = typeof(T).GetConstructor(Type.EmptyTypes);
        return null != constructor ? (T)constructor.Invoke(null) : default(T);
    }

    public static TValue GetValueOrDefaultValueProvider<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> defaultValueProvider)
    {
        TValue value;
        return dictionary.TryGetValue(key, out value) ? value : defaultValueProvider();
    }
    #endregion
}
