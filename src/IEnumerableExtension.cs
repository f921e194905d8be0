/*
 * Extension helpers that join a List or a key/value sequence into one string with chosen separator
 * characters, plus a Count that PackMap relies on.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static class IEnumerableExtension
{
    /// <summary>
    /// 将List转为string，可自定义分隔符
    /// </summary>
    public static string PackList<T>(this System.Collections.Generic.List<T> list, char listSpriter = ',')
    {
        // An empty list gives an empty string. Otherwise each item is followed by the separator
        // and the last separator is cut, so [1,2,3] gives '1,2,3'.
        if (list.Count != 0)
        {
            var str = new StringBuilder();
            foreach (var t in list) str.AppendFormat("{0}{1}", t, listSpriter);
            str.Remove(str.Length - 1, 1);
            return str.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// 将Dictionary转为string 可自定义分隔符
    /// </summary>
    public static string PackMap<T, U>(this IEnumerable<KeyValuePair<T, U>> map,
        char keyValueSpriter = ',', char mapSpriter = '|')
    {
        // Count here is the extension below, so a sequence that is not a collection is walked once
        // to count and again to join.
        if (map.Count() != 0)
        {
            var str = new StringBuilder();
            foreach (var t in map)
                str.AppendFormat("{0}{1}{2}{3}", t.Key, keyValueSpriter, t.Value, mapSpriter);
            // Drops the final mapSpriter, so {a:1, b:2} gives 'a,1|b,2'.
            return str.ToString().Remove(str.Length - 1, 1);
        }
        return string.Empty;
    }

    /// <summary>
    /// 实现linq count扩展
    /// </summary>
    public static int Count<TSource>(this IEnumerable<TSource> source)
    {
        if (null != source)
        {
            // Collections report Count directly, and other sequences are walked to the end. A null
            // source throws an Exception with the message 'source'.
            var collection = source as ICollection<TSource>;
            if (null != collection) return collection.Count;
            var c = 0;
            using (var e = source.GetEnumerator())
                while (e.MoveNext()) c++;
            return c;
        }
        throw new Exception("source");
    }
}
